namespace Modules.UI
{
    /// <summary>
    /// A cell's background among BagWndData_Def.SpriteName_ItemBG: the chosen cell's and the
    /// others' (as the reward preview cells use them).
    /// </summary>
    public enum EBackgroundType
    {
        EBgType_Select = 1,
        EBgType_Normal = 2,
    }
}
