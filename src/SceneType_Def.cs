/// <summary>
/// The kinds of scene in t_scene's f_SceneType (2, the dance scenes, is named by the callers as a
/// plain number). Japan and Hawaii are the themed rooms that get their own room model.
/// </summary>
public enum SceneType_Def : uint
{
    Japan = 3,
    Hawaii = 4,
}
