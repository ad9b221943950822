using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 星座: every star sign of the table with its stars, the sand the server says each star holds,
    /// and the sign the role has chosen. The signs are built from the tables on first use.
    /// </summary>
    public class ClientStarSign : CSingleton<ClientStarSign>, IClentDataProcesser
    {
        public uint CurrStarSignID { get; private set; }

        private List<ClientStarSignData> m_AllSign;
        private Dictionary<uint, ClientStarSignData> m_SignDic = new Dictionary<uint, ClientStarSignData>();
        private Dictionary<uint, ClientStarData> m_StarDic = new Dictionary<uint, ClientStarData>();

        public List<ClientStarSignData> ListAllSign
        {
            get
            {
                Build();
                return m_AllSign;
            }
        }

        public ClientStarSignData GetStarSignData(uint id)
        {
            Build();
            ClientStarSignData data;
            m_SignDic.TryGetValue(id, out data);
            return data;
        }

        public ClientStarData GetStarData(uint starID)
        {
            Build();
            ClientStarData data;
            m_StarDic.TryGetValue(starID, out data);
            return data;
        }

        public void ChangeCurrStarSign(uint id)
        {
            GameMsg_C2S_StarSign_Switch msg = new GameMsg_C2S_StarSign_Switch();
            msg.m_nStarSignID = id;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void InjectStarSand(uint starID, uint count)
        {
            GameMsg_C2S_StarSign_InjectSand msg = new GameMsg_C2S_StarSign_InjectSand();
            msg.m_nStarID = starID;
            msg.m_nCount = count;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>
        /// Each sign's stars are the ids in its f_StarsID ('|' between them); a star's previous
        /// star is its f_FrontStarID (0 for none).
        /// </summary>
        private void Build()
        {
            if (m_AllSign != null)
            {
                return;
            }
            m_AllSign = new List<ClientStarSignData>();
            foreach (Item_t_star_sign config in Config_t_star_sign.Singleton.Array)
            {
                ClientStarSignData sign = new ClientStarSignData();
                sign.ID = config.f_StarSignID;
                sign.Config = config;
                string[] ids = config.f_StarsID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < ids.Length; i++)
                {
                    Item_t_light_star starConfig = Config_t_light_star.Singleton.GetConfig(uint.Parse(ids[i]));
                    if (starConfig == null)
                    {
                        continue;
                    }
                    ClientStarData star = new ClientStarData();
                    star.ID = starConfig.f_StarID;
                    star.Config = starConfig;
                    star.m_SignData = sign;
                    sign.Stars.Add(star);
                    m_StarDic[star.ID] = star;
                }
                m_AllSign.Add(sign);
                m_SignDic[sign.ID] = sign;
            }
            foreach (ClientStarData star in m_StarDic.Values)
            {
                m_StarDic.TryGetValue(star.Config.f_FrontStarID, out star.m_PreStar);
            }
        }

        private void SetRecord(StarSignRecord record)
        {
            ClientStarData star = GetStarData(record.m_nStarID);
            if (star != null)
            {
                star.CurrentCount = record.m_nCount;
                star.IsFinished = record.bFinished;
            }
        }

        public void RegisterMessage()
        {
            UnityGMClient.Network.StarSignMsgProcesser processer = CSingleton<CClientCore>.Singleton.StarSignProcesser;
            processer.onPushMsgGetStarSignInfo = OnSyncInfo;
            processer.onChangeStarSignCallback = OnSwitchRes;
            processer.onInjectStarSandCallback = OnInjectSandRes;
        }

        private void OnSyncInfo(GameMsg_S2C_StarSign_SyncInfo msg)
        {
            CurrStarSignID = msg.m_nCurrStarSignID;
            foreach (StarSignRecord record in msg.m_listRecords)
            {
                SetRecord(record);
            }
        }

        private void OnSwitchRes(GameMsg_S2C_StarSign_SwitchRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                CurrStarSignID = msg.m_nStarSignID;
            }
            Messenger<uint>.Broadcast("OnChangeCurrStarSignRes", msg.m_nMsgCode);
        }

        private void OnInjectSandRes(GameMsg_S2C_StarSign_InjectSandRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                SetRecord(msg.m_record);
            }
            Messenger<GameMsg_S2C_StarSign_InjectSandRes>.Broadcast("OnInjectStarSandRes", msg);
        }

        public void RemoveMessage()
        {
            UnityGMClient.Network.StarSignMsgProcesser processer = CSingleton<CClientCore>.Singleton.StarSignProcesser;
            processer.onPushMsgGetStarSignInfo = null;
            processer.onChangeStarSignCallback = null;
            processer.onInjectStarSandCallback = null;
        }

        public void ClearData()
        {
            CurrStarSignID = 0;
            foreach (ClientStarData star in m_StarDic.Values)
            {
                star.CurrentCount = 0;
                star.IsFinished = false;
            }
        }

        public void Update()
        {
        }
    }
}
