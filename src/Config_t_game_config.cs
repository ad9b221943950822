/// <summary>
/// Holds the spirit city and dance guide settings as a ScriptableObject. Init loads it from
/// data/t_game_config.u and sets Singleton once the load callback runs.
/// </summary>
[System.Serializable]
public class Config_t_game_config : UnityEngine.ScriptableObject
{
    public uint SpiritCityGuide_SpiritID;
    public string SpiritCityGuide_Reward;
    public uint DanceGuide_SceneID;
    public uint DanceGuide_MusicID;
    public static Config_t_game_config Singleton
    {
        get;
        private set;
    }
    public static void Init()
    {
        LoadFromBundle();
    }
    static void LoadFromBundle()
    {
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_game_config.u");
        item.Load(delegate ()
        {
            // The as cast leaves Singleton null if the loaded asset is not this type.
            Singleton = item.AssetObj as Config_t_game_config;
        });
    }
}
