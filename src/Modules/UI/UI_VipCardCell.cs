/*
 * Displays one reward item with its icon and an "x" count. Clicking the cell opens the item info
 * window for the ClientItemData built in InitInfo. Instantiate copies this cell under a given
 * parent.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;
namespace Modules.UI
{
    public class UI_VipCardCell : UI_BaseWidget
    {
        [SerializeField]
        UITextureEx m_ItemBg;

        [SerializeField]
        UILabel m_ItemCount;       

        ClientItemData itemInfo;

        void Awake()
        {
            UIEventListener.Get(this.gameObject).onClick = this.OnClickItem;
        }
        void OnClickItem(GameObject go)
        {            
            // Before InitInfo has run, itemInfo is null and clicks do nothing.
            if (itemInfo != null)
            {
                UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, itemInfo);
            }
        }

        public void InitInfo(GameHelper.RewardItem item)
        {
           // A count of 5 builds the item with count 5 and sets the label to "x5". The icon name
           // is read from the item config.
           itemInfo = ClientItemData.CreateItem(item.ItemID,(uint)item.ItemCount);            
           m_ItemBg.SetMainTexture("ItemIcon/", Config_t_item.Singleton.GetConfig(item.ItemID).f_IconName);
           m_ItemCount.text = string.Format("x{0}",item.ItemCount);           
        }

        public UI_VipCardCell Instantiate(Transform parent)
        {
            return this.Instantiate<UI_VipCardCell>(parent);
        }
    }
}
