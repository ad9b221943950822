/*
 * Shows one pokedex category cell: its icon, its localized name and a completion percentage. The
 * percentage compares the owned handbook count for the type with the size of the type's configured
 * set. ShowUI and HideUI toggle the cached GameObject, and ClearTex releases the previous icon
 * before each new load.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_CellMapItemCtrl : MonoBehaviour
    {

        [SerializeField]
        private UILabel valLbl;
        [SerializeField]
        private UITexture iconTex;
        [SerializeField]
        private UILabel pokedexNameLbl; 
        private GameObject mGameObject;
        public GameObject cachedGameObject
        {
            get
            {
                // Looks up gameObject once and reuses it on later accesses.
                if (mGameObject == null)
                {
                    mGameObject = gameObject;
                }
                return mGameObject;
            }
        }

        /// <summary>
        /// 显示对应的值
        /// </summary>
        /// <param name="data"></param>
        public void ShowUI(PersonalShowPokedexItem data)
        {
            if (data != null)
            {
                ClearTex();
                // ClearTex has just set assetItem to null, so a new icon item is created on every
                // call.
                if (assetItem == null)
                {
                    assetItem = new ImageAssetItem("Pokedex/", data.pokedexType.ToString(), true);
                }
                if (assetItem != null)
                {
                    // The texture is assigned in the load callback and then sized to its pixel
                    // dimensions.
                    assetItem.Load(() => { iconTex.mainTexture = assetItem.TexObject;
                    iconTex.MakePixelPerfect();                                      });
                }
                // 值从数值管理器中取值，数值为数值管理器中的数量除数量配置表中的数量

                var lightCount = CSingleton<ClientItem>.Singleton.GetOveredHandbookCountByType(data.pokedexType);


                // Fallback text. It stays only when the type has no configured entries.
                valLbl.text = data.schedule;
                var totalCount = Config_t_pokedex.Singleton.GetSuitGather((uint)data.pokedexType).Count;
                if (totalCount != 0)
                {
                    // Example: 3 lit entries out of 4 configured give 3 * 100 / 4 = 75, shown as
                    // "75%".
                    valLbl.text = (lightCount * 100 / totalCount).ToString() + "%";

                }
                else
                {
                    Debug.Log("Config error----data.pokedexType==="+data.pokedexType);
                }

                // The name is looked up under the key "pokedex_" plus the type name.
                pokedexNameLbl.text = Localization.Get(string.Format("pokedex_{0}", data.pokedexType.ToString()));
            }
            // Runs even for null data, so the cell becomes visible with whatever it showed before.
            this.cachedGameObject.SetActive(true);
        }
        ImageAssetItem assetItem;


        public void HideUI()
        {
            cachedGameObject.SetActive(false);
        }

        void ClearTex()
        {
            if (assetItem != null)
            {
                assetItem.Destroy();
                assetItem = null;
                // The texture is only cleared when there was an asset to release.
                iconTex.mainTexture = null;
            }
        }
    }
}
