// Part of the YooAsset stand-in: takes the manifest of a version. Only the current version's
// manifest is there; an older one, such as a version the game saved before the files changed,
// fails.
namespace YooAsset
{
    public class UpdatePackageManifestOperation : AsyncOperationBase
    {
        readonly ResourcePackage m_Package;
        readonly string m_Version;

        internal UpdatePackageManifestOperation(ResourcePackage package, string version)
        {
            m_Package = package;
            m_Version = version;
        }

        protected override void Run()
        {
            string current = m_Package.ContentVersion();
            if (m_Version != current)
            {
                Finish("No manifest of version " + m_Version + " for " + m_Package.PackageName + "; the version is " + current);
                return;
            }
            m_Package.PackageVersion = current;
            Finish(null);
        }
    }
}
