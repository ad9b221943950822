/*
 * Displays one achievement entry: an icon chosen by achievement type, the player's point total for
 * that type from ClientHonor, and the name. ShowUI releases any earlier icon before creating and
 * loading a new one, and HideUI deactivates the cell and releases the icon, so a cell holds at
 * most one loaded ImageAssetItem at a time.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_Achievement : MonoBehaviour
    {
        [SerializeField]
        UILabel valLbl;     // 当前成就点
        [SerializeField]
        UITexture iconTex;  // 图片
        [SerializeField]
        UILabel achNameLbl; // 名称

        private GameObject mGameObject;

        /// <summary>
        /// Caches gameObject on first access and returns the cached reference afterwards.
        /// </summary>
        public GameObject CachedGameObject
        {
            get
            {
                if (null == mGameObject)
                {
                    mGameObject = this.gameObject;
                }

                return mGameObject;
            }
        }

        private Common.ImageAssetItem assetItem = null;

        public void ShowUI(PernalShowAchievementItem data)
        {
            if (data != null)
            {
                // ClearTex sets assetItem to null, so the following null check always passes and a
                // fresh item is built for the current type.
                ClearTex();                                       // 清理图片

                if (assetItem == null)
                {
                    // For a typeIndex of 3 this gives "achievement_p_3", loaded from the
                    // "Achievement/" folder.
                    string _name = string.Format("achievement_p_{0}", data.typeIndex.ToString());
                    assetItem = new Common.ImageAssetItem("Achievement/", _name, true,false);
                }
                if (assetItem != null)
                {
                    // The callback reads the assetItem field at completion time, so it uses
                    // whichever item the field holds at that moment.
                    assetItem.Load(()=> {
                        iconTex.mainTexture = assetItem.TexObject;
                    });
                }

                if (valLbl != null)
                {
                    valLbl.text = CSingleton<ClientHonor>.Singleton.CalAchievementPointByType(data.typeIndex).ToString();
                }
                achNameLbl.text = data.name;        // 成就名称
            }
            // Also runs when data is null; in that case nothing is cleared and the cell keeps
            // showing what it last displayed.
            CachedGameObject.SetActive(true);
        }

        public void HideUI()
        {
            CachedGameObject.SetActive(false);
            ClearTex();                                       // 清理图片
        }

        private void ClearTex()
        {
            if (assetItem != null)
            {
                assetItem.Destroy();
                assetItem = null;
                // The texture is only reset when an item existed, which keeps the icon and
                // assetItem consistent.
                iconTex.mainTexture = null;
            }
        }
    }
}
