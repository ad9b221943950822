// Part of the YooAsset stand-in: a package's start, which needs the folder that it serves.
using System.IO;

namespace YooAsset
{
    public class InitializationOperation : AsyncOperationBase
    {
        readonly ResourcePackage m_Package;
        readonly InitializeParameters m_Parameters;

        internal InitializationOperation(ResourcePackage package, InitializeParameters parameters)
        {
            m_Package = package;
            m_Parameters = parameters;
        }

        protected override void Run()
        {
            string root = m_Parameters.Root;
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                Finish("The package " + m_Package.PackageName + " has no folder: " + root);
                return;
            }
            m_Package.m_Root = root;
            Finish(null);
        }
    }
}
