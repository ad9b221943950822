// Part of the YooAsset stand-in: asks for the package's current version, which is that of the
// files its folder holds now.
namespace YooAsset
{
    public class UpdatePackageVersionOperation : AsyncOperationBase
    {
        readonly ResourcePackage m_Package;

        public string PackageVersion { get; private set; }

        internal UpdatePackageVersionOperation(ResourcePackage package)
        {
            m_Package = package;
        }

        protected override void Run()
        {
            PackageVersion = m_Package.ContentVersion();
            Finish(null);
        }
    }
}
