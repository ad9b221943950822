/*
 * Binds one gift goods to a carousel cell. UI_BabyMall_Gift calls Show with the goods, itself, and
 * the goods' data index; the cell then loads the icon asynchronously and fills name, price,
 * currency, time limit and up-probability tag. dataIndex is later read back by the owner when the
 * cell is centered. The buy and tips buttons forward to the owner, which opens quick buy or item
 * info. The icon asset is released before each rebind, on Hide and on destroy.
 */
using ClientData;
using Common;
using UI_CurrencyTips;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_BabyMallGiftGoods : MonoBehaviour
    {
        [SerializeField]private UITextureEx bg;
        [SerializeField]private UILabel lblName = null;
        [SerializeField]private UILabel lblLeftTime = null;
        [SerializeField]private UILabel lblPrice = null;
        [SerializeField]private GameObject timeLimitTag = null;
        [SerializeField]private GameObject leftTimeObj = null;
        [SerializeField]private GameObject btnTips = null;
        [SerializeField]private UITexture txIcon = null;
        [SerializeField]private UISprite spriteCurrency = null;
        [SerializeField]private UISprite btnBuy = null;
        [SerializeField] private GameObject upProbability;
        [SerializeField] private UILabel lblOriginalPrice;
        [SerializeField] private UILabel discountLine;
        private GameObject m_Obj;
        private Transform m_Trans;
        

        [HideInInspector] public int dataIndex;
        private ImageAssetItem iconAsset;
        private ClientData.ePriceType m_CurrChoosePrice;
        private UI_BabyMall_Gift mallGiftWnd;
        private ClientData.ClientGoodsData goodsData;
        /// <summary>
        /// Caches the GameObject on first access; cachedTransform below does the same for the
        /// transform that the owner's scale loop reads every frame.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }        
        public Transform cachedTransform
        {
            get
            {
                if (m_Trans == null)
                {
                    m_Trans = transform;
                }
                return m_Trans;
            }
        }        

        void Start()
        {
            UIEventListener.Get(btnBuy.cachedGameObject).onClick = OnClickBtnBuy;        
            UIEventListener.Get(btnTips).onClick = OnClickBtnItemTips;        
        }

        public void Show(ClientData.ClientGoodsData goodsData, UI_BabyMall_Gift giftCtrl, int index)
        {
            // The background texture is the same fixed item frame for every goods.
            bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[4]);
            this.goodsData = goodsData;
            mallGiftWnd = giftCtrl;
            dataIndex = index;
            // Releases any icon left from the previous binding, since wrap content reuses cells
            // for different goods.
            ClearIcon();

            // All prices shown come from the goods' first price type.
            m_CurrChoosePrice = goodsData.FirstPrice.PriceType;
            
            iconAsset = new ImageAssetItem("ItemIcon/",
                ClientItem.Singleton.GetItemIconName(goodsData.ItemData.ConfigData), bAsyncLoad: true);
            iconAsset.Load(() =>
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
            lblName.text = goodsData.ItemData.ConfigData.f_Name;
            lblPrice.text = goodsData.GetGoodsPrices(m_CurrChoosePrice).OriginalPrice.ToString();
            lblOriginalPrice.cachedGameObject.SetActive(goodsData.IsDiscount);
            discountLine.gameObject.SetActive(goodsData.IsDiscount);
            // Without a discount, one label shows the original price at y 0. With a discount, the
            // label moves up to y 15 and shows the current price, while the second label shows the
            // original price with a strike line.
            if (!goodsData.IsDiscount)
            {
                lblPrice.transform.localPosition = new Vector3(21, 0, 0);
            }
            else
            {
                lblPrice.transform.localPosition = new Vector3(21, 15, 0);
                lblOriginalPrice.text = goodsData.GetGoodsPrices(m_CurrChoosePrice).OriginalPrice.ToString();
                lblPrice.text = goodsData.GetGoodsPrices(m_CurrChoosePrice).CurrentPrice.ToString();
            }

          
            spriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(goodsData.CurrencyType);

            if (goodsData.IsLimitSell)
            {
                timeLimitTag.SetActive(true);
                leftTimeObj.SetActive(true);
                // The timeout flag is filled by GetStringOfLeftTime but not read.
                bool isTimeout = false;                
                lblLeftTime.text = string.Format(Localization.Get("剩余{0}"), BagWndData_Def.GetStringOfLeftTime((int)goodsData.CloseSellTime, ref isTimeout));
            }
            else
            {
                timeLimitTag.SetActive(false);
                leftTimeObj.SetActive(false);
            }

            // The buy button is white when the page shows the selected sex and black otherwise;
            // the button stays clickable in both cases.
            if (mallGiftWnd.IsSelf)
            {
                btnBuy.color = Color.white;
            }
            else
            {
                btnBuy.color = Color.black;
            }
            cachedGameObject.SetActive(true);

            var gift = Config_t_gift.Singleton.GetConfig(goodsData.ItemID);
            // A gift with no config hides the tag; otherwise the tag follows the saved server
            // time.
            bool isUpProbability = gift!=null && gift.IsInUpProbabilityTime(ClientPlayer.Singleton.SavedServerTime);
            upProbability.SetActive(isUpProbability);
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            ClearIcon();
        }

        void OnDestroy()
        {
            ClearIcon();
        }

        /// <summary>
        /// Clearing the texture with the asset stops the cell from showing an icon whose asset was
        /// destroyed.
        /// </summary>
        void ClearIcon()
        {
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                txIcon.mainTexture = null;
            }
        }

        #region UI Event
        void OnClickBtnBuy(GameObject go)
        {
            mallGiftWnd.BuyGift(goodsData.ItemID);
        }        
        void OnClickBtnItemTips(GameObject go)
        {
            mallGiftWnd.ShowGiftInfo(goodsData.ItemData);
        }
        #endregion
    }
}
