/*
 * Lists every reward a wish-pool theme can drop for the player's sex in a wrapped scroll view,
 * marks listed special-display IDs, and lets the player try items on a 3D preview of their
 * character. Show builds m_RewardList and m_DicOutOfPrintID from config, creates row objects once,
 * and lets UIWrapContentHelper bind rows to slices of the list through OnInitializeItem. Cells
 * report clicks back through OnClickItem, and try-on state lives in m_FittingClothes. Hide
 * reverses the slide tweens, destroys the model, clears state, and deactivates the panel after 0.3
 * seconds before running the caller's callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using System.Collections;
using ClientData;
using NewPlayer;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_WishingWellPreview : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_BtnRefreshModel;
        [SerializeField]
        private GameObject m_PrefabCellRow;
        [SerializeField]
        private UISprite m_BtnRideDown;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField]
        private UIScrollView m_CellView;
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField]
        private TweenPosition m_leftRoot;


        [SerializeField]
        private TweenPosition m_rightRoot;

        [SerializeField]
        private GameObject btnLoversCloths;

        /// <summary>
        /// Filled once from the helper's prepared cells and reused on every later Show.
        /// </summary>
        private List<UI_Cell_WishPreviewRow> m_ListItemRow = new List<UI_Cell_WishPreviewRow>();

        /// <summary>
        /// Show appends to this list and skips entries already present, and Hide clears it.
        /// </summary>
        private List<ClientItemData> m_RewardList = new List<ClientItemData>();

        private int m_MaxDataCount;

        /// <summary>
        /// Compared by reference against clicked items.
        /// </summary>
        public ClientItemData m_NowSelectedItem;

        private BagFittingClothesLogic m_FittingClothes;

        private UIPlayer selfCharacter;

        /// <summary>
        /// Only key presence matters. It is cleared and rebuilt on each Show.
        /// </summary>
        private Dictionary<uint, bool> m_DicOutOfPrintID = new Dictionary<uint, bool>();

        private void Awake()
        {
            UIEventListener.Get(m_BtnRefreshModel).onClick = OnClickBtnRefreshModel;
            UIEventListener.Get(m_BtnRideDown.cachedGameObject).onClick = OnClickBtnRideDown;
            UIEventListener.Get(btnLoversCloths).onClick = OnClickBtnLoversCloths;
            // The helper calls OnInitializeItem whenever a row needs data for a new position.
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_FittingClothes = new BagFittingClothesLogic();
        }


        public void Show( uint themeID )
        {
            gameObject.SetActive(true);
            m_leftRoot.PlayForward();
            m_rightRoot.PlayForward();

            string dropDataStr = null;
            string outOfPrintStr = null;
            Item_t_wish_pool poolConfig = Config_t_wish_pool.Singleton.GetConfig(themeID);
            // Boys use the male fields, and every other sex value uses the female fields.
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy)
            {
                dropDataStr = poolConfig.f_RoutineDropMaleID;
                outOfPrintStr = poolConfig.f_SpecialDisplayMaleID;
            }
            else
            {
                dropDataStr = poolConfig.f_RoutineDropFemaleID;
                outOfPrintStr = poolConfig.f_SpecialDisplayFemaleID;
            }



            // Drop IDs are separated by '|' with no empty-entry removal, so every piece must parse
            // as a uint and name an existing drop config.
            string[] dropArry = dropDataStr.Split('|');
            for (int i = 0; i < dropArry.Length; ++i)
            {
                Item_t_drop dropData = Config_t_drop.Singleton.GetConfig(uint.Parse(dropArry[i]));
                for (int j = 0; j < dropData.m_DropData.Count; ++j)
                {
                    // A drop entry is skipped when the list already holds an item with the same
                    // ItemID whose MatureTimestamp equals the entry's HoldTime. The same item with
                    // the same hold time in two drops is therefore listed once.
                    if (m_RewardList.FindIndex(item => (item.ItemID == dropData.m_DropData[j].ItemID) && (item.MatureTimestamp == dropData.m_DropData[j].HoldTime)) < 0)
                    {
                        ClientItemData tempItem = ClientItemData.CreateItem(dropData.m_DropData[j].ItemID, (uint)dropData.m_DropData[j].ItemCount, (int)dropData.m_DropData[j].HoldTime);
                        m_RewardList.Add(tempItem);
                    }
                }
            }

            m_MaxDataCount = m_RewardList.Count;


            // Empty pieces are dropped here. Dictionary.Add throws if the same ID appears twice.
            string[] outOfPrintArry = outOfPrintStr.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            m_DicOutOfPrintID.Clear();
            for (int i = 0, imax = outOfPrintArry.Length; i < imax; ++i)
            {
                m_DicOutOfPrintID.Add(uint.Parse(outOfPrintArry[i]), true);
            }


            // Row prefabs are instantiated only on the first Show. Cached objects without a row
            // component are skipped, so m_ListItemRow indices follow only the rows found.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                List<GameObject> cache = m_WrapContentHelp.PrepareCell(m_PrefabCellRow);
                for (int i = 0, imax = cache.Count; i < imax; ++i)
                {
                    UI_Cell_WishPreviewRow cellRow = cache[i].GetComponent<UI_Cell_WishPreviewRow>();
                    if (cellRow)
                    {
                        m_ListItemRow.Add(cellRow);
                    }
                }
            }

            // Fitting state must be initialised before CheckBtnLoverClothsState reads it.
            m_FittingClothes.InitData();
            CheckBtnLoverClothsState();

            m_WrapContentHelp.SetItemRange(m_MaxDataCount);
            m_WrapContentHelp.ResetPanelAndClildPos();

            // The ride button appears only when the unmodified outfit includes a vehicle, and
            // isRideOn is reset to true each time.
            if (m_FittingClothes.HasClothInOrigin(ItemCloth_3rdType.Vehicle))
            {
                isRideOn = true;
                m_BtnRideDown.color = Color.white;
                m_BtnRideDown.cachedGameObject.SetActive(true);
            }
            else
            {
                m_BtnRideDown.cachedGameObject.SetActive(false);
            }

            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());

        }

        /// <summary>
        /// Keeps the wait indicator up while polling once per frame until the load callback has
        /// stored the model and attached it to m_CharacterCtrl.
        /// </summary>
        private IEnumerator ShowModel()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(
                CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID
                , CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth()
                , (UIPlayer result) =>
                {
                    isLoad = true;
                    selfCharacter = result;
                    selfCharacter.CreateRoleCamera();
                    m_CharacterCtrl.TargetPlayer = selfCharacter;
                }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true );
            while (!isLoad)
            {
                yield return null;
            }
            
            UIMessageMgr.ShowMsgWait(false, "");
        }

        /// <summary>
        /// wrapIndex selects the reused row, and minIndex is the first list index that row shows.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_ListItemRow[wrapIndex].InitData(minIndex, maxIndex, m_RewardList , m_DicOutOfPrintID, this);
        }

        public bool IsTryOnByItem(ClientItemData item)
        {
            return m_FittingClothes.IsTryOn(item);
        }

        /// <summary>
        /// The slide tweens start reversing at once, while deactivation waits in HidePanel. Model
        /// and list state are cleared immediately.
        /// </summary>
        public void Hide( System.Action callback)
        {
            m_leftRoot.PlayReverse();
            m_rightRoot.PlayReverse();

            if (selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
            }
            m_CharacterCtrl.TargetPlayer = null;
            m_FittingClothes.CleanData();
            m_RewardList.Clear();

            StartCoroutine(HidePanel(callback));
        }

        private IEnumerator HidePanel( System.Action callback)
        {
            // The panel stays active for 0.3 seconds after the reverse tweens start, then is
            // deactivated and the optional callback runs.
            yield return new WaitForSeconds(0.3f);
            gameObject.SetActive(false);
            if (callback != null)
            {
                callback();
            }
        }

        public void OnClickItem(ClientItemData item)
        {
            // Selection is pushed to the rows only when a different item is clicked.
            if (m_NowSelectedItem != item)
            {
                m_NowSelectedItem = item;
                for (int i = 0, imax = m_ListItemRow.Count; i < imax; ++i)
                {
                    m_ListItemRow[i].RefreshIsSelected(m_NowSelectedItem);
                }
            }

            if (item.IsEquip())
            {
                // TryOnCloth decides whether the model puts the item on or takes it off. Any other
                // result leaves the model unchanged, but the ride state, cell marks and lovers
                // button are still refreshed.
                TryClothType type = m_FittingClothes.TryOnCloth(item);
                if (type == TryClothType.TryOn)
                {
                    selfCharacter.PutOnOneCostumes(item);
                }
                else if (type == TryClothType.TryOff)
                {
                    selfCharacter.PutOffOneCostumes(item, false);
                }
                RefreshRideOnState();
                for (int i = 0, imax = m_ListItemRow.Count; i < imax; ++i)
                {
                    m_ListItemRow[i].RefreshClothEquipedType(this);
                }
                CheckBtnLoverClothsState();
            }
        }

        private void OnClickBtnRefreshModel(GameObject go)
        {
            // Fitting state is cleaned and re-initialised after the model is reset to the equipped
            // outfit, so every cell's tried-on mark matches the model again.
            selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            m_FittingClothes.CleanData();
            m_FittingClothes.InitData();
            RefreshRideOnState();
            for (int i = 0, imax = m_ListItemRow.Count; i < imax; ++i)
            {
                m_ListItemRow[i].RefreshClothEquipedType(this);
            }
            CheckBtnLoverClothsState();
        }

        private bool isRideOn = true;
        private void OnClickBtnRideDown(GameObject go)
        {
            // The toggle is ignored until the model has loaded.
            if (m_CharacterCtrl.TargetPlayer != null)
            {
                isRideOn = !isRideOn;
                RefreshRideOnState();
            }
        }
        private void RefreshRideOnState()
        {
            if (isRideOn)
            {
                m_CharacterCtrl.TargetPlayer.RideOnVehicle();
                m_BtnRideDown.color = Color.white;
            }
            else
            {
                m_CharacterCtrl.TargetPlayer.RideDownVehicle();
                // After dismounting, the model is asked to re-check flight through CheckCanFly.
                m_CharacterCtrl.TargetPlayer.CheckCanFly();
                m_BtnRideDown.color = Color.black;
            }
        }



        private uint loversShowIndex;
        private void OnClickBtnLoversCloths(GameObject go)
        {
            UI_LoversClothsShowWnd.CreateUI(loversShowIndex);
        }

        private void CheckBtnLoverClothsState()
        {
            if (m_FittingClothes != null)
            {
                // The index is reset before the ref call, so it only holds what HasLoversCloths
                // writes this time.
                loversShowIndex = 0;
                btnLoversCloths.SetActive(m_FittingClothes.HasLoversCloths(ref loversShowIndex));
            }
        }
    }
}
