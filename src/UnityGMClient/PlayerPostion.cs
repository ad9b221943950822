namespace UnityGMClient
{
    /// <summary>
    /// Where a player stands in the dance party's areas, told with the notice that a dance team
    /// moves to the run area. Nothing reads more of it than that it is there.
    /// </summary>
    public class PlayerPostion
    {
    }
}
