/*
 * Shows a window for the item IDs passed in a FirstShowParam: one grid icon per equip ID that
 * yields item data, a 3D preview of the player's role model dressed in those items, and a flying
 * copy of each icon whose ID is also in firstShowIDs. OnShowWnd builds the grid and starts the
 * icon loads, and the load callbacks fill flyItems. The AysncShowModel coroutine then waits for
 * the model and releases the fly tweens one by one. The model, background, icons and spawned
 * objects are held in fields so OnHideWnd can free them. The ride button toggles the model's
 * vehicle when a vehicle item is listed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_FirstShowWnd : UIWndBase
    {

        [SerializeField] private UITexture txBG;
        /// <summary>
        /// Shows the preview model. Its TargetPlayer is set once the model loads and cleared on
        /// hide, and the ride button does nothing while it is null.
        /// </summary>
        [SerializeField] private UICharacterTextureCtrl txCtrl; 

        /// <summary>
        /// Template for grid icons. Clones are parented under its parent, which must carry the
        /// UIGrid that is repositioned in the loop.
        /// </summary>
        [SerializeField] private GameObject prefabItem;

        [SerializeField] private GameObject btnClose;
        /// <summary>
        /// Template for flying icons. It must carry a UITexture and a TweenPosition, and the
        /// tween's from value is where every flight starts.
        /// </summary>
        [SerializeField] private GameObject prefabFly;

        [SerializeField] private UISprite btnHideRide;
        private NewPlayer.UIPlayer playerMode;
        /// <summary>
        /// Icon loaders are kept here so that OnHideWnd can destroy them.
        /// </summary>
        private List<Common.ImageAssetItem> itemIconAssets = new List<Common.ImageAssetItem>();
        private  Common.ImageAssetItem bgAsset;
        /// <summary>
        /// Entries are added only inside icon load callbacks, so the list grows as those loads
        /// complete.
        /// </summary>
        private List<FlyItem> flyItems = new List<FlyItem>();
        private List<GameObject> gridItems = new List<GameObject>();

        /// <summary>
        /// Vehicle state flipped by the ride button. It starts true and is set true again whenever
        /// a vehicle item is listed.
        /// </summary>
        private bool isRideOn = true;
        /// <summary>
        /// Window input. equipIDs lists every item shown and put on the model; firstShowIDs marks
        /// which of them fly in and are tinted black.
        /// </summary>
        public class FirstShowParam
        {
            public List<uint> firstShowIDs = new List<uint>();
            public List<uint> equipIDs = new List<uint>();
        }
        /// <summary>
        /// Pairs a flying icon clone with the grid icon whose local position is its tween
        /// destination.
        /// </summary>
        private class FlyItem
        {
            public GameObject obj;
            public UITexture txIcon;
            public GameObject target;
        }

        /// <summary>
        /// Opens the window synchronously. param travels as the window data's ExData, and OnShowWnd
        /// casts it back.
        /// </summary>
        public static void CreateUI(FirstShowParam param)
        {
            UIManager.ShowUISync(UIFlag.common, UIFlag.ui_first_show, UIFlag.none, false, param);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            UIEventListener.Get(btnHideRide.cachedGameObject).onClick = OnClickBtnHideRide;
            // Keeps the go-back button clear of the screen's left safe-area inset.
            SafeArea.AddComponent(transform.Find("Panel_50/Btn_GoBack"), ESafeArea.Left, null, true, ESafeAreaOffset.ThirdFourth);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_first_show;
        }

        private FirstShowParam showParam;

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Hidden by default. The loop below shows it only when a vehicle item is among
            // equipIDs.
            btnHideRide.cachedGameObject.SetActive(false);

            // When ExData is null, showParam keeps whatever an earlier show stored.
            if (wndData.ExData != null)
            {
                showParam = (FirstShowParam)wndData.ExData;
            }

             bgAsset = new Common.ImageAssetItem("UI_BG/", "FirstShowBG");
            bgAsset.Load(delegate
            {
                txBG.mainTexture = bgAsset.TexObject;
            });

            // Each equip ID that CreateItem resolves gets one grid icon. IDs for which it returns
            // null get no icon, but the grid is still repositioned for them.
            for (int i = 0; i < showParam.equipIDs.Count; i++)
            {
                var itemData = ClientData.ClientItemData.CreateItem(showParam.equipIDs[i]);
                if (itemData != null)
                {
                    if (itemData.IsCloth3rdType_ByType(ClientData.ItemCloth_3rdType.Vehicle))
                    {
                        isRideOn = true;
                        btnHideRide.cachedGameObject.SetActive(true);
                    }
                    GameObject item = UnityEngine.Object.Instantiate(prefabItem);
                    gridItems.Add(item);
                    item.transform.parent = prefabItem.transform.parent;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    item.SetActive(true);
                    var itemAsset = new Common.ImageAssetItem("ItemIcon/", itemData.ConfigData.f_IconName);
                    itemIconAssets.Add(itemAsset);
                    // The callback captures this iteration's item, itemAsset and itemData, so each
                    // icon and its fly clone get their own texture. The fly clone is created only
                    // once that texture exists.
                    itemAsset.Load(delegate
                    {
                        item.GetComponent<UITexture>().mainTexture = itemAsset.TexObject;
                        if (showParam.firstShowIDs.Contains(itemData.ItemID))
                        {
                            GameObject f_item = UnityEngine.Object.Instantiate(prefabFly);
                            f_item.transform.parent = prefabItem.transform.parent;
                            f_item.transform.localPosition = Vector3.zero;
                            f_item.transform.localScale = Vector3.one;
                            f_item.SetActive(false);
                            FlyItem ff = new FlyItem();
                            ff.obj = f_item;
                            ff.target = item;
                            ff.txIcon = f_item.GetComponent<UITexture>();
                            ff.txIcon.mainTexture = itemAsset.TexObject;
                            flyItems.Add(ff);
                        }
                    });

                    var tx = item.transform.Find("_@LableName");
                    tx.GetComponent<UILabel>().text = Localization.Get(itemData.ConfigData.f_Name);
                    // An icon is white only if it is not a first-show item and the player already
                    // owns at least one. Any other icon is black, so an ID in firstShowIDs with an
                    // owned count of 3 is still black.
                    if (!showParam.firstShowIDs.Contains(itemData.ItemID) && UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.GetItemAllCount(itemData.ItemID) > 0)
                    {
                            item.GetComponent<UITexture>().color = Color.white;
                    }
                    else 
                    {
                            item.GetComponent<UITexture>().color = Color.black;
                    }
                }
                var grid = prefabItem.transform.parent.GetComponent<UIGrid>();
                grid.Reposition();
            }
            SetActiveByRoot(true);
            // Building the model in a coroutine lets the window appear before the model has
            // loaded.
            StartCoroutine(AysncShowModel());
        }


        IEnumerator AysncShowModel()
        {
            // Item data is rebuilt from equipIDs and skips the IDs that CreateItem rejects.
            List<ClientData.ClientItemData> items = new List<ClientData.ClientItemData>();
            for (int i = 0; i < showParam.equipIDs.Count; i++)
            {
                var itemData = ClientData.ClientItemData.CreateItem(showParam.equipIDs[i]);
                if (itemData != null)
                {
                        items.Add(itemData);
                }
            }
            // player
            bool isLoad = false;
            // The callback stores the player, gives it a 1296x720 role camera and points txCtrl at
            // it. isLoad lets the loop below wait for the callback one frame at a time.
            Common.AppInterface.GUIModule.ShowUIPlayer(ClientData.ClientPlayer.Singleton.RoleInfo.ModelID, items, delegate (NewPlayer.UIPlayer result)
            {
                isLoad = true;
                playerMode = result;
                playerMode.CreateRoleCamera(1296, 720);
                txCtrl.TargetPlayer = this.playerMode;

            }, null, false, true, true);
            while (!isLoad)
            {
                yield return null;
            }


            // Flights are staggered. Each pass waits 0.2 s, moves the clone to the tween's start,
            // aims it at its grid icon's local position, and enables it with a further 0.2 s tween
            // delay. For example, three fly items are enabled 0.2, 0.4 and 0.6 s after the model
            // loads. Count is read on each pass, so clones whose loads finish during the waits are
            // included.
            for (int i = 0; i < flyItems.Count; i++)
            {
                yield return new WaitForSeconds(0.2f);
                TweenPosition tp = flyItems[i].obj.GetComponent<TweenPosition>();
                flyItems[i].obj.transform.localPosition = tp.from;
                tp.to = flyItems[i].target.transform.localPosition;
                tp.delay = 0.2f;

                flyItems[i].obj.SetActive(true);
            }
            yield break;
        }

        /// <summary>
        /// Frees the model, background and icon assets, and destroys the grid items and flying
        /// icons.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // playerMode is null if the model never loaded; txCtrl is cleared in either case.
            if (playerMode != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(this.playerMode.number);
                playerMode = null;
            }
            txCtrl.TargetPlayer = null;

            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
            }
            for (int i = 0; i < itemIconAssets.Count; i++)
            {
                itemIconAssets[i].Destroy();
            }
            itemIconAssets.Clear();
            // Fly clones and grid icons are separate objects, so each is destroyed from its own
            // list.
            for (int i = 0; i < flyItems.Count; i++)
            {
                UnityEngine.Object.Destroy(flyItems[i].obj);
            }
            flyItems.Clear();
            for (int i = 0; i < gridItems.Count; i++)
            {
                UnityEngine.Object.Destroy(gridItems[i]);
            }
            gridItems.Clear();
  
            
        }


        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }

        private void OnClickBtnHideRide(GameObject go)
        {
            // Ignored until the model has loaded and txCtrl has a target.
            if (txCtrl.TargetPlayer != null)
            {
                isRideOn = !isRideOn;
                  RefreshRideOnState();
            }
        }

           /// <summary>
           /// Applies isRideOn to the model. Riding mounts the vehicle and turns the button white.
           /// Dismounting also calls CheckCanFly and turns the button black.
           /// </summary>
           private void RefreshRideOnState()
        {
            if (isRideOn)
            {
                        txCtrl.TargetPlayer.RideOnVehicle();
                btnHideRide.color = Color.white;
            }
            else
            {
                txCtrl.TargetPlayer.RideDownVehicle();
                txCtrl.TargetPlayer.CheckCanFly();
                btnHideRide.color = Color.black;
            }
        }

    }
}
