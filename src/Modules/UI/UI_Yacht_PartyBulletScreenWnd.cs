/*
 * Shows party bullet-screen messages as cells that scroll right to left across the window. Each
 * server notify becomes a BulletScreenData, which gets a cell style from the message's currency
 * type and cost. The window takes a pooled cell of that style, starts it at a random begin point
 * and adds it to the moving list. Update moves each active cell left every frame and returns cells
 * past the end marker to their style's pool. Pools are keyed by prefab index and filled in
 * OnShowWnd, which also sets the gift tiers and owner info that notifies read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;
using Modules.UI;

namespace Modules.UI
{
    public class UI_Yacht_PartyBulletScreenWnd : UIWndBase
    {
        /// <summary>
        /// Passed in as the window's extra data; it supplies the owner names shown in every
        /// message.
        /// </summary>
        public class BulletScreenExtend
        {
            public OtherPlayerInfo player1;
            public OtherPlayerInfo player2;
        }
        public class BulletScreenData
        {
            public uint senderID;
            public string senderName;
            public Sex_Type senderSex;
            public string ownerName1;
            public string ownerName2;
            public string content;
            public int costType;
            public uint cost;
            public bool isBirthday;
            /// <summary>
            /// Set from a random child of beginPosRoot for each message.
            /// </summary>
            public Vector3 beginPos;
        }
        [SerializeField] UI_Cell_BulletScreen[] bsPrefabs;
        [SerializeField] GameObject prefabRoot;
        [SerializeField] Transform beginPosRoot;
        [SerializeField] Transform endPos;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_yacht_partybuttlescreen;
        }

        BulletScreenExtend extend;
        /// <summary>
        /// Maps an index into bsPrefabs to a queue of idle cells made from that prefab.
        /// </summary>
        Dictionary<int, Queue<UI_Cell_BulletScreen>> dicPools = new Dictionary<int, Queue<UI_Cell_BulletScreen>>();
        List<UI_Cell_BulletScreen> listButtle = new List<UI_Cell_BulletScreen>();
        /// <summary>
        /// Scratch list reused each frame, so cells are removed from listButtle after the scan
        /// rather than during it.
        /// </summary>
        List<UI_Cell_BulletScreen> recycleList = new List<UI_Cell_BulletScreen>();

        private List<CurrencyItem> currencylist;

        private bool isBirthday;
        public override void RegisterMessage()
        {
            Messenger<GameMsg_S2C_NotifyPartyBulletScreen>.AddListener(ClientParty.str_NotifyPartyBulletSceen, OnNotifyBulletScreen);
        }
        public override void RemoveMessage()
        {
            Messenger<GameMsg_S2C_NotifyPartyBulletScreen>.RemoveListener(ClientParty.str_NotifyPartyBulletSceen, OnNotifyBulletScreen);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if(wndData!=null)
            {
                // When wndData is null, extend keeps whatever value it had before.
                extend = (BulletScreenExtend)wndData.ExData;
            }
            // Birthday rooms use only player1's name as owner; other rooms use both.
            isBirthday = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType == CreateRoomType.Birthday;
            for (int i = 0; i < bsPrefabs.Length; i++)
            { 
                // Five cells per prefab are created up front; GetCell makes more on demand when a
                // pool runs dry.
                for (int j = 0; j < 5; j++)
                {
                    GameObject go = NGUITools.AddChild(prefabRoot, bsPrefabs[i].cachedGameObject);
                    RecycleCell(i, go.GetComponent<UI_Cell_BulletScreen>());
                }
            }
            // The cash-gift entries of the first party-room config row become the tiers that
            // GetCostType matches against.
            currencylist = GameHelper.ParseCurrencyItem(Config_t_partyroom.Singleton.Array[0].f_CashGift);
        }
        /// <summary>
        /// The cell is hidden before it is queued, so a pooled cell stays invisible until OnShow is
        /// called on it.
        /// </summary>
        void RecycleCell(int type, UI_Cell_BulletScreen cell)
        {
            if(!dicPools.ContainsKey(type))
            {
                dicPools[type] = new Queue<UI_Cell_BulletScreen>();
            }
            cell.Hide();
            dicPools[type].Enqueue(cell);
        }
        /// <summary>
        /// Reuses an idle cell when there is one, otherwise builds a new one from the same prefab;
        /// returns null for a type that has no pool.
        /// </summary>
        UI_Cell_BulletScreen GetCell(int type)
        {
            if (dicPools.ContainsKey(type))
            {
                if(dicPools[type].Count>0)
                {
                    return dicPools[type].Dequeue();
                }
                else
                {
                    return NGUITools.AddChild(prefabRoot, bsPrefabs[type].cachedGameObject).GetComponent<UI_Cell_BulletScreen>();
                }
            }
            return null;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        private void Update()
        {
            for (int i = 0; i < listButtle.Count; i++)
            {
                // A cell is retired once its EndPos has moved left of the end marker's x.
                if (listButtle[i].EndPos.x < endPos.position.x)
                {
                    recycleList.Add(listButtle[i]);
                }
            }
            if (recycleList.Count > 0)
            {
                for (int i = 0; i < recycleList.Count; i++)
                {
                    listButtle.Remove(recycleList[i]);
                    RecycleCell((int)recycleList[i].bsType, recycleList[i]);
                }
                recycleList.Clear();
            }
            for (int i = 0; i < listButtle.Count; i++)
            {
                // Movement is scaled by frame time and each cell's own Speed, so it does not
                // depend on frame rate; Space.Self moves the cell along its own left axis.
                listButtle[i].cachedTransform.Translate(Vector3.left * Time.deltaTime * listButtle[i].Speed,Space.Self);
            }
        }

        Vector3 GetBeginPosition()
        {
            int index = UnityEngine.Random.Range(0, beginPosRoot.childCount);
            return beginPosRoot.GetChild(index).position;
        }

        void OnNotifyBulletScreen(GameMsg_S2C_NotifyPartyBulletScreen msg)
        {
            // The tier picks both the prefab and the pool for this message.
            int type = GetCostType((MallCurrencyType)msg.m_nType, msg.m_nCost);
            BulletScreenData data = new BulletScreenData();
            data.senderID = msg.m_nSenderID;
            data.senderName = msg.m_strSenderName;
            data.senderSex = (Sex_Type)msg.m_nSex;
            data.isBirthday = isBirthday;
            data.ownerName1 = extend.player1.Name;
            if (!isBirthday)
            {
                // Left unset for birthday rooms, where extend.player2 is never read.
                data.ownerName2 = extend.player2.Name;
            }
            data.content = msg.m_strContent;
            data.costType = msg.m_nType;
            data.cost = msg.m_nCost;
            data.beginPos = GetBeginPosition();
            var cell = GetCell(type);
            cell.OnShow(data);
            listButtle.Add(cell);
        }

        /// <summary>
        /// Returns 0 for a free message or a cost that matches no tier, otherwise the 1-based tier
        /// index. Type and count must both match. Example: with tiers [(type A, 100), (type B,
        /// 10)], type B at cost 10 returns 2 and type A at cost 50 returns 0.
        /// </summary>
        int GetCostType(MallCurrencyType type, uint cost)
        {
            if (cost == 0)
            {
                return 0;
            }
            for (int i = 0; i < currencylist.Count; i++)
            {
                if (cost == currencylist[i].count && type == currencylist[i].currencyType)
                {
                    return i + 1;
                }
            }
            return 0;
        }
    }
}
