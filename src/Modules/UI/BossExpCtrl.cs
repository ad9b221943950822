using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The dance group god's level and how far its experience has come towards the next level
    /// (a bar, round or straight, and "exp/needed").
    /// </summary>
    public class BossExpCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISprite m_ExpBar;
        [SerializeField]
        private UILabel m_LabelLevel;
        [SerializeField]
        private UILabel m_LabelExp;
        [SerializeField]
        private UILabel m_LabelName;

        /// <summary>Shows the god of the player's dance group.</summary>
        public void OnRefreshInfo()
        {
            var baseInfo = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.BaseInfo;
            OnRefreshInfo(baseInfo.m_nGodId, baseInfo.m_nGodExp, baseInfo.m_nGodLv);
        }

        public void OnRefreshInfo(uint godId, uint exp, ushort level)
        {
            Item_t_god god = Config_t_god.Singleton.GetConfig(godId);
            m_LabelName.text = god != null ? god.f_GodName : "";
            m_LabelLevel.text = "Lv." + level;
            Item_t_god_level levelConfig = Config_t_god_level.Singleton.GetConfig(level);
            uint needExp = levelConfig != null ? levelConfig.f_GodExp : 0;
            m_LabelExp.text = string.Format("{0}/{1}", exp, needExp);
            m_ExpBar.fillAmount = needExp > 0 ? Mathf.Clamp01((float)exp / needExp) : 1f;
        }
    }
}
