using UnityEngine;

/// <summary>
/// The start: the bootstrap that the first scene runs. It sets the game going and drives it
/// every frame; the code reads commonVersion and resLoadType from it.
/// </summary>
public class Main : MonoBehaviour
{
    /// <summary>The version of the common resources; the asset manager keeps it after a full init.</summary>
    public static string commonVersion = "1.0.0";

    /// <summary>Where the assets are loaded from.</summary>
    public static ResLoadType resLoadType = ResLoadType.EditorSimulate;

    void Start()
    {
        Debug.Log("Main start, version " + commonVersion);
    }
}
