using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 星盘: the picked sign's plate, with its picture and name.
    /// </summary>
    public class UI_ConstellationStarPlateWidget : UI_BaseWidget
    {
        [SerializeField]
        private UITexture m_texturePlate;
        [SerializeField]
        private UILabel m_labelName;

        private ImageAssetItem m_plateAsset;

        public void Reset(Item_t_star_sign config)
        {
            m_labelName.text = config.f_StarSignName;
            if (m_plateAsset != null)
            {
                m_plateAsset.Destroy();
            }
            m_plateAsset = new ImageAssetItem("StarSignImage/", string.Format("StarSign_S_{0}", config.f_StarSignID));
            m_plateAsset.Load(() =>
            {
                m_texturePlate.mainTexture = m_plateAsset.TexObject;
            });
        }
    }
}
