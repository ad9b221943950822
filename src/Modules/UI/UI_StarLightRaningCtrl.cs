/*
 * Drives the ranking tab of the starlight window. Show writes the player's own rank into a label,
 * resets the activity page to 0 and starts ResetPanel. ResetPanel builds the recycled rank cells
 * once through UIWrapContentHelper and sizes the list to the window's NowDataCount.
 * OnInitializeItem binds each recycled cell to a row of RankItemDataList. ShowCharacterImage swaps
 * the 3D model shown beside the list: Hide tears down the old UIPlayer and ShowSingleModel loads
 * the new one, both keeping m_wnd.CurrShowRoleId up to date.
 */
using System.Collections;
using System.Collections.Generic;
using static Common.AppInterface;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Common.ResourceManagement;
using NewPlayer;
using UnityEngine.Rendering;

namespace Modules.UI
{
    public class UI_StarLightRaningCtrl : MonoBehaviour
    {
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtr;
        [SerializeField] private UILabel m_LabelMyRank;
        [SerializeField] private UIWrapContentHelper contentHelper;
        [SerializeField] private GameObject itemPrefab;
        [SerializeField] private UI_StarLightWnd m_wnd;
        private Sex_Type m_SelectedSex;
        private List<UI_CellRankItem> rankItemList = new List<UI_CellRankItem>();
        private UIPlayer mSelfCharacter;


        public void Awake()
        {
            contentHelper.onInitItem = OnInitializeItem;
        }

        /// <summary>
        /// wrapIndex picks the recycled cell and minIndex is used as the data row. Rows at or past
        /// NowDataCount hide the cell instead of binding it.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (m_wnd.NowDataCount > minIndex)
            {
                rankItemList[wrapIndex].gameObject.SetActive(true);
                rankItemList[wrapIndex].InitInfo(m_wnd.RankItemDataList[minIndex]);
            }
            else
            {
                rankItemList[wrapIndex].gameObject.SetActive(false);
            }
        }

        public void Show()
        {
            // A MyRank of 0 means unranked and selects the second text; the NGUI colour tag wraps
            // only the rank part.
            bool ranked = CSingleton<ClientActivity>.Singleton.MyRank != 0;
            string rankedText = string.Format("{0}[0EFFBEFF]{1}{2}[-]", Localization.Get("我的排名:"), "NO.", CSingleton<ClientActivity>.Singleton.MyRank);
            string unrankedText = string.Format("{0}[0EFFBEFF]{1}[-]", Localization.Get("我的排名:"), Localization.Get("未上榜"));
            m_LabelMyRank.text = ranked ? rankedText : unrankedText;
            CSingleton<ClientActivity>.Singleton.CurrPage = 0;
            m_wnd.CurrShowRoleId = CSingleton<ClientActivity>.Singleton.GetFirstRoleID();
            UICoroutine.uiCoroutine.StartCoroutine(ResetPanel(true));
        }

        /// <summary>
        /// The cells are created only the first time, while WasInitPrefab is false. The method
        /// waits one frame before setting the scroll bar, item range and positions. A true argument
        /// resets both the panel and the child positions; false resets only the children. The wait
        /// message is shown for the whole call.
        /// </summary>
        public IEnumerator ResetPanel(bool isResetPanel)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            if (!contentHelper.WasInitPrefab)
            {
                List<GameObject> gameObjects = contentHelper.PrepareCell(itemPrefab);
                for (int i = 0, count = gameObjects.Count; i < count; i++)
                {
                    UI_CellRankItem item = gameObjects[i].GetComponent<UI_CellRankItem>();
                    rankItemList.Add(item);
                }

            }
            yield return null;
            contentHelper.SetScrollBarValue(0f);
            contentHelper.SetItemRange(m_wnd.NowDataCount);
            if (isResetPanel)
            {
                contentHelper.ResetPanelAndClildPos();
            }
            else
            {
                contentHelper.ResetChildPositions();
            }
            UIMessageMgr.ShowMsgWait(false, "");
        }

        public void ShowCharacterImage(OtherPlayerInfo info)
        {
            // The old model is torn down first. Hide clears CurrShowRoleId, so the cells refresh
            // while it is 0, and then it is set to the new role.
            Hide();
            if (info != null)
            {
                for (int i = 0, count = rankItemList.Count; i < count; i++)
                {
                    if (rankItemList[i] != null)
                    {
                        rankItemList[i].RefreshState();
                    }
                }
                m_wnd.CurrShowRoleId = info.RoleID;
                UICoroutine.uiCoroutine.StartCoroutine(ShowSingleModel(info));
            }
        }

        IEnumerator ShowSingleModel(OtherPlayerInfo data)
        {
            if (data != null)
            {
                bool isLoad = false;
                List<ClientItemData> equip = new List<ClientItemData>();
                equip.Clear();
                equip = data.Equip;
                // The load finishes in a callback. isLoad is polled once per frame, so the
                // coroutine ends one frame after the model arrives. The callback scales the
                // model's parent to 0.9, attaches a role camera and sets CurrShowRoleId again.
                GUIModule.ShowUIPlayer(data.ModelID, equip, (result) =>
                {

                    isLoad = true;
                    mSelfCharacter = result;
                    result.model.transform.parent.localScale = Vector3.one * 0.9f;
                    mSelfCharacter.CreateRoleCamera();
                    m_CharacterCtr.TargetPlayer = mSelfCharacter;
                    m_wnd.CurrShowRoleId = data.RoleID;
                }, null, true, true, true);
                while (!isLoad)
                {
                    yield return null;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Detaches the model from the texture control before destroying it, its camera and its
        /// registry entry by number. Setting the field to null makes a second call skip this
        /// teardown, but it still clears CurrShowRoleId.
        /// </summary>
        public void Hide()
        {
            m_CharacterCtr.TargetPlayer = null;
            if (mSelfCharacter != null)
            {
                mSelfCharacter.Destroy();
                mSelfCharacter.DestroyRoleCamera();
                GUIModule.PlayerManager.DestroyUICharacter(mSelfCharacter.number);
                mSelfCharacter = null;
            }
            m_wnd.CurrShowRoleId = 0;
        }
    }
}
