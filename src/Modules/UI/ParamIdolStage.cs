namespace Modules.UI
{
    /// <summary>
    /// 偶像舞台参数: the stage resource to load and which idol stage it is.
    /// </summary>
    public class ParamIdolStage
    {
        public string StageName;
        public IdolStageType StageType;

        public ParamIdolStage(string stageName, IdolStageType stageType)
        {
            StageName = stageName;
            StageType = stageType;
        }
    }
}
