/*
 * Shows one pokedex category card on the honor main page: an image, a localized name and a
 * completion percentage. The owning window calls ShowUI with the card's index, which also serves
 * as its pokedex type, and calls HideUI to unregister the refresh listener and release the image.
 * Clicking the card refreshes the client list for its type and then broadcasts the message that
 * opens the detail view.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_PokedexItemCtrl : MonoBehaviour
    {
        [SerializeField] private GameObject bgBtn;
        [SerializeField] private UITexture itemTex;
        [SerializeField] private UILabel nameLbl;
        [SerializeField] private UILabel valLbl;

        private GameObject obj;
        private Transform trans;
        private Common.ImageAssetItem assetItem;
        private string prefix = "pokedex_";
        private int pokedexType;//图鉴类型

        public GameObject cachedGameObject
        {
            get
            {
                if (!obj)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }
        public Transform cachedTransform
        {
            get
            {
                if (!trans)
                {
                    trans = transform;
                }
                return trans;
            }
        }

        void Awake()
        {
            UIEventListener.Get(bgBtn).onClick = OnClickItemBG;
        }
        public void ShowUI(int index)
        {
            // Paired with RemoveListener in HideUI.
            Common.Messenger.Messenger.AddListener("RefreshPodexItemSchedule", RefreshSchedule);

            pokedexType = index;
            //图鉴图片
            assetItem = new Common.ImageAssetItem("Pokedex/", prefix+index.ToString());
            assetItem.Load(() =>
            {
                itemTex.mainTexture = assetItem.TexObject;
            });
            // The name key is the prefix plus the enum member name for this index.
            nameLbl.text = Localization.Get(prefix + ((ClientData.ePokedexType)index).ToString());
            RefreshSchedule();
        }
        //刷新当前图鉴已收集/所有图鉴
        public void RefreshSchedule()
        {
            // Integer percentage: 3 of 8 collected gives 300 / 8 = 37%. A type with no entries is
            // logged and leaves the label unchanged.
            int pokedexNum = Config_t_pokedex.Singleton.GetSuitGather((uint)pokedexType).Count;
            int count = ClientData.ClientItem.Singleton.GetOveredHandbookCountByType((ClientData.ePokedexType)pokedexType);
            if (pokedexNum == 0)
            {
                Debug.Log("configerror-----pokedexType=" + pokedexType);
            }
            else
        
                valLbl.text = (count * 100 / pokedexNum).ToString() + "%";
        }

        public void HideUI()
        {
            Common.Messenger.Messenger.RemoveListener("RefreshPodexItemSchedule", RefreshSchedule);

            if (assetItem != null)
            {
                assetItem.Destroy();
                assetItem = null;
                itemTex.mainTexture = null;
            }
        }
        //点击图鉴详情界面
        private void OnClickItemBG(GameObject go)
        {
            // The list is refreshed before the broadcast because the window reads CurrPokdexList
            // to count pages as soon as it receives the message.
            ClientData.ClientHonor.Singleton.RefreshCurrPokdexListByType((uint)pokedexType);
            Common.Messenger.Messenger<bool, ClientData.ePokedexType>.Broadcast("RefreshPokedexDetailedInfoState",true,(ClientData.ePokedexType)pokedexType);
        }

    }
}
