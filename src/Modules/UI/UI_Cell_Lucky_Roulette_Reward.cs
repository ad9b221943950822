using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    // Token: 0x02000A44 RID: 2628
    public class UI_Cell_Lucky_Roulette_Reward : MonoBehaviour
    {
        // Token: 0x0600411D RID: 16669 RVA: 0x000177DC File Offset: 0x000159DC
        private void Awake()
        {
            UIEventListener.Get(this.m_BtnSprite.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickBox);
        }

        // Token: 0x0600411E RID: 16670 RVA: 0x00185908 File Offset: 0x00183B08
        private void OnClickBox(GameObject go)
        {
            // Claimed boxes ignore clicks.
            if (this.m_IsGet)
            {
                return;
            }
            // Once the current count reaches the box's threshold, a click sends the claim for this
            // box's quest group. Below the threshold, a click only previews the box contents.
            if (this.m_CurNum >= this.m_Reward.f_CumulativeNum)
            {
                CSingleton<ClientActivity>.Singleton.SendMsgGetRouletteCountReward((byte)this.m_Reward.f_QuestGroup);
                return;
            }
            UI_ItemRewardPreviewWnd.Create(GameHelper.ParseItemList(this.m_Reward.f_Reward, true).ToArray());
        }

        // Token: 0x0600411F RID: 16671 RVA: 0x00185974 File Offset: 0x00183B74
        public void SetInfo(Item_t_luckyroulette_reward reward, ushort curNum, bool isGet)
        {
            this.m_Reward = reward;
            this.m_IsGet = isGet;
            this.m_CurNum = curNum;
            // The sprite name is built from the quest group, so an unclaimed box in group 2 uses
            // "box2". Claimed boxes use "box_open".
            this.m_BtnSprite.spriteName = (isGet ? "box_open" : string.Format("box{0}", this.m_Reward.f_QuestGroup));
            // The label shows the threshold count, not the player's current progress.
            this.m_LblNum.text = reward.f_CumulativeNum.ToString();
        }

        // Token: 0x04004403 RID: 17411
        [SerializeField]
        private UISprite m_BtnSprite;

        // Token: 0x04004404 RID: 17412
        [SerializeField]
        private UILabel m_LblNum;

        // Token: 0x04004405 RID: 17413
        private Item_t_luckyroulette_reward m_Reward;

        // Token: 0x04004406 RID: 17414
        private bool m_IsGet;

        // Token: 0x04004407 RID: 17415
        private ushort m_CurNum;
    }
}
