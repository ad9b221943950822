using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The offering window's progress: how far the current stage's offering is (score of
    /// target) and which stage of the god's stages it is.
    /// </summary>
    public class BossFetaExpCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISlider expSlider;

        [SerializeField]
        private UILabel expLbl;

        [SerializeField]
        private UILabel stageLbl;

        public void Init()
        {
            expSlider.value = 0;
            expLbl.text = string.Empty;
            stageLbl.text = string.Empty;
        }

        public void ShowInfo()
        {
            var info = CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo;
            if (info == null)
            {
                Init();
                return;
            }

            expSlider.value = info.m_nTarget > 0 ? Mathf.Clamp01((float)info.m_nScore / info.m_nTarget) : 0;
            expLbl.text = string.Format("{0}/{1}", info.m_nScore, info.m_nTarget);
            Item_t_god god = Config_t_god.Singleton.GetConfig(info.m_nGodID);
            uint[] stages = god != null ? GameHelper.ParseUIntArray(god.f_SacrificeStageID) : null;
            int stageCount = stages != null ? stages.Length : 0;
            stageLbl.text = string.Format("{0}/{1}", Config_t_god.Singleton.GetStageIndex(info.m_nGodID, info.m_nStageID), stageCount);
        }
    }
}
