/*
 * Shows one speed-up item for an idol event: its name, owned count, minutes of speed-up and icon.
 * A buy button appears when none are owned, and a use button otherwise. Init runs on Start, after
 * the quick-buy window's callback and whenever a speed-up use succeeds, so the display follows the
 * inventory. eventID must be set before the use button is pressed.
 */
using UnityEngine;
using UnityGMClient;
using ClientData;
using UnityGMClient.Network.Utility;
using Common.Messenger;

namespace Modules.UI
{
    public class SpeedUpItem : MonoBehaviour
    {
        [SerializeField]
        UILabel NameLabel;
        [SerializeField]
        uint SpeedUpItemID;
        [SerializeField]
        Transform BtnBuy;
        [SerializeField]
        Transform BtnUse;
        [SerializeField]
        UILabel CountLabel;
        [SerializeField]
        UILabel Describe;
        [SerializeField]
        UITexture IconTexture;

        [HideInInspector]
        public uint eventID;

        /// <summary>
        /// Buttons and the success listener are bound here, and OnDestroy removes the listener,
        /// tying registration to the object's lifetime.
        /// </summary>
        void Awake()
        {
            UIEventListener.Get(BtnBuy.gameObject).onClick = BuyClickHandler;
            UIEventListener.Get(BtnUse.gameObject).onClick = UseClickHandler;

            Messenger.AddListener("Str_UseIdolEventSpeedUpSuccess", Init);
        }

        void Start()
        {
            Init();
        }

        void OnDestroy()
        {
            Messenger.RemoveListener("Str_UseIdolEventSpeedUpSuccess", Init);
        }

        public void Init()
        {
            Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(SpeedUpItemID);
            // A count of zero switches the row to buy mode and hides the count label.
            uint count = CSingleton<ClientItem>.Singleton.GetItemAllCount(SpeedUpItemID);

            NameLabel.text = itemConfig.f_Name;
            BtnBuy.gameObject.SetActive(count == 0);
            BtnUse.gameObject.SetActive(count != 0);
            CountLabel.gameObject.SetActive(count != 0);
            CountLabel.text = "x" + count.ToString();

            // The minutes shown are f_Assignment / 60; for example, 600 gives 10.
            Describe.text = string.Format(Localization.Get("加速{0}分钟"), itemConfig.f_Assignment / 60);

            Common.ImageAssetItem IconAsset = new Common.ImageAssetItem("ItemIcon/", itemConfig.f_IconName);

            IconAsset.Load(() =>
            {
                IconTexture.mainTexture = IconAsset.TexObject;
            });
        }

        void BuyClickHandler(GameObject go)
        {
            // Passes Init as the callback so the count and buttons refresh after a purchase.
            UI_QuickBuyWnd.CreateWnd(SpeedUpItemID, 1, Init, true);
        }

        void UseClickHandler(GameObject go)
        {
            // Only sends the request; the display updates when the success message triggers Init.
            CSingleton<ClientIdol>.Singleton.SendMsgUseIdolEventSpeedUp(SpeedUpItemID, eventID);
        }
    }
}
