/// <summary>
/// A scene row's f_SceneType beyond the room kinds (1 to 5) that the room lists ask for.
/// </summary>
public enum SceneType
{
    CourtyardInternal = 6,
    Spirit = 7,
}
