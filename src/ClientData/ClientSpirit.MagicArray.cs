using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The magic array as the server last listed it: the spirits placed in its slots and the
    /// server time at which its cooldown ends; a speed-up buys minutes off that cooldown.
    /// </summary>
    public partial class ClientSpirit
    {
        private List<string> m_MagicArraySpirits = new List<string>();

        /// <summary>0 until the server has listed the magic array.</summary>
        private int m_MagicArrayCDEndTime;

        private bool m_MagicArrayListed;

        /// <summary>The seconds of the magic array's cooldown still to run.</summary>
        public int MagicArrayCD()
        {
            int left = m_MagicArrayCDEndTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            return left > 0 ? left : 0;
        }

        public bool CheckSpiritPutMagicArray(string singleID)
        {
            return !string.IsNullOrEmpty(singleID) && m_MagicArraySpirits.Contains(singleID);
        }

        /// <summary>A deployment can start once the cooldown is over and a spirit is placed.</summary>
        public bool AnyArrayDeploymentCanStart()
        {
            if (!m_MagicArrayListed || MagicArrayCD() > 0)
            {
                return false;
            }
            foreach (string singleID in m_MagicArraySpirits)
            {
                if (!string.IsNullOrEmpty(singleID))
                {
                    return true;
                }
            }
            return false;
        }

        public void SendMsgMagicArraySpeedUp(short minutes)
        {
            GameMsg_C2S_Sprite_MagicArraySpeedUp msg = new GameMsg_C2S_Sprite_MagicArraySpeedUp();
            msg.m_nMinutes = minutes;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>Places the spirit in the magic array's slot, in place of the one there.</summary>
        public void SendMsgMagicArrayReplace(byte slot, string singleID)
        {
            GameMsg_C2S_Sprite_MagicArrayReplace msg = new GameMsg_C2S_Sprite_MagicArrayReplace();
            msg.m_nSlot = slot;
            msg.m_strSingleID = singleID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        partial void RegisterMagicArrayMessage(UnityGMClient.Network.SpriteMsgProgresser processer)
        {
            processer.onSpriteGetMagicArrayListResCallback = OnGetMagicArrayListRes;
            processer.onSpriteMagicArraySpeedUpResCallback = OnMagicArraySpeedUpRes;
            processer.onSpriteMagicArrayReplaceResCallback = OnMagicArrayReplaceRes;
        }

        private void OnMagicArrayReplaceRes(GameMsg_S2C_Sprite_MagicArrayReplaceRes msg)
        {
            if (msg.m_nRes != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nRes.ToString()));
                return;
            }
            while (m_MagicArraySpirits.Count <= msg.m_nSlot)
            {
                m_MagicArraySpirits.Add("");
            }
            m_MagicArraySpirits[msg.m_nSlot] = msg.m_strSingleID;
            if (SpiritEvent != null)
            {
                SpiritEvent(true);
            }
        }

        partial void ClearMagicArrayData()
        {
            m_MagicArraySpirits.Clear();
            m_MagicArrayListed = false;
            m_MagicArrayCDEndTime = 0;
        }

        private void OnGetMagicArrayListRes(GameMsg_S2C_Sprite_GetMagicArrayListRes msg)
        {
            m_MagicArrayListed = true;
            m_MagicArrayCDEndTime = msg.m_nCDEndTime;
            m_MagicArraySpirits = new List<string>(msg.m_listSingleIDs);
            if (SpiritEvent != null)
            {
                SpiritEvent(true);
            }
        }

        private void OnMagicArraySpeedUpRes(GameMsg_S2C_Sprite_MagicArraySpeedUpRes msg)
        {
            if (msg.m_nRes == 0)
            {
                m_MagicArrayCDEndTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime + (int)msg.m_nLeftCD;
            }
            Messenger<uint>.Broadcast("OnMagicArraySpeedUpRes", msg.m_nRes);
        }
    }
}
