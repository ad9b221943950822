// Part of the YooAsset stand-in: the editor's simulation, which serves the files of the folder
// that EditorSimulateModeHelper.SimulateBuild names.
namespace YooAsset
{
    public class EditorSimulateModeParameters : InitializeParameters
    {
        public string SimulateManifestFilePath;

        internal override string Root { get { return SimulateManifestFilePath; } }
    }
}
