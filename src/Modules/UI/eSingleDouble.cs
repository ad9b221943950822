namespace Modules.UI
{
    /// <summary>
    /// 单人/双人动作: a card played alone, or with another player (the table's f_player_count 2).
    /// </summary>
    public enum eSingleDouble
    {
        eSingleDouble_Single = 0,
        eSingleDouble_Double = 1,
        Single = eSingleDouble_Single,
        Double = eSingleDouble_Double,
    }
}
