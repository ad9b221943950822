using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The dance ball's gifts (t_ball_gift, those of the day): the role's ball points, and each
    /// gift with the points it takes, which the role claims once a group.
    /// </summary>
    public class UI_DanceBall_GiftWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] GameObject btnClose;
        [SerializeField] UILabel lblPoint;
        [SerializeField] UIGrid gridGift;
        [SerializeField] GameObject cellGift;

        List<UI_Cell_DanceBall_Gift> listCellGift = new List<UI_Cell_DanceBall_Gift>();

        public static void CreateWnd()
        {
            UIManager.ShowUISync(UIFlag.ui_dance_ball, UIFlag.ui_dance_ball_gift);
        }

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_dance_ball_gift;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public override void RegisterMessage()
        {
            Messenger<GameMsg_S2C_DanceParty_InfoRes>.AddListener("str_CallDancePartyInfoRes", OnDancePartyInfoRes);
        }

        public override void RemoveMessage()
        {
            Messenger<GameMsg_S2C_DanceParty_InfoRes>.RemoveListener("str_CallDancePartyInfoRes", OnDancePartyInfoRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            RefreshGifts();
            // The points and the gifts claimed come with the ball's state.
            CSingleton<ClientDanceBall>.Singleton.SendMsgInfo();
        }

        private void OnDancePartyInfoRes(GameMsg_S2C_DanceParty_InfoRes msg)
        {
            RefreshGifts();
        }

        private void RefreshGifts()
        {
            DancePartyInfo party = CSingleton<ClientDanceBall>.Singleton.m_party;
            lblPoint.text = party == null ? "0" : party.m_nPoint.ToString();
            List<Item_t_ball_gift> gifts = Config_t_ball_gift.Singleton.GetCurGifts();
            while (listCellGift.Count < gifts.Count)
            {
                GameObject go = NGUITools.AddChild(gridGift.gameObject, cellGift);
                listCellGift.Add(go.GetComponent<UI_Cell_DanceBall_Gift>());
            }
            for (int i = 0; i < listCellGift.Count; i++)
            {
                if (i < gifts.Count)
                {
                    listCellGift[i].InitInfo(gifts[i], party, this);
                }
                else
                {
                    listCellGift[i].gameObject.SetActive(false);
                }
            }
            gridGift.Reposition();
        }

        public void GetGift(uint rewardID)
        {
            CSingleton<ClientDanceBall>.Singleton.SendMsgGetGift(rewardID);
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
