using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs of tasks, check-in, activities, VIP and recharge and parties, each from the world
    /// through the player's clicks, against the server stand-in.
    /// </summary>
    public class TasksJobTests : PlayerTests
    {
        static bool Showing(UIFlag flag)
        {
            return UIManager.IsUIShowing(flag);
        }

        /// <summary>
        /// The mission button opens the task window; on the active tab the login quest, done, is
        /// submitted and its reward shown, and its activeness lights the first box, which is
        /// taken.
        /// </summary>
        [Fact]
        public void AQuestIsSubmittedAndAnActiveBoxTaken()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click(GameObject.Find("m_BtnMission")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_task)));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_task);
            // The random quest held is not done, so the window opens on its tab (the third).
            UI_TagManager tags = wnd.GetComponentInChildren<UI_TagManager>();
            Assert.Equal((int)eTaskTagCostum.Gain - 1, tags.SelectedIndex);
            Assert.True(UICamera.Click(tags.TagArray[(int)eTaskTagCostum.Active - 1].m_Cell.gameObject));
            Assert.Equal(eTaskTagCostum.Active, (eTaskTagCostum)ClientTask.CurrSelectQuestIndex);

            // The first cell is the login quest's.
            ActiveTaskCtrl active = wnd.GetComponentInChildren<ActiveTaskCtrl>();
            Assert.True(UICamera.Click(active.transform.Find("grid/cellPrefab/btnOver").gameObject));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.Equal(eQuestState.eQuestState_HasReward, ClientTask.Singleton.GetQuestInfoById(101).EState);
            Assert.True(FramesUntil(() => active.transform.Find("lblActiveness").GetComponent<UILabel>().text == "20"));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);

            GameObject box = active.transform.Find("boxes").gameObject;
            Assert.True(active.transform.Find("boxLights").gameObject.activeSelf);
            Assert.True(UICamera.Click(box));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.True(active.transform.Find("boxOpened").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The seven days' button opens its window, whose first day (done at login) is claimed.
        /// </summary>
        [Fact]
        public void TheSevenDaysWindowOpensFromItsButtonAndADayIsClaimed()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click(GameObject.Find("m_BtnSevenDaysBattle")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_seven_days_of_battle)));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_seven_days_of_battle);
            Assert.True(ClientSevenDays.Singleton.isNeedShowRedPoint());
            Click(wnd, "cell_TaskList/bg");
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.False(ClientSevenDays.Singleton.isNeedShowRedPoint());
            Assert.True(wnd.transform.Find("cell_TaskList/task_RewardReceived").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }
    }
}
