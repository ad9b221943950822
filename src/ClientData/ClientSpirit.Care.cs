using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Feeding and hatching spirits, the spirit power's next refill, the carried spirit's skill in
    /// use and the reward its skill gathers, and the styles the filter window offers.
    /// </summary>
    public partial class ClientSpirit
    {
        public const string str_OnSpiritFeedingSucceed = "str_OnSpiritFeedingSucceed";
        public const string str_OnSpiritFeedingFail = "str_OnSpiritFeedingFail";

        /// <summary>The spirit styles the filter window offers: every style but None.</summary>
        public List<eSpiritStyle> list_eSpiritStyle = AllBut(eSpiritStyle.None);

        /// <summary>The skill styles the filter window offers: every one but None.</summary>
        public List<eSpiritSkillStyle> list_eSpiritSkillStyle = AllBut(eSpiritSkillStyle.None);

        /// <summary>The server time at which the spirit power next grows; 0 when it is full.</summary>
        public int RecoveryTime { get; private set; }

        /// <summary>Set when the carried spirit's skill has gathered a reward not yet taken.</summary>
        private bool m_HasCarrySkillReward;

        private static List<T> AllBut<T>(T none) where T : struct
        {
            List<T> list = new List<T>();
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                if (!value.Equals(none))
                {
                    list.Add(value);
                }
            }
            return list;
        }

        public void SetRecoveryTime(int time)
        {
            RecoveryTime = time;
        }

        /// <summary>Whether the carried spirit's skill of that type is in use.</summary>
        public bool SpriteIsUseSkillByType(eSpiritSkillType type)
        {
            ClientSpiritData leading = LeadingSpirit;
            return leading != null && leading.IsUseSkillByType(type);
        }

        /// <summary>The spirit screens' red point: the carried spirit's skill has a reward waiting.</summary>
        public bool ShowRedPoint_Spirit()
        {
            return m_HasCarrySkillReward;
        }

        public void SendMsgFeeding(string singleID, uint itemID)
        {
            GameMsg_C2S_Sprite_Feeding msg = new GameMsg_C2S_Sprite_Feeding();
            msg.m_strSingleID = singleID;
            msg.m_nItemID = itemID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgHatch(ESpriteHatchType type, uint hatchPoolID)
        {
            GameMsg_C2S_Sprite_Hatch msg = new GameMsg_C2S_Sprite_Hatch();
            msg.m_nHatchType = (byte)type;
            msg.m_nHatchPoolID = hatchPoolID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>Starts (use) or stops the carried spirit's skill of that type.</summary>
        public void SendMsgUseSpiritSkill(bool use, eSpiritSkillType type)
        {
            GameMsg_C2S_Sprite_UseStarSkill msg = new GameMsg_C2S_Sprite_UseStarSkill();
            msg.m_bUse = use;
            msg.m_nSkillType = (byte)type;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgGetCarrySkillReward()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_GetCarrySkillReward());
        }

        private void RegisterCareMessage(UnityGMClient.Network.SpriteMsgProgresser processer)
        {
            processer.onSpriteFeedingResCallback = OnFeedingRes;
            processer.onSpriteHatchResCallback = msg => Messenger<uint, List<ushort>>.Broadcast("OnSpiritHatchRes", msg.m_nRes, msg.m_listHatchIDs);
            processer.onSpriteUseStarSkillCallback = OnUseStarSkillRes;
            processer.onPushMsgSpriteCarrySkillTrigger = msg => SetCarrySkillReward(true);
            processer.onSpriteGetCarrySkillRewardResCallback = OnGetCarrySkillRewardRes;
            processer.onSendGetSpriteRolePowerInfoRes = OnGetPowerInfoRes;
        }

        private void OnFeedingRes(GameMsg_S2C_Sprite_FeedingRes msg)
        {
            if (msg.m_nRes == 0)
            {
                Messenger.Broadcast(str_OnSpiritFeedingSucceed);
            }
            else
            {
                Messenger<uint>.Broadcast(str_OnSpiritFeedingFail, msg.m_nRes);
            }
        }

        private void OnUseStarSkillRes(GameMsg_S2C_Sprite_UseStarSkillRes msg)
        {
            if (msg.m_nRes != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nRes.ToString()));
                return;
            }
            ClientSpiritData leading = LeadingSpirit;
            if (leading != null)
            {
                leading.TakeSkillType = (eSpiritSkillType)msg.m_nSkillType;
            }
        }

        private void OnGetCarrySkillRewardRes(GameMsg_S2C_Sprite_GetCarrySkillRewardRes msg)
        {
            if (msg.m_nRes != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nRes.ToString()));
                return;
            }
            SetCarrySkillReward(false);
        }

        private void SetCarrySkillReward(bool has)
        {
            m_HasCarrySkillReward = has;
            if (SpiritEvent != null)
            {
                SpiritEvent(has);
            }
        }

        private void OnGetPowerInfoRes(GameMsg_S2C_GetSpriteRolePowerInfoRes msg)
        {
            if (SpiritTrainerInfo != null)
            {
                SpiritTrainerInfo.m_nPower = msg.m_nPower;
            }
            RecoveryTime = msg.m_nRecoveryTime;
            Messenger.Broadcast("Str_GetSpriteRolePowerInfoRes");
        }
    }
}
