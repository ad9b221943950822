namespace ClientData
{
    /// <summary>
    /// One spirit: which one (its config), its level and stars, whether it leads, and the skill
    /// it lends while in use.
    /// </summary>
    public class ClientSpiritData
    {
        public string SingleID = "";
        public uint ConfigID;
        public uint CurrentLevel = 1;
        public eSpiritStarLevel StarLevel = eSpiritStarLevel.Level1;
        public eSpiritQuality Quality;
        public eSpiritState CurrentState;
        public eSpiritSkillType TakeSkillType;

        public Item_t_spirit Config
        {
            get { return Config_t_spirit.Singleton.GetConfigById(ConfigID); }
        }

        public string SpiritName
        {
            get
            {
                Item_t_spirit config = Config;
                return config != null ? config.f_SpiritName : "";
            }
        }

        public bool isUseSkill
        {
            get { return TakeSkillType != eSpiritSkillType.None; }
        }

        public eSpiritSkillType GetUsedSkillType()
        {
            return TakeSkillType;
        }

        public bool IsUseSkillByType(eSpiritSkillType type)
        {
            return type != eSpiritSkillType.None && TakeSkillType == type;
        }

        /// <summary>Whether the skill is the one the spirit's config lets it carry.</summary>
        public bool WhetherHasFullSkill(eSpiritSkillType type)
        {
            Item_t_spirit config = Config;
            return type != eSpiritSkillType.None && config != null && config.f_PortabilitySkills == (uint)type;
        }

        /// <summary>
        /// A spirit of the given config as it is when first got, for previews.
        /// </summary>
        public static ClientSpiritData CreateSpiritData(uint spiritID)
        {
            ClientSpiritData data = new ClientSpiritData();
            data.ConfigID = spiritID;
            return data;
        }
    }
}
