using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The dance groups a player without one may join, opened from the personal info's crew page
    /// and the map's dance group building: a row a group (its name, leader and member count; a
    /// click on the name shows the group's info, the apply button applies to it), and the button
    /// that opens the window where a group is made.
    /// </summary>
    public class UI_DanceRegimentListWnd : UIWndBase
    {
        private const byte PageSize = 20;

        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnCreate;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UIGrid grid;

        private readonly List<GameObject> cells = new List<GameObject>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_regiment_list;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = go => Close();
            UIEventListener.Get(btnCreate).onClick = go => UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_create_dance_regiment, UIID);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<GameMsg_S2C_DanceGroup_GetListRes>.AddListener("DanceGroupGetListRes", ShowList);
            CSingleton<ClientDanceRegiment>.Singleton.GetDanceGroupList(0, PageSize);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<GameMsg_S2C_DanceGroup_GetListRes>.RemoveListener("DanceGroupGetListRes", ShowList);
        }

        private void ShowList(GameMsg_S2C_DanceGroup_GetListRes res)
        {
            for (int i = 0; i < res.m_listInfo.Count; i++)
            {
                DanceGroupListInfo info = res.m_listInfo[i];
                if (i == cells.Count)
                    cells.Add(NGUITools.AddChild(grid.gameObject, cellPrefab));
                GameObject cell = cells[i];
                cell.SetActive(true);
                cell.transform.Find("lblName").GetComponent<UILabel>().text = info.m_strName;
                cell.transform.Find("lblLeader").GetComponent<UILabel>().text = info.m_strLeaderName;
                cell.transform.Find("lblMember").GetComponent<UILabel>().text = info.m_nMemberCount.ToString();
                UIEventListener.Get(cell.transform.Find("lblName").gameObject).onClick = go => UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_dg_info, UIID, false, info);
                GameObject apply = cell.transform.Find("btnApply").gameObject;
                UIEventListener.Get(apply).onClick = go => Apply(info.m_nDanceGroupID, apply);
            }
            for (int i = res.m_listInfo.Count; i < cells.Count; i++)
                cells[i].SetActive(false);
            grid.Reposition();
        }

        /// <summary>Applies to the group; once the application is taken its button goes.</summary>
        private void Apply(uint groupID, GameObject button)
        {
            GameMsg_C2S_DanceGroup_Apply msg = new GameMsg_C2S_DanceGroup_Apply();
            msg.m_nDanceGroupID = groupID;
            UIMessageMgr.ShowMsgWait(true);
            Common.AppInterface.ClientHandle.SendMsgDanceGroupApply(msg, res =>
            {
                UIMessageMgr.ShowMsgWait(false);
                if (res.m_nMsgCode != 0)
                    UIMessageMgr.ShowMessageTipsById(res.m_nMsgCode.ToString());
                else
                    button.SetActive(false);
            });
        }
    }
}
