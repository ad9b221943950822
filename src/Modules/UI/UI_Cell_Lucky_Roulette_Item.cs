using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    // Token: 0x02000A43 RID: 2627
    public class UI_Cell_Lucky_Roulette_Item : MonoBehaviour
    {
        // Token: 0x06004119 RID: 16665 RVA: 0x000177B9 File Offset: 0x000159B9
        private void Awake()
        {
            UIEventListener.Get(this.m_TexIcon.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickReward);
        }

        // Token: 0x0600411A RID: 16666 RVA: 0x0018581C File Offset: 0x00183A1C
        private void OnClickReward(GameObject go)
        {
            // Builds a temporary item from the reward's ID, count and m_nMatune, only to fill the
            // item info popup.
            ClientItemData itemData = ClientItemData.CreateItem(this.m_Reward.m_nItemID, this.m_Reward.m_nCount, this.m_Reward.m_nMatune);
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, itemData, UIFlag.none);
        }

        // Token: 0x0600411B RID: 16667 RVA: 0x00185878 File Offset: 0x00183A78
        public void SetInfo(RewardItemElem rewardItem)
        {
            // The reward is stored so that a click later opens its details.
            this.m_Reward = rewardItem;
            Item_t_item itemInfo = Config_t_item.Singleton.GetConfig(rewardItem.m_nItemID);
            this.m_TexIcon.SetMainTexture("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemInfo), true, false, false);
            this.m_LblCount.text = rewardItem.m_nCount.ToString();
        }

        // Token: 0x04004400 RID: 17408
        [SerializeField]
        private UITextureEx m_TexIcon;

        // Token: 0x04004401 RID: 17409
        [SerializeField]
        private UILabel m_LblCount;

        // Token: 0x04004402 RID: 17410
        private RewardItemElem m_Reward;
    }
}
