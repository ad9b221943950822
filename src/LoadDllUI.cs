using UnityEngine;

/// <summary>
/// The loading screen that the start shows while the game's code and assets load, under the
/// name "LoadDllUI" in the first scene; the login window hides it once it is up.
/// </summary>
public static class LoadDllUI
{
    public const string ObjectName = "LoadDllUI";

    public static void Hide()
    {
        GameObject go = GameObject.Find(ObjectName);
        if (go != null)
        {
            go.SetActive(false);
        }
    }
}
