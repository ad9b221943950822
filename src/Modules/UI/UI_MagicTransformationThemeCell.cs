/*
 * Draws one cloth group slot in the transformation theme list and handles its clicks. RefreshInfo
 * stores the group data and sets the name, the lock or rename icon, the selection highlight and
 * the label colors. It also parses the unlock cost from the group's config entry. It must run
 * before any click, since the handlers read m_GroupData. Clicking the background selects the group
 * through SelectAction when unlocked, or starts the unlock purchase otherwise. The lock button
 * always starts the purchase, and the icon opens the rename window.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_MagicTransformationThemeCell : UI_BaseWidget
    {
        #region 序列化值
        [SerializeField]
        GameObject m_BtnSprite;
   
        [SerializeField]
        GameObject m_BtnSelect;
        [SerializeField]
        GameObject m_BtnLock;

        [SerializeField]
        UILabel m_LblName;

        [SerializeField]
        UISprite m_SpIcon;
        #endregion

        #region 数据
        /// <summary>
        /// The four values below are set in RefreshInfo. m_OwnCount is the balance at refresh time
        /// and is what the purchase check compares against.
        /// </summary>
        private uint m_OpenPrices;
        private byte m_CurrencyType;
        private uint m_OwnCount;
        private MallCurrencyType m_OpenUnLockType;
        #endregion
        #region access
        public string CurName { get { return m_LblName.text; } }
        public Item_t_Transformation Config
        {
            // Looks up the config entry by group id as an array index.
            get { return Config_t_Transformation.Singleton.Array[m_GroupData.groupID]; }
        }
        #endregion
        /// <summary>
        /// Receives the group id; it is called only for unlocked slots.
        /// </summary>
        public System.Action<byte> SelectAction;
        private ClientClothGroupData m_GroupData;
        #region implement
        void Awake()
        {
           

            UIEventListener.Get(m_BtnSprite).onClick = OnSelectBgClick;
            UIEventListener.Get(m_SpIcon.gameObject).onClick = OnRenameClick;
            UIEventListener.Get(m_BtnLock.gameObject).onClick = OnLockClick;
        }
        #region click manager
        void OnSelectBgClick(GameObject go)
        {
            if (!IsUnlocked())
            {
                CreateBuy();

                return;
            }
            if (SelectAction != null)
                SelectAction(m_GroupData.groupID);
        }

        void OnRenameClick(GameObject go)
        {
           UI_MagicTransformationThemeWight.Create(m_GroupData.groupID);
        }

        void OnLockClick(GameObject go)
        {
           
            CreateBuy();
        }
        #endregion

        void CreateBuy()
        {
            // Only the slot right after the highest unlocked one can be bought. With m_MaxGroupID
            // 2, group 3 proceeds and group 4 shows the tip.
            if (m_GroupData.groupID - CSingleton<ClientClothGroups>.Singleton.m_MaxGroupID > 1)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("前一个变身格还未解锁"));
                return;
            }
            GameHelper.ShowMsgBoxNewWithCurrency(string.Format(Localization.Get("是否花费{0}####解锁此变身格？"), m_OpenPrices),m_CurrencyType, () =>
            {
              
                // Compares against the balance cached at the last RefreshInfo.
                if (m_OwnCount  < m_OpenPrices)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足"));

                    return;
                }

                    CSingleton<ClientClothGroups>.Singleton.UnlockClothGroup(m_GroupData.groupID);
               
            });
        }

        public void RefreshInfo(ClientClothGroupData data)
        {
            m_GroupData = data;
            m_LblName.text = !string.IsNullOrEmpty(data.groupName) ? data.groupName :
                string.Format(Localization.Get("ClothGroup_DefaultName"), (data.groupID + 1).ToString());

            m_BtnLock.SetActive(!IsUnlocked());
            m_SpIcon.gameObject.SetActive(IsUnlocked());


            // The slot is highlighted when its group is the current one.
            bool isSelect = CSingleton<ClientClothGroups>.Singleton.CurGroupID == data.groupID;
            m_BtnSelect.SetActive(isSelect);
            if (IsUnlocked())
            {
                // The rename icon and label color switch between selected and unselected; locked
                // slots get a third color.
                m_SpIcon.spriteName = isSelect ? "btn_rename1" : "btn_rename";
                m_LblName.color = isSelect ? new Color32(255, 255, 255, 255) : new Color32(56, 65, 114, 255);
            }
            else
            {
                m_LblName.color = new Color32(139, 116, 116, 255);
            }
            // f_consume is read as "currency,price". Fewer than two parts throws
            // IndexOutOfRangeException, and non-numeric parts throw FormatException.
            string[] strs = Config.f_consume.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            m_CurrencyType = byte.Parse(strs[0]);
            m_OpenPrices = uint.Parse(strs[1]);
            m_OpenUnLockType = (MallCurrencyType)m_CurrencyType;
            m_OwnCount = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(m_OpenUnLockType);
        }

        bool IsUnlocked()
        {
            // A slot counts as unlocked when its config flag is nonzero or its id is at most the
            // highest unlocked group id.
            bool ifis = Config.f_toopenup != 0;
            if (m_GroupData.groupID <= CSingleton<ClientClothGroups>.Singleton.m_MaxGroupID)
            {
                ifis = true;
            }
            return ifis;
        }


        #endregion
    }
}
