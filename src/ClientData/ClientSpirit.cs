using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's spirits. SpiritEvent tells the spirit screens' red points to look again.
    /// </summary>
    public partial class ClientSpirit : CSingleton<ClientSpirit>, IClentDataProcesser
    {
        public Action<bool> SpiritEvent;

        public const string Str_OnClickFilterOption = "Str_OnClickFilterOption";

        /// <summary>The one instance, as the spirit windows name it.</summary>
        public static ClientSpirit Instance
        {
            get { return Singleton; }
        }

        /// <summary>The groups the spirit filter window shows, in its order.</summary>
        public enum eSpiritFilterStyle
        {
            Style,
            StarLevel,
            Rarity,
            SkillStyle,
            Attribute,
        }

        /// <summary>
        /// A filter window's choice: each list holds the values picked in one group; a null or
        /// empty list lets every spirit through that group.
        /// </summary>
        public class SpiritFilter
        {
            public List<eSpiritStyle> spiritStyles;
            public List<eSpiritStarLevel> spiritStarLevels;
            public List<eSpiritQuality> spiritRarities;
            public List<eSpiritSkillStyle> spiritSkillStyles;
            public List<eSpiritAttribute> spiritAttribute;

            public SpiritFilter(List<eSpiritStyle> styles, List<eSpiritStarLevel> starLevels, List<eSpiritQuality> rarities,
                List<eSpiritSkillStyle> skillStyles, List<eSpiritAttribute> attributes)
            {
                spiritStyles = styles;
                spiritStarLevels = starLevels;
                spiritRarities = rarities;
                spiritSkillStyles = skillStyles;
                spiritAttribute = attributes;
            }
        }

        private Dictionary<string, ClientSpiritData> m_OwnedSpirits = new Dictionary<string, ClientSpiritData>();

        public List<ClientSpiritData> GetAllOwnedSpiritList()
        {
            return new List<ClientSpiritData>(m_OwnedSpirits.Values);
        }

        public ClientSpiritData GetOwnedSpiritData(string singleID)
        {
            ClientSpiritData data;
            m_OwnedSpirits.TryGetValue(singleID, out data);
            return data;
        }

        /// <summary>The spirit the role carries, or null when it carries none.</summary>
        public ClientSpiritData LeadingSpirit
        {
            get
            {
                foreach (ClientSpiritData data in m_OwnedSpirits.Values)
                {
                    if (data.CurrentState == eSpiritState.Leading)
                    {
                        return data;
                    }
                }
                return null;
            }
        }

        /// <summary>Asks to carry the spirit; an empty id carries none.</summary>
        public void SendMsgChangeCarried(string singleID)
        {
            GameMsg_C2S_Sprite_ChangeCarried msg = new GameMsg_C2S_Sprite_ChangeCarried();
            msg.m_strSingleID = singleID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void RegisterMessage()
        {
            UnityGMClient.Network.SpriteMsgProgresser processer = CSingleton<CClientCore>.Singleton.SpriteProcesser;
            processer.onPushMsgSpriteSelfSprites = OnSyncSelfSprites;
            processer.onSpriteChangeCarriedResCallback = OnChangeCarriedRes;
            processer.regPushUpdateSpriteTrainerInfoRes = OnUpdateTrainerInfo;
            RegisterGameMessage(processer);
            RegisterCareMessage(processer);
            RegisterMagicArrayMessage(processer);
            RegisterShopMessage(processer);
            RegisterExchangeMessage(processer);
            CSingleton<CClientCore>.Singleton.SyncProcesser.spriteRefreshPointState = OnSyncRefreshPointState;
        }

        private void OnSyncSelfSprites(GameMsg_S2C_Sprite_SyncSelfSprites msg)
        {
            m_OwnedSpirits.Clear();
            foreach (SpriteInfo info in msg.m_listSprites)
            {
                ClientSpiritData data = new ClientSpiritData();
                data.SingleID = info.m_strSingleID;
                data.ConfigID = info.m_nConfigID;
                data.CurrentLevel = info.m_nLevel;
                data.StarLevel = (eSpiritStarLevel)info.m_nStarLevel;
                data.CurrentState = (eSpiritState)info.m_nState;
                data.TakeSkillType = (eSpiritSkillType)info.m_nTakeSkillType;
                m_OwnedSpirits[data.SingleID] = data;
            }
            if (SpiritEvent != null)
            {
                SpiritEvent(true);
            }
        }

        /// <summary>
        /// On success only the spirit named leads afterwards (none for an empty id); a failure
        /// hands its result code on.
        /// </summary>
        private void OnChangeCarriedRes(GameMsg_S2C_Sprite_ChangeCarriedRes msg)
        {
            if (msg.m_nResult != 0)
            {
                Messenger<uint>.Broadcast("OnSpiritChangeCarriedFail", msg.m_nResult);
                return;
            }
            foreach (ClientSpiritData data in m_OwnedSpirits.Values)
            {
                data.CurrentState = data.SingleID == msg.m_strSingleID ? eSpiritState.Leading : eSpiritState.None;
            }
            Messenger.Broadcast("OnSpiritChangeCarriedSucceed");
        }

        // The magic array's and the shops' parts, each in its own file.
        partial void RegisterMagicArrayMessage(UnityGMClient.Network.SpriteMsgProgresser processer);
        partial void RegisterShopMessage(UnityGMClient.Network.SpriteMsgProgresser processer);
        partial void ClearMagicArrayData();
        partial void ClearShopData();

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            m_OwnedSpirits.Clear();
            SpiritTrainerInfo = null;
            ClearShopData();
            ExchangeInfo = new ClientSpiritExchangeInfo();
            RefreshExchangePrices.Clear();
            IsNeedGetInfo = true;
            ClearMagicArrayData();
            m_HasCarrySkillReward = false;
            RecoveryTime = 0;
            m_RefreshPointState = new GameMsg_S2C_SyncSpriteRefreshPointState();
        }

        public void Update()
        {
        }
    }
}
