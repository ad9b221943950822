namespace ClientData
{
    /// <summary>
    /// A quest the player has: its config, its kind, how far it got and its state.
    /// </summary>
    public class ClientQuestData
    {
        public uint QuestID;
        public eQuestType EQuestType;
        public UnityGMClient.eQuestState EState;
        public uint Progress;

        public Item_t_quest ConfigData
        {
            get { return Config_t_quest.Singleton.GetConfig(QuestID); }
        }
    }
}
