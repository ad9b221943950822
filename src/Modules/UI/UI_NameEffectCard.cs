/*
 * Card for one name-color item: Load takes the item id, shows its name and gain path, and uses the
 * inventory count to pick the locked or unlocked look. When unlocked, Use or Stop shows depending
 * on whether the player's NameColorItemID matches this item, and those buttons switch the state
 * through ClientPlayer. While the card is enabled, a coroutine tints a sample of the player's name
 * through six colors in a loop.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Common;
using System.Collections;
namespace Modules.UI
{
    public class UI_NameEffectCard : UI_BaseWidget
    {
        [SerializeField]
        UITextureEx m_bg;
        [SerializeField]
        UILabel m_labelName;

        [SerializeField]
        UILabel m_effectExample;

        [SerializeField]
        UILabel m_labelUnlock;
        [SerializeField]
        GameObject btn_tip;

        [SerializeField]
        GameObject m_objUnlocked;
        [SerializeField]
        GameObject m_objLocked;

        [SerializeField]
        GameObject m_buttonUse;
        [SerializeField]
        GameObject m_buttonStop;

        [SerializeField]
        GameObject m_objSelected;

        /// <summary>
        /// Set by Load and read by the lock check, the tip button and the Use and Stop handlers.
        /// </summary>
        uint itemID;

        void Awake()
        {
            m_bg.SetMainTexture("CommonTex/", "ItemBG_7");
            UIEventListener.Get(this.gameObject).onClick = onCardClick;

            
            UIEventListener.Get(m_buttonUse).onClick = onEffectUse;
            UIEventListener.Get(m_buttonStop).onClick = onEffectStop;

            UIEventListener.Get(btn_tip).onClick = onItemTipClick;
        }

        public void Load(uint id)
        {
            itemID = id;
            m_effectExample.text = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
            m_objSelected.SetActive(false);

            Item_t_item config = Config_t_item.Singleton.GetConfig(id);
            var name = config.f_Name;
            m_labelName.text =  Localization.Get(name);
            m_labelUnlock.text = ItemCommonDef.GetItemGainPathString(config.f_GainPath);
            CheckLockState(id);
        }

      
        /// <summary>
        /// Owning at least one of the item counts as unlocked; Use shows when this item is not the
        /// active name color, Stop when it is.
        /// </summary>
        private void CheckLockState(uint id)
        {
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(id) > 0)
            {
                m_objLocked.SetActive(false);
                m_objUnlocked.SetActive(true);

                m_buttonUse.SetActive(CSingleton<ClientPlayer>.Singleton.RoleInfo.NameColorItemID != itemID);
                m_buttonStop.SetActive(CSingleton<ClientPlayer>.Singleton.RoleInfo.NameColorItemID == itemID);
            }
            else
            {
                m_objLocked.SetActive(true);
                m_objUnlocked.SetActive(false);
            }
        }

        /// <summary>
        /// Selection toggles only for unlocked cards.
        /// </summary>
        void onCardClick(GameObject go)
        {
            if(!m_objLocked.activeSelf)
                m_objSelected.SetActive(!m_objSelected.activeSelf);
        }

        void onItemTipClick(GameObject go)
        {
            ClientItemData t_item = ClientItemData.CreateItem(itemID);
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, t_item, UIFlag.none);
        }

        /// <summary>
        /// Applies this item as the name color and swaps the button to Stop right away, without
        /// waiting for any reply.
        /// </summary>
        void onEffectUse(GameObject go)
        {
            CSingleton<ClientPlayer>.Singleton.OnChangeNameColorChangeState(itemID);
            
            go.SetActive(false);
            m_buttonStop.SetActive(true);
        }

        private void onEffectStop(GameObject go)
        {
            // Sends 0 as the item id to turn the name color off.
            CSingleton<ClientPlayer>.Singleton.OnChangeNameColorChangeState(0);
            go.SetActive(false);
            m_buttonUse.SetActive(true);
        }


        /// <summary>
        /// Unity stops coroutines when the object is disabled, so the animation restarts on each
        /// enable; chageIndex keeps its value, so the color cycle continues where it stopped.
        /// </summary>
        void OnEnable()
        {
            StartCoroutine(NameEffect());
        }

        int chageIndex = 0;
        private Color targetColor;
        /// <summary>
        /// The blend factor starts at 0.1 and grows by 0.008 per frame, so one fade takes about 113
        /// frames ((1 - 0.1) / 0.008 = 112.5). The first frame already blends 0.108 of the way, and
        /// each new fade starts from the color just reached toward the next target.
        /// </summary>
        IEnumerator NameEffect()
        {
            yield return new WaitForSeconds(0.1f);
            ChangeColor();
            Color originColor = m_effectExample.color;
         
            float setp = 0.1f;
            while(true )
            {
                setp += 0.008f;
                m_effectExample.color = Color.Lerp(originColor, targetColor, setp);
                if(setp >=1)
                {
                    ChangeColor();
                    originColor = m_effectExample.color;
                    setp = 0.1f;
                }
                yield return null;
            }
            

        }

        /// <summary>
        /// Picks the next target in the cycle red, yellow, green, cyan, blue, magenta, then wraps
        /// the index from 5 back to 0.
        /// </summary>
        private void ChangeColor()
        {
            switch (chageIndex)
            {
                case 0:
                    targetColor = new Color(1,0.3f,0.3f);
                    break;
                case 1:
                    targetColor = new Color(1, 1, 0.3f);
                    break;
                case 2:
                    targetColor = new Color(0.3f, 1, 0.3f);
                    break;
                case 3:
                    targetColor = new Color(0.3f, 1, 1);
                    break;
                case 4:
                    targetColor = new Color(0.3f, 0.3f, 1);
                    break;
                case 5:
                    targetColor = new Color(1, 0.3f, 1);
                    break;
            }
            chageIndex++;
            if (chageIndex > 5)
            {
                chageIndex = 0;
            }
        }
    }
}
