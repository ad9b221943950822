/*
 * Shows a dialog for a world-tour NPC, with its name, line, portrait and one button for each
 * function listed in its configuration. OnShowWnd stores the NPC config that Create passes as
 * window data, then Reset fills the labels, rebuilds the buttons and finds the live NPC for its
 * portrait. A button click maps the button's name back to a function row, and OpenNPCFunction
 * either opens another window directly or sends a request first. For the exchange and parachuting
 * functions, the matching message handler finishes the action when the reply arrives.
 * m_CurrExchangeType, lblCount and objCount carry state from the click or button setup through to
 * those handlers.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Cross;
using Modules.UI;
using Net_GlobalData;
using PureMVC.Patterns;
using QT;
using Room;
using Unity_Sociality.Chat_domain.Model.Service;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_NPCDialogWnd : UI_AutoSortDepthWnd, ILittleRedPointable
    {
        [SerializeField]private GameObject m_btnFullscreen;
        [SerializeField]private BackAndForthWindow m_animDialog;
        [SerializeField]private UILabel m_labelNPCName;
        [SerializeField]private UILabel m_labelContent;
        [SerializeField]private GameObject m_objFunction;
        [SerializeField]private UIGrid m_grid;
        [SerializeField]private UITexture m_texture;
        [SerializeField]private UITextureEx labelBg;
        
        private Item_t_world_npc m_config;
        private JapanNPC m_npc;
        private UnityGMClient.EWorldTourExchangeType m_CurrExchangeType;
        /// <summary>
        /// Function index of the puzzle button; it matches case 3 in OpenNPCFunction, and the
        /// red-point lookup finds that button by this name.
        /// </summary>
        public static uint PuzzleType = 3;
        /// <summary>
        /// The NPC row travels as the window's extra data, and OnShowWnd casts it back to
        /// Item_t_world_npc.
        /// </summary>
        public static void Create(Item_t_world_npc npc)
        {
            UIManager.ShowUISync(Modules.UI.UIFlag.ui_travel_world,Modules.UI.UIFlag.ui_npc_dialog,Modules.UI.UIFlag.none, false, npc);
        }

        /// <summary>
        /// Scans the whole function table in order and returns the first row whose index equals id,
        /// or null if none matches.
        /// </summary>
        private static Item_t_world_npc_function GetFuncConfig(int id)
        {
            var functions = Config_t_world_npc_function.Singleton.Array;
            foreach (var func in functions)
            {
                if (func.f_Index == id)
                    return func;
            }
            return null;
        }
        /// <summary>
        /// Set only when the parachuting button (index 6) is built, so both stay null for NPCs
        /// without it; OnGetParachutingCountRes checks for that.
        /// </summary>
        UILabel lblCount = null;
        GameObject objCount = null;
        #region NGUI

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_npc_dialog; }
        }

        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(m_btnFullscreen).onClick = OnClickFullscreen;
        }

        /// <summary>
        /// Also reached from OnCloseNpcDialog with a null argument, which is ignored. The window is
        /// not closed at once; Close is hooked to the dialog animation's hide callback.
        /// </summary>
        private void OnClickFullscreen(GameObject go)
        {
            m_animDialog.Hide();
            m_animDialog.OnHide = Close;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            labelBg.SetMainTexture("SpiritImage", "dialog_back");
            // OnShowWnd expects ExData to be an Item_t_world_npc, as Create supplies; any other
            // object makes this cast throw.
            m_config = (Item_t_world_npc) wndData.ExData;
            m_animDialog.Show();
            Reset();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The exchange window subscribes to this same reply; here it only opens that window
            // with the type stored at click time.
            Common.Messenger.Messenger<uint>.AddListener("WorldTourGetExchangeListRes", OnGetExchangeListRes);
            Common.Messenger.Messenger.AddListener("Str_GetParachutingCountRes", OnGetParachutingCountRes);
            Common.Messenger.Messenger.AddListener("Str_BeginParachutingRes", OnBeginParachutingRes);

            // Lets other code close the dialog through the same animated path as tapping the
            // fullscreen button.
            Common.Messenger.Messenger.AddListener("Str_OnCloseNpcDialog", OnCloseNpcDialog);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<uint>.RemoveListener("WorldTourGetExchangeListRes", OnGetExchangeListRes);
            Common.Messenger.Messenger.RemoveListener("Str_GetParachutingCountRes", OnGetParachutingCountRes);
            Common.Messenger.Messenger.RemoveListener("Str_BeginParachutingRes", OnBeginParachutingRes);

            Common.Messenger.Messenger.RemoveListener("Str_OnCloseNpcDialog", OnCloseNpcDialog);
        }

        /// <summary>
        /// Labels come straight from the config, so m_config must be set first, as OnShowWnd does.
        /// </summary>
        private void Reset()
        {
            m_labelNPCName.text = m_config.f_NpcName;
            m_labelContent.text = m_config.f_NpcDialogue;
            ResetFunctions();
            ResetNPCPhoto();
        }

        private void ResetNPCPhoto()
        {
            // Portraits exist only in world-wide rooms; in any other room the portrait is left
            // untouched and only an error is logged.
            var room = AppInterface.RoomModule.GetRoom() as IWorldWideRoom;
            if (room == null)
            {
                Debug.LogError("This is not a worldwide room");
                return;
            }

            var npc = room.FindNPC(m_config);
            if (npc)
            {
                // Kept so OnDestroy can tell this NPC that its speech is over.
                m_npc = npc;
                m_texture.mainTexture = npc.Texture;
            }
            else
                Debug.LogError("Cann't find worldwide npc...");
        }

        private void OnDestroy()
        {
            if (m_npc != null)
            {
                m_npc.OnSpeakFinished();
            }
        }

        /// <summary>
        /// f_NpcFunction is a '|'-separated list of function indices, so "1|2|6" gives three
        /// buttons. Empty parts are dropped, and entries that are not integers or not in the
        /// function table are logged and skipped.
        /// </summary>
        private void ResetFunctions()
        {
            var funcs = m_config.f_NpcFunction.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Every existing button is hidden first, so buttons left from a previous NPC stay
            // hidden unless this NPC lists them again.
            foreach (Transform child in m_grid.transform)
            {
                child.gameObject.SetActive(false);
            }
            foreach (var func in funcs)
            {
                int id;
                if (int.TryParse(func, out id))
                {
                    var funcConfig = GetFuncConfig(id);
                    if (funcConfig != null)
                    {
                        ResetFuncButton(funcConfig);
                    }
                    else
                    {
                        Debug.Log("npc function index is not found in [t_world_npc_function], index: " + func);
                    }
                }
                else
                {
                    Debug.Log("npc function index is not a int, index: " + func);
                }
            }
            // Runs after all wanted buttons are active, so the grid lays out only the visible
            // ones.
            m_grid.Reposition();
        }

        private void ResetFuncButton(Item_t_world_npc_function funcConfig)
        {
            // Each button is named after its function index. That name lets it be reused on the
            // next Reset, parsed back in OnClickFuncButton and found by the red-point lookup.
            var indexStr = funcConfig.f_Index.ToString();
            var tf = m_grid.transform.Find(indexStr);
            if (tf == null)
            {
                tf = NGUITools.AddChild(m_grid.gameObject, m_objFunction).transform;
                tf.name = indexStr;
            }
            var icon = tf.GetComponent<UISprite>();
            // The function prefab must have a child named "_@Label" with a UILabel; without it,
            // this line throws.
            var label = tf.Find("_@Label").GetComponent<UILabel>();
            icon.spriteName = funcConfig.f_Icon;
            label.text = funcConfig.f_Name;
            UIEventListener.Get(tf.gameObject).onClick = OnClickFuncButton;
            tf.gameObject.SetActive(true);

            //跳伞
            if (funcConfig.f_Index == 6)
            {
                // The count badge stays hidden until the server answers the count request below;
                // OnGetParachutingCountRes then fills and shows it.
                objCount = tf.Find("Tips").gameObject;
                objCount.SetActive(false);
                lblCount = tf.Find("Tips/_@Count").GetComponent<UILabel>();
                CSingleton<ClientWorld>.Singleton.SendMsgGetParachutingCount();
            }
        }

        private void OnClickFuncButton(GameObject go)
        {
            int func;
            // Button names are the function indices set in ResetFuncButton, so parsing recovers
            // the index; a name that does not parse does nothing.
            if (int.TryParse(go.name, out func))
            {
                var funcConfig = GetFuncConfig(func);
                if (funcConfig != null)
                {
                    OpenNPCFunction(funcConfig);
                }
                else
                {
                    Debug.Log("npc function index is not found in [t_world_npc_function], index: " + func);
                }
            }
        }

        /// <summary>
        /// Each case handles one function index. Indices 2 and 7 store the exchange type and wait
        /// for OnGetExchangeListRes, 6 waits for OnBeginParachutingRes, and the others act at once.
        /// An index that is in the table but has no case throws.
        /// </summary>
        public void OpenNPCFunction(Item_t_world_npc_function funcConfig)
        {
            switch (funcConfig.f_Index)
            {
                case 1:
                    UI_MallWnd.Create(UIFlag.none, UIFlag.ui_npc_dialog);
                    break;
                case 2:
                    m_CurrExchangeType = UnityGMClient.EWorldTourExchangeType.EWorldTourExchangeType_Sakura;
                    CSingleton<ClientWorld>.Singleton.Send_WorldTour_GetExchangeList((byte)m_CurrExchangeType);
                    break;
                case 3:       
                    UI_FashionPuzzleWnd.Create();
                    break;
                case 4:
                    UI_FragmentExchangeWnd.Create();
                    break;
                case 5:
                    UI_FragmentPresentWnd.Create();
                    break;
                case 6:
                    // Uses the count cached from the last count reply; with zero left, only a tip
                    // is shown and no request is sent.
                    if (CSingleton<ClientWorld>.Singleton.LeftParachutingCount > 0)
                    {
                        CSingleton<ClientWorld>.Singleton.SendMsgBeginParachuting();
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("您没有跳伞次数了！"));
                    }
                    break;
                case 7:
                    //Rainbow
                    m_CurrExchangeType = UnityGMClient.EWorldTourExchangeType.EWorldTourExchangeType_Rainbow;
                    CSingleton<ClientWorld>.Singleton.Send_WorldTour_GetExchangeList((byte)m_CurrExchangeType);
                    break;
                case 8:
                    //坐摩天轮
                    if (CSingleton<ClientPlayer>.Singleton.SavedServerTime -
                        CSingleton<ClientParty>.Singleton.LastSkyWheelTime < 60)
                    {
                        break;
                    }
                    Common.Messenger.Messenger.Broadcast(Room.PartyRoom.PartyRoomSitDownSkyWheel);
                    UIManager.HideUIWnd(this.UIID);
                    break;
                case 9:
                    //坐直升机
                    Common.Messenger.Messenger.Broadcast(Room.PartyRoom.PartyRoomSitDownCopter);
                    UIManager.HideUIWnd(this.UIID);
                    break;
                case 10:
                    UIManager.ShowUISync(Modules.UI.UIFlag.ui_help, Modules.UI.UIFlag.ui_help, Modules.UI.UIFlag.none, false, HelpType.Fishing);
                    UIManager.HideUIWnd(UIID);
                    break;
                case 11:
                    UI_FishingCatchWnd.Create();
                    break;
                case 12:
                    UI_FishingHandbookWnd.Create();
                    break;
                case 13:
                    UIManager.ShowUISync(Modules.UI.UIFlag.ui_aquarium, Modules.UI.UIFlag.ui_aquarium);
                    UIManager.HideUIWnd(UIID);
                    break;
                case 14:
                    UI_FishingQuestWnd.Create();
                    break;
                case 15:
                    //汤姆猫送礼
                    UI_DanceBall_GiftWnd.CreateWnd();
                    break;
                case 16:
                    //恋爱舞台排行榜
                    UI_DanceBall_RankWnd.Create();
                    break;
                case 17:
                    //汤姆猫拉我参加恋爱舞台
                    CSingleton<ClientDanceBall>.Singleton.SendMsgDanceInvite(m_config.f_NpcID);
                    break;
                default:
                    throw new InvalidOperationException("Unknown index: " + funcConfig.f_Index);
            }
        }
        #endregion

        #region 逻辑

        /// <summary>
        /// A code of 0 means success; any other code is used as a localization key for the error
        /// tip.
        /// </summary>
        public void OnGetExchangeListRes(uint code)
        {
            if (code == 0)
            {
                UI_SakuraExchangeWnd.Create(m_CurrExchangeType,UIFlag.none);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(code.ToString()));
            }
        }

        private void OnGetParachutingCountRes()
        {
            if (lblCount != null)
                lblCount.text = CSingleton<ClientWorld>.Singleton.LeftParachutingCount.ToString();
            if (objCount != null)
                objCount.SetActive(true);
        }

        private void OnBeginParachutingRes()
        {
            // Reached only after a begin request, so the parachuting window opens and this dialog
            // hides.
            UI_HawaiiParachutingWnd.CreateUI();
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// Yields one red point on the puzzle button when the grid has it, and none otherwise. The
        /// point's state comes from UI_FashionPuzzleWnd.CanLightSomeCell.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            var tf = m_grid.transform.Find(PuzzleType.ToString());
            if (tf)
            {
                yield return new LittleRedPoint(eFuncOpenKey.None, tf, 100, new Vector3(25, 25),
                    UI_FashionPuzzleWnd.CanLightSomeCell);
            }
        }

        private void OnCloseNpcDialog()
        {
            OnClickFullscreen(null);
        }

        #endregion
    }
}
