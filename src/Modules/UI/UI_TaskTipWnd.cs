/*
 * Pops up a short tip for a quest and lets the player jump to the task window. CreateTaskTipWnd
 * decides whether the tip is shown at all. Once it is shown, a tween slides it in. The timer in
 * Update, the confirm button and the close button each slide it back out and call Close a second
 * later. Confirming also opens the task window, with a tab and sub-window chosen from the quest's
 * type and completion event.
 */
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_TaskTipWnd : UIWndBase
    {
        [SerializeField] private UILabel m_Label_Task;
        [SerializeField] private GameObject m_Btn_Sure;
        [SerializeField] private GameObject m_Btn_Close;
        [SerializeField] private TweenPosition t;
        [SerializeField] private UISprite m_Sprite_Task;
        private ClientData.ClientQuestData data;
        /// <summary>
        /// Set by either button or by the timeout. Once it is true, Update no longer schedules a
        /// close.
        /// </summary>
        private bool isClick;
        /// <summary>
        /// Adds up Time.deltaTime every frame; the tip starts closing when it reaches 4.
        /// </summary>
        private float timer;
        
        /// <summary>
        /// Returns without showing in any of these cases: the tip or the task window is already
        /// open, the current room's scene config has scene type 2, the dance window is open, the
        /// novice guide is running, or the room reports IsNewGuid.
        /// </summary>
        public static void CreateTaskTipWnd(ClientData.ClientQuestData data)
        {
            if (UIManager.IsUIShowing(UIFlag.ui_tasktipwnd) || UIManager.IsUIShowing(UIFlag.ui_task))
            {
                return;
            }
            // Rooms with scene ID 0 skip the scene-type check.
            if (ClientData.ClientRoom.Singleton.CurrRoomInfo != null && ClientData.ClientRoom.Singleton.CurrRoomInfo.roomSceneId != 0)
            {
                int sceneId = ClientData.ClientRoom.Singleton.CurrRoomInfo.roomSceneId;
                var sceneConfigInfo = Config_t_scene.Singleton.GetConfig((uint)sceneId);
                if (sceneConfigInfo.f_SceneType == 2)
                {
                    return;
                }
            }
            if (UIManager.IsUIShowing(UIFlag.ui_dance))
            {
                return;
            }
            //新手引导中不显示
            if (NoviceGuide.IsRunning)
            {
                return;
            }
            if (ClientData.ClientRoom.Singleton.IsNewGuid)
            {
                return;
            }
            UIManager.ShowUISync(UIFlag.common, UIFlag.ui_tasktipwnd, UIFlag.none, false, data);
        }
        public override  void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Sure).onClick = OnClickSure;
            UIEventListener.Get(m_Btn_Close).onClick = OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                data = (ClientData.ClientQuestData)wndData.ExData;
            }
            ShowMessage();
            // Slides the tip in; PlayReverse later slides it back out.
            t.PlayForward();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
        }
        private void Update()
        {
            timer += Time.deltaTime;
            // After 4 s the tween is reversed, and Close is invoked by name one second later, so
            // the slide-out can play before the window closes.
            if (!isClick && timer >= 4f)
            {
                isClick = true;
                t.PlayReverse();
                Invoke("Close",1f);
            }
        }
        private void ShowMessage()
        {
            if (data != null)
            {
                m_Label_Task.text = data.ConfigData.f_TaskName;
                m_Sprite_Task.spriteName = data.ConfigData.f_TaskIcon.ToString();
            }
        }

        private void OnClickSure(GameObject go)
        {
            isClick = true;
            t.PlayReverse();
            Invoke("Close", 1f);
            //去商城
            if (data != null)
            {
                TaskExtendData ex = new TaskExtendData();

                UIFlag uif = UIFlag.none;
                // Mall shopping, get-item and get-equip quests open the mall inside the task
                // window. Sprite-wish quests open the wishing well. Other events leave uif as
                // none.
                switch ((EQuest_Complete_Type)data.ConfigData.f_Event)
                {
                    case EQuest_Complete_Type.EQuest_Complete_MallShoping:
                    case EQuest_Complete_Type.EQuest_Complete_GetItemType:
                    case EQuest_Complete_Type.EQuest_Complete_GetEquipType:
                        uif = UIFlag.ui_mall;
                        break;
                    case EQuest_Complete_Type.EQuest_Complete_SpriteWish:
                        uif = UIFlag.ui_wishingwell;
                        break;
                }
                // Quest type picks the task window's tab: daily 1, active 2, random 3, family 5.
                // Other types keep whatever TaskExtendData sets.
                if (data.EQuestType == ClientData.eQuestType.DailyTask)
                {
                    ex.tagIndex = 1;
                }
                else if (data.EQuestType == ClientData.eQuestType.ActiveQuest)
                {
                    ex.tagIndex = 2;
                }
                else if (data.EQuestType == ClientData.eQuestType.RandQuest)
                {
                    ex.tagIndex = 3;
                }
                else if(data.EQuestType  ==ClientData.eQuestType.FamilyQuest)
                {
                    ex.tagIndex = 5;
                }
                // The task window is opened with ex as its data and uif as the extra argument.
                UIManager.ShowUISync(UIFlag.ui_task, UIFlag.ui_task, UIFlag.none, false, ex, uif);
            }
        }
        private void OnClickClose(GameObject go)
        {
            isClick = true;
            t.PlayReverse();
            Invoke("Close",1f);

        }
      
        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_tasktipwnd;
        }

    }
}
