/*
 * A waiting-room scene that hides two entrance objects once its stage has loaded, takes its player
 * list from the shared client room, and opens its UI panels one after another in a coroutine
 * before marking UI loading complete. The file also holds a furniture line item, which parses a
 * configured price string into a currency type and a unit price and scales that price by an
 * adjustable count. The remaining classes are plain data holders for objects to destroy and for
 * room preview layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;
using Cinemachine;
using Modules;
using Common;
using Common.Utility;
using Common.Messenger;
using Common.EventSys;
using UnityEngine.AI;
using Modules.UI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Room
{
    #region CourtyardWaitRoom
    /// <summary>
    /// 聚仙居等待房间场景
    /// </summary>
    public class CourtyardWaitRoom : CourtyardInternalRoom
    {
        protected override void LoadStage()
        {
            base.LoadStage();
        }

        protected override void LoadStageCompleteEx()
        {
            //hide some door
            Transform door = StageObject.transform.Find("rukoujiantou_001");
            Transform door2 = StageObject.transform.Find("255");
            // Both objects are looked up under the loaded stage object, so this can only run once
            // loading has completed.
            door.gameObject.SetActive(false);
            door2.gameObject.SetActive(false);
        }

        protected override void LoadCharacter()
        {
            BaseLoadCharacter();
        }

        protected override List<RoomPlayerData> GetAllRoomPlayers()
        {
            // The player list is read from the current room info on the shared ClientRoom
            // singleton, not from state kept by this scene.
            return CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
        }

        protected override void RemotePlayerMove(uint roleId, Vector3 pos)
        {
            // Movement and player entry are both handed to the base class's _Old variants.
            RemotePlayerMove_Old(roleId, pos);
        }
        protected override void OnEnterPlayer(RoomPlayerData playerInfo)
        {
            OnEnterPlayer_Old(playerInfo);
        }

        protected override void LoadUI()
        {
            // The coroutine runs on the GameDefine.Mono host, so LoadUI returns before any panel
            // is shown; IsLoadUIComplete marks the real end.
            GameDefine.Mono.StartCoroutine(LoadWaitRoomUI());
        }

        private IEnumerator LoadWaitRoomUI()
        {
            UI_CourtyardInternalMainWnd.Payload _pay = new UI_CourtyardInternalMainWnd.Payload();
            _pay.HideUi = true;
            IEnumerator itor = UIManager.ShowUIAsync(UIFlag.ui_joy_stick);
            // Each ShowUIAsync enumerator is stepped by hand, yielding one frame per step, so the
            // panels open strictly in order: joystick, room common, wait room, then world with
            // chat bubble.
            while (itor.MoveNext())
            { yield return null; }

            itor = UIManager.ShowUIAsync(UIFlag.ui_room_common);
            while (itor.MoveNext())
            { yield return null; }

            itor = UIManager.ShowUIAsync(UIFlag.ui_waite_room);
            while (itor.MoveNext())
            { yield return null; }

            //显示世界系统
            {
                itor = UIManager.ShowUIAsync(UIFlag.ui_world,UIFlag.ui_chat_bubble);
                while (itor.MoveNext())
                { yield return null; }
            }
            // These broadcasts go out only after every panel has finished opening, and the
            // completion flag is set last of all.
            Messenger<bool>.Broadcast("SetRecordShowingUIState", true);
            Messenger<ushort, ushort>.Broadcast("OnRefreshLevel", CSingleton<ClientPlayer>.Singleton.OriginLevel, CSingleton<ClientPlayer>.Singleton.NowLevel);
            IsLoadUIComplete = true;
        }
    }

    #endregion

    #region FurnitureSuitItem

    public class FurnitureSuitItem
    {
        private Item_t_home_furniture furniture;

        private string furnitureName;
        public string FurnitureName
        {
            get { return furnitureName; }
        }

        private uint itemPrice;
        /// <summary>
        /// Price is the unit price times the count; for example, a unit price of 200 with a count
        /// of 3 gives 600.
        /// </summary>
        public uint Price { get { return itemPrice * itemCount; } }

        private string spriteIcon;
        public string SpriteIcon
        {
            get { return spriteIcon; }
        }

        private uint itemCount;
        public uint ItemCount
        {
            get { return itemCount; }
        }

        private string texIcon;
        public string TexIcon
        {
            get { return texIcon; }
        }
        private ushort costType;
        public ushort CostType
        {
            get { return costType; }
        }

        private bool selectItem=true;
        public bool SelectItem
        {
            get { return selectItem; }
        }

        public Item_t_home_furniture FurnitureItem { get { return furniture;} }

        public string TextureBg
        {
            get { return "bg_icon_pink"; }
        }
        public string TextureBgFolder
        {
            get { return "CommonTex/"; }
        }

        public void AddItemCount()
        {
            itemCount++;
        }

        public void ReduceItemCount()
        {
            itemCount--;
            // The count never drops below 1; decrementing from 1 gives 0, which is reset to 1.
            if (itemCount < 1) { itemCount = 1; }
        }

        public void RefreshSelectItem()
        {
            // Selection is a toggle that starts as true, so the first call deselects the item.
            selectItem = !selectItem;
        }


        public void Init(Item_t_home_furniture item)
        {
            furniture = item;
            Item_t_item config_item = Config_t_item.Singleton.GetConfig(furniture.f_ItemID);
            furnitureName = config_item.f_Name;
            // f_Price is read as "currencyType,amount"; for example, "2,150" gives costType 2 and
            // itemPrice 150. A malformed value makes Parse throw.
            string[] OneItemCost = furniture.f_Price.Split(',');
            costType = ushort.Parse(OneItemCost[0]);
            Item_t_item moneyType = Config_t_item.Singleton.GetConfig(costType);
            spriteIcon = CSingleton<ClientItem>.Singleton.GetItemIconName(moneyType);
            itemPrice = uint.Parse(OneItemCost[1]);
            // Init resets the count to 1, so an item that is initialised again starts from a
            // single unit.
            itemCount = 1;
            texIcon = config_item.f_IconName;
        }
    }
    #endregion


    /// <summary>
    /// A typed collection of FurnitureSuitItem with no members of its own.
    /// </summary>
    public class FurnitureSuitDataColl : DataCollectionL<FurnitureSuitItem>
    {
    }

    #region RoomPreviewController
    /// <summary>
    /// 摆设界面使用的信息结构体
    /// </summary>
    public class ShouldDestroyCopyInfo
    {
        public GameObject obj;
        public string keyValue;
    }
    public class RoomPreviewInfo
    {
        public GameObject centerObj;
        public GameObject[] wallObjs;
        public float distence;
        public Vector3 roomVector;
    }
    #endregion
}
