/*
 * Shows one clothing icon on a pokedex page. ShowUI builds item data from an id and loads its icon
 * texture asynchronously, using the player's sex to pick the icon name. It tints the icon and
 * background white when the player's count for that pokedex is above zero, and black otherwise.
 * Clicking opens the item info window with the current item data. HideUI releases the loaded
 * asset, so the next ShowUI creates a new one.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class PokedexClothItemCtrl : MonoBehaviour
	{
        [SerializeField] GameObject btnObj;
        [SerializeField] UITexture iconTex;
        [SerializeField] UISprite iconBG;
        protected Common.ImageAssetItem iconAssetItem = null;

        void Awake()
        {
            UIEventListener.Get(btnObj).onClick = OnClickBtn;
        }

        private void OnClickBtn(GameObject go)
        {
            if (CurrItemData != null)
                UIManager.ShowUISync(UIFlag.ui_item_info, CurrItemData);
        }

        private GameObject mGameObject = null;
        public GameObject CachedGameObject
        {
            get
            {
                if (null == mGameObject)
                {
                    mGameObject = gameObject;
                }
                return mGameObject;
            }
        }

	    private ClientItemData CurrItemData = null;
		public void ShowUI(uint id, ushort pokedexId)
		{
            CurrItemData = ClientItemData.CreateItem(id);
            // If CreateItem returns null, the icon and colors keep their previous values, but the
            // object is still activated below.
            if (null != CurrItemData)
            {
                // An asset item left over from an earlier ShowUI is kept, along with its icon
                // name, until HideUI clears it.
                if (null == iconAssetItem)
                {
                    iconAssetItem = new Common.ImageAssetItem("ItemIcon/", CurrItemData.GetTxIconName(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex));
                }
                // The texture is assigned in the load callback, so it may appear after ShowUI
                // returns.
                iconAssetItem.Load(() => {
                    iconTex.mainTexture = iconAssetItem.TexObject;
                });

                // A count of 0 gives a black tint. Any positive count gives white.
                Color tempColor = CSingleton<ClientItem>.Singleton.GetPokedexClothCountById(id, pokedexId) > 0 ? Color.white : Color.black;
                iconTex.color = tempColor;
                iconBG.color = tempColor;
            }
            
            CachedGameObject.SetActive(true);
		}

	    public void HideUI()
	    {
	        if (null != iconAssetItem)
	        {
                iconAssetItem.Destroy();
	            iconTex.mainTexture = null;
	            iconAssetItem = null;
	        }

	        CachedGameObject.SetActive(false);
	    }
	}
}
