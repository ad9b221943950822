/// <summary>
/// The part of the game's settings that the start sets before anything else: whether the player
/// has logged in, which the loading of the world waits for.
/// </summary>
public class GameDefineAot
{
    public static bool IsLogined;

    /// <summary>A new start: no one has logged in yet.</summary>
    public static void Initial()
    {
        IsLogined = false;
    }
}
