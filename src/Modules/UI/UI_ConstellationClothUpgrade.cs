namespace Modules.UI
{
    /// <summary>
    /// 服装升级: the constellation window's cloth upgrade tab. Nothing in it changes with the
    /// sign picked, so a reset only shows it as it is.
    /// </summary>
    public class UI_ConstellationClothUpgrade : UI_BaseWidget
    {
        public void Reset()
        {
        }
    }
}
