/// <summary>
/// Where the asset manager loads its packages from: the editor's simulation, the files shipped
/// with the player, or the resource host.
/// </summary>
public enum ResLoadType
{
    EditorSimulate,
    Offline,
    Host,
}
