/*
 * Abstract base for love-letter windows. It wires the confirm and cancel buttons to abstract
 * handlers that subclasses implement. Reset, called by subclasses, fills the sender label and
 * switches between the normal background and the special one, which gets an effect prefab loaded
 * on first use. The effect asset is released when the window is destroyed.
 */
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    using UnityEngine;
    using ClientData;

    public abstract class UI_LoveLetterWnd : UI_VagueBackgroundWnd
    {
        [SerializeField] protected UILabel m_labelFrom;
        [SerializeField] private GameObject m_btnConfirm;
        [SerializeField] private GameObject m_btnCancel;
        [SerializeField] private GameObject m_normalBG;
        [SerializeField] private UIRenderQueueSorter m_specialBGParent;
        
        protected abstract void OnClickConfirm(GameObject go);
        protected abstract void OnClickCancel(GameObject go);
        private Common.EffectAssetItem m_effectItem;
        private GameObject m_effectObj;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            
            UIEventListener.Get(m_btnConfirm).onClick = OnClickConfirm;
            UIEventListener.Get(m_btnCancel).onClick = OnClickCancel;
        }

        protected void Reset(ClientCouple.LoveLetterStyle style, string from, Sex_Type sexType)
        {
            // Subclasses may leave m_labelFrom unset, in which case the sender line is skipped.
            if (m_labelFrom != null)
            {
                m_labelFrom.text = string.Format(Localization.Get("来自：[u]{0}"), from);       
            }
            
            bool normal = style == ClientCouple.LoveLetterStyle.Normal;
            bool special = style == ClientCouple.LoveLetterStyle.Special;
            m_normalBG.SetActive(normal);
            m_specialBGParent.gameObject.SetActive(special);

            // The effect is created once per window and kept for later special letters; normal
            // letters only hide its parent.
            if(special && !m_effectObj)
            {
                string effectName = "uifx_qingshu";
                m_effectItem = new Common.EffectAssetItem(Common.EffectAssetHelp.Subfolder_UI_Liwu, effectName);
                m_effectItem.Load(() =>
                {
                    m_effectObj = Instantiate(m_effectItem.Prefab) as GameObject;
                    m_effectObj.transform.parent = m_specialBGParent.transform;
                    m_effectObj.transform.localPosition = Vector3.zero;
                    m_effectObj.transform.localScale = Vector3.one;
                    // Initialize runs only after the effect sits under the sorter's transform with
                    // reset position and scale.
                    m_specialBGParent.Initialize();
                });
            }
        }

        private void OnDestroy()
        {
            if (m_effectItem != null)
            {
                m_effectItem.Destroy();
                m_effectItem = null;
            }
        }
    }
}
