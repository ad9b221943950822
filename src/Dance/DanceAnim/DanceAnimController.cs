namespace Dance.DanceAnim
{
    /// <summary>
    /// 舞蹈动画控制: the dance animation data a dancer plays through.
    /// </summary>
    public class DanceAnimController
    {
        public DanceAnimData AnimData;

        public DanceAnimController(DanceAnimData animData)
        {
            AnimData = animData;
        }
    }
}
