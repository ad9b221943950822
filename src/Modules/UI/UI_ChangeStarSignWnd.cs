/*
 * Lets the room choose its star sign boss. On show it refreshes the room labels, loads the
 * background, reads the room's boss id as the pending choice, creates one cell per star sign and
 * starts a coroutine that builds the boss preview model. ChangeBoss moves the pending choice only
 * to an open sign, refreshes every cell and rebuilds the model. OK sends the change only if it
 * differs from the room's boss, then closes. On hide the cells, model and background are
 * destroyed, so each show rebuilds them; room labels also refresh on "NotifyRoomNameAndPWd" while
 * the listener is registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;
using Common;
using NewPlayer;
using static Common.AppInterface;

namespace Modules.UI
{
    public class UI_ChangeStarSignWnd : UIWndBase
    {
        [SerializeField] UITexture txBG;
        [SerializeField] GameObject btnClose;
        [SerializeField] GameObject btnOK;
        [SerializeField] GameObject cellPrefab;
        [SerializeField] UIGrid cellGrid;
        [SerializeField] UILabel lblRoomNum;
        [SerializeField] UILabel lblRoomName;
        [SerializeField] UICharacterTextureCtrl textureCtrl;
        [SerializeField] UISprite spLock;
        [SerializeField] GameObject roomNameObj;

        List<UI_Cell_ChangeStarSignBoss> cellList = new List<UI_Cell_ChangeStarSignBoss>();

        ImageAssetItem bgAsset;
        /// <summary>
        /// Pending boss choice in this window; OnShowWnd replaces the starting value with the
        /// room's boss id.
        /// </summary>
        uint currBossID = 1;
        /// <summary>
        /// Current preview character; null when none exists, and destroyed before a new one is
        /// built or when the window hides.
        /// </summary>
        UIPlayer mOtherCharacter = null;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_change_star_sign_boss;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.btnClose).onClick = this.OnClickBtnClose;
            UIEventListener.Get(this.btnOK).onClick = this.OnClickBtnOK;
            UIEventListener.Get(this.roomNameObj).onClick = OnClickRoomNameBg;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger.AddListener("NotifyRoomNameAndPWd", this.SetRoomProperty);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("NotifyRoomNameAndPWd", this.SetRoomProperty);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            this.SetRoomProperty();
            bgAsset = new ImageAssetItem("UI_BG/", "BG_Lobby_Boss");
            bgAsset.Load(() =>
            {
                txBG.mainTexture = bgAsset.TexObject;
            });
            currBossID = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.bossId;
            var allList = CSingleton<ClientStarSign>.Singleton.ListAllSign;
            var parent = cellGrid.transform;
            for (int i = 0; i < allList.Count; i++)
            {
                // Local transforms are reset after parenting so each cell sits at the grid origin
                // until Reposition lays them out.
                var go = GameObject.Instantiate(cellPrefab);
                go.transform.parent = parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                var uiCell = go.GetComponent<UI_Cell_ChangeStarSignBoss>();
                uiCell.Show(allList[i], this);
                cellList.Add(uiCell);
            }
            cellGrid.Reposition();

            UICoroutine.uiCoroutine.StartCoroutine(ShowCurrentBossModel());
        }

        IEnumerator ShowCurrentBossModel()
        {
            // Any previous preview is destroyed, and one frame passes before the new one is built.
            if (null != mOtherCharacter)
            {
                GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                    mOtherCharacter = null;
                yield return null;
            }

            UIMessageMgr.ShowMsgWait(true);

            // The preview texture stays hidden until the new character is loaded and targeted.
            this.textureCtrl.gameObject.SetActive(false);

            // Boss模型
            var config = Config_t_star_sign_boss.Singleton.GetConfig(CSingleton<ClientStarSign>.Singleton.GetStarSignData(currBossID).Config.f_BossID);

            List<ClientItemData> list = new List<ClientItemData>();
            // The equipment list comes from the boss config: the M list for a boy role, otherwise
            // the F list. Each '|' separated part is parsed as an item id, so "101|102" gives two
            // items.
            string[] idArray = ((CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy) ? (config.f_BossEquipM) : (config.f_f_BossEquipF)).Split(new char[] { '|' });
            for (int i = 0, max = idArray.Length; i < max; i++)
            {
                list.Add(ClientItemData.CreateItem(uint.Parse(idArray[i])));
            }

            bool isLoad = false;
            // 显示玩家的UIPlayer
            GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, list,
                (result) =>
                {
                    isLoad = true;
                    mOtherCharacter = result;
                    mOtherCharacter.CreateRoleCamera();

                    textureCtrl.TargetPlayer = mOtherCharacter;
                });

            // The coroutine checks each frame until the load callback sets isLoad, then shows the
            // preview and hides the wait indicator.
            while (false == isLoad)
            {
                yield return null;
            }

            this.textureCtrl.gameObject.SetActive(true);
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// 隐藏UI对象
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Cells are destroyed, not just hidden, because OnShowWnd creates a fresh set each
            // time.
            for (int i = 0; i < cellList.Count; i++)
            {
                cellList[i].Hide();
                UnityEngine.GameObject.Destroy(cellList[i].gameObject);
            }
            cellList.Clear();

            if (null != mOtherCharacter)
            {
                GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                mOtherCharacter = null;
            }

            if (null != bgAsset)
            {
                txBG.mainTexture = null;
                bgAsset.Destroy();
                bgAsset = null;
            }
        }

        void SetRoomProperty()
        {
            // "D3" pads the room number to three digits, so 7 shows as "007".
            lblRoomNum.text = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomNum.ToString("D3");
            lblRoomName.text = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomName;

            var lockSpriteName = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomHasPwd ? "lock" : "unlock";
            spLock.spriteName = lockSpriteName;
        }

        private void OnClickRoomNameBg(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_waite_room, UIFlag.ui_set_roominfo);
        }

        /// <summary>
        /// Compares against the pending choice, not the boss saved in the room.
        /// </summary>
        public bool IsChooseBossID(uint id)
        {
            return currBossID == id;
        }

        public void ChangeBoss(uint id)
        {
            ClientStarSignData data = CSingleton<ClientStarSign>.Singleton.GetStarSignData(id);
            // Unknown or unopened signs and the already chosen id are ignored, so the model is
            // rebuilt only on a real change.
            if (data != null && data.IsOpen)
            {
                if (currBossID != id)
                {
                    currBossID = id;
                    for (int i = 0; i < cellList.Count; i++)
                    {
                        cellList[i].CheckChooseState();
                    }
                    UICoroutine.uiCoroutine.StartCoroutine(ShowCurrentBossModel());
                }
            }
        }

        void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        void OnClickBtnOK(GameObject go)
        {
            // The id is sent as a byte, and only when the choice differs from the room's current
            // boss; closing happens either way.
            if (currBossID != CSingleton<ClientRoom>.Singleton.CurrRoomInfo.bossId)
            {
                CSingleton<ClientRoom>.Singleton.SendMsgChangeRoomStarSignBossID((byte)currBossID);
            }
            OnClickBtnClose(null);
        }
    }
}
