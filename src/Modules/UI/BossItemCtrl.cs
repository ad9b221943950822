using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One god's portrait in the offering window. The god being offered to is shown lit; the
    /// others dark.
    /// </summary>
    public class BossItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UITexture headTex;

        [SerializeField]
        private UILabel nameLbl;

        [SerializeField]
        private GameObject currNode;

        private Item_t_god godCfg;

        private ImageAssetItem headAssetItem;

        private GameObject obj;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        public void Init(Item_t_god cfg)
        {
            godCfg = cfg;
            nameLbl.text = cfg.f_GodName;
            if (null == headAssetItem)
            {
                headAssetItem = new ImageAssetItem("GodHead/", cfg.f_HeadResource);
            }
            headAssetItem.Load(() =>
            {
                headTex.mainTexture = headAssetItem.TexObject;
            });
            RefreshVal();
            cachedGameObject.SetActive(true);
        }

        public void RefreshVal()
        {
            var info = CSingleton<ClientDanceRegiment>.Singleton.CurrGodSacrificeInfo;
            bool isCurr = info != null && godCfg != null && info.m_nGodID == godCfg.f_GodID;
            currNode.SetActive(isCurr);
            headTex.color = isCurr ? Color.white : Color.black;
        }

        public void Hide()
        {
            if (null != headAssetItem)
            {
                headAssetItem.Destroy();
                headAssetItem = null;
                headTex.mainTexture = null;
            }
        }
    }
}
