/// <summary>
/// The layers of the scene that the code names: Billboard is the NGUI layer, which the
/// billboards' and titles' effects draw on.
/// </summary>
public enum EGameLayer
{
    Billboard = 8,
}
