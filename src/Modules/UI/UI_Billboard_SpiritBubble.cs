/*
 * Shows a clickable bubble above the leading spirit that carries its take-skill icon; clicking it
 * hides the bubble and sends the reward request through ClientSpirit. Each Show releases the
 * previous icon asset before loading a new one, and the texture is assigned in the load callback.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Billboard_SpiritBubble : MonoBehaviour
    {
        [SerializeField] private UITexture txIcon;
        [SerializeField] private GameObject btnGet;

        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        private UIFollow3DPosition followPos;
        public UIFollow3DPosition FollowPos
        {
            get
            {
                if (followPos == null)
                {
                    followPos = cachedGameObject.GetComponent<UIFollow3DPosition>();
                    followPos.isAutoScale = true;
                }
                return followPos;
            }
        }

        void Awake()
        {
            UIEventListener.Get(btnGet).onClick = OnClickBubbleUI;
        }

        private ImageAssetItem iconAsset;
        /// <summary>
        /// The icon name comes from the leading spirit's take-skill type and is loaded from
        /// ItemIcon/. The texture stays blank until the load callback runs.
        /// </summary>
        public void Show()
        {
            m_Obj.SetActive(true);
            ClearTxIcon();
            string skillName = SpiritCommonDef.GetSpiritTakeSkillIconName(
                CSingleton<ClientSpirit>.Singleton.LeadingSpirit.TakeSkillType);
            iconAsset = new ImageAssetItem("ItemIcon/", skillName, true, false);
            iconAsset.Load(() =>
                {
                    txIcon.mainTexture = iconAsset.TexObject;
                });

            followPos.QuickUpdate();
        }

        public void Hide()
        {
            m_Obj.SetActive(false);
        }

        void OnDestroy()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// The texture is cleared only together with an existing asset, so a texture set some other
        /// way is left in place.
        /// </summary>
        private void ClearTxIcon()
        {
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                txIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// The bubble stays hidden until Show is called again.
        /// </summary>
        private void OnClickBubbleUI(GameObject go)
        {
            cachedGameObject.SetActive(false);
            CSingleton<ClientSpirit>.Singleton.SendMsgGetCarrySkillReward();
        }
    }
}
