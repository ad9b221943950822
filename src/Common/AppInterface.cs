using System.Collections.Generic;
using BGM;
using HotFix.Network.Core.Network;
using Dance;
using Modules.Sys;
using Modules.UI;
using Room;
using SelectRole;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Common
{
    /// <summary>
    /// 系统模块的统一入口: the start (Main) creates every module once through Start, and drives
    /// them every frame through Update, LateUpdate and OnGUI, in the order they were created.
    /// </summary>
    public static class AppInterface
    {
        private static List<IModule> m_Modules = new List<IModule>();

        public static IGUIModule GUIModule { get; private set; }
        public static IRoomModule RoomModule { get; private set; }
        public static IDanceModule DanceModule { get; private set; }
        public static BGMModule BGMModule { get; private set; }
        public static ISelectRoleModule SelectRoleModule { get; private set; }

        /// <summary>
        /// 游戏服务器连接与请求
        /// </summary>
        public static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        /// <summary>
        /// PVP服务器连接与请求
        /// </summary>
        public static IPVPClientHandle PVPClientHandle { get { return CSingleton<CPVPGameClient>.Singleton; } }

        /// <summary>
        /// Creates each module and runs its Start; a second call does nothing.
        /// </summary>
        public static void Start()
        {
            if (m_Modules.Count > 0)
            {
                return;
            }
            m_Modules.Add(ClientHandle);
            m_Modules.Add(CSingleton<CPVPGameClient>.Singleton);
            m_Modules.Add(GUIModule = new GUIModule());
            m_Modules.Add(RoomModule = new RoomModule());
            m_Modules.Add(DanceModule = new DanceModule());
            m_Modules.Add(BGMModule = new BGMModule());
            m_Modules.Add(SelectRoleModule = new SelectRoleModule());
            for (int i = 0; i < m_Modules.Count; i++)
            {
                m_Modules[i].Start();
            }
        }

        public static void Update()
        {
            for (int i = 0; i < m_Modules.Count; i++)
            {
                m_Modules[i].Update();
            }
        }

        public static void LateUpdate()
        {
            for (int i = 0; i < m_Modules.Count; i++)
            {
                m_Modules[i].LateUpdate();
            }
        }

        public static void OnGUI()
        {
            for (int i = 0; i < m_Modules.Count; i++)
            {
                m_Modules[i].OnGUI();
            }
        }
    }
}
