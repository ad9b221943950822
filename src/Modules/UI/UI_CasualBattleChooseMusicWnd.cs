using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 休闲对战 选歌: shown once a match is found, while the dance is drawn from the modes the team
    /// picked: mode N (1-based) is tile N-1, and the picked tiles are lit.
    /// </summary>
    public class UI_CasualBattleChooseMusicWnd : UIWndBase
    {
        [SerializeField]
        private GameObject[] m_ModeLight;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_match_moderadomchoose, UIFlag.none, false);
        }

        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_match_moderadomchoose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            List<byte> modes = CSingleton<ClientCasualBattle>.Singleton.GetModes();
            for (int i = 0; i < m_ModeLight.Length; i++)
            {
                m_ModeLight[i].SetActive(modes.Contains((byte)(i + 1)));
            }
        }
    }
}
