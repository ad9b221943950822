namespace ClientData
{
    /// <summary>
    /// The screens' shared helpers: a currency's icon is the bag's (BagWndData_Def).
    /// </summary>
    public static class CommonClass
    {
        public static string GetCurrencySpriteName(MallCurrencyType type)
        {
            return Modules.UI.BagWndData_Def.GetUICurrencySpriteName(type);
        }
    }
}
