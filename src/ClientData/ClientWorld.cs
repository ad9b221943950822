using System;
using System.Collections.Generic;
using Common.Messenger;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The world: the windows that pop up, one after another, when the player comes into the
    /// world (the server says which), until all have been shown for this round.
    /// </summary>
    public partial class ClientWorld : CSingleton<ClientWorld>, IClentDataProcesser
    {
        /// <summary>
        /// Asks the world window to start a round of pop-up windows.
        /// </summary>
        public const string Str_RefreshPopWnd = "Str_RefreshPopWnd";

        private Queue<UIFlag> m_PopWnds = new Queue<UIFlag>();
        private bool m_PopWndsShown;

        /// <summary>
        /// The paid scenes' tickets by scene id, as the server last sent them.
        /// </summary>
        public Dictionary<uint, ClientPaySceneData> PaySceneDic = new Dictionary<uint, ClientPaySceneData>();

        public void RegisterMessage()
        {
            RegisterTourMessage();
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            m_PopWnds.Clear();
            m_PopWndsShown = false;
            PaySceneDic.Clear();
            ClearTourData();
        }

        public void Update()
        {
        }

        /// <summary>
        /// Marks this round's pop-up windows as shown, or (false) lets a new round start.
        /// </summary>
        public void SaveWorldWndCount(bool shown)
        {
            m_PopWndsShown = shown;
            if (!shown)
            {
                m_PopWnds.Clear();
            }
        }

        /// <summary>
        /// Asks which windows pop up now; the first of them opens at once.
        /// </summary>
        public void SendMsgPushPopConfig()
        {
            if (m_PopWndsShown)
            {
                return;
            }
            CSingleton<CClientCore>.Singleton.SendMsg_PushPopConfig((GameMsg_S2C_PushPopConfigRes r) =>
            {
                m_PopWnds.Clear();
                foreach (ushort wnd in r.m_listWnd)
                {
                    m_PopWnds.Enqueue((UIFlag)wnd);
                }
                RefreshNextPopWndShow();
            });
        }

        /// <summary>
        /// A pop-up window closed: the next one opens, or the round is over.
        /// </summary>
        public void RefreshNextPopWndShow()
        {
            if (m_PopWnds.Count == 0)
            {
                m_PopWndsShown = true;
                return;
            }
            UIManager.ShowUISync(m_PopWnds.Dequeue());
        }
    
        /// <summary>
        /// Asks for the paid scenes' tickets; the reply fills PaySceneDic and tells the windows
        /// (Str_GetScenePayRes).
        /// </summary>
        public void SendMsg_GetScenePay()
        {
            CSingleton<CClientCore>.Singleton.SendMsg_GetScenePay((GameMsg_S2C_WorldTour_GetScenePayRes r) =>
            {
                PaySceneDic.Clear();
                foreach (ClientPaySceneData data in r.m_listScene)
                {
                    PaySceneDic[data.sceneID] = data;
                }
                Messenger.Broadcast("Str_GetScenePayRes");
            });
        }

        /// <summary>
        /// Asks the server whether the player may enter this paid scene; onEnter runs only when
        /// the server lets the player in.
        /// </summary>
        public void SendMsg_CheckPayScene(uint sceneID, Action onEnter)
        {
            CSingleton<CClientCore>.Singleton.SendMsg_CheckPayScene(sceneID, (GameMsg_S2C_WorldTour_CheckPaySceneRes r) =>
            {
                if (r.m_nResult == 0 && onEnter != null)
                {
                    onEnter();
                }
            });
        }
    }
}
