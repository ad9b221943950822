/*
 * Shows one reward item as an icon and a count. Show looks up the item config and, when one is
 * found, loads its icon; the count label is set only in the load callback, so icon and count
 * appear together, e.g. a count of 50 shows X50. OnDestroy releases the loaded asset and clears
 * the texture.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_CurrencyItem : MonoBehaviour
    {       
        [SerializeField]
        UITexture m_SpriteCurrency;
        [SerializeField]
        UILabel m_LabelCount;       
        private ImageAssetItem m_CurrencyAsset;

        public void Show(GameHelper.RewardItem _data)
        {
            var config = Config_t_item.Singleton.GetConfig(_data.ItemID);
            if (config != null)
            {
                m_CurrencyAsset = new ImageAssetItem("ItemIcon/", config.f_IconName);
                m_CurrencyAsset.Load(() =>
                {
                    m_SpriteCurrency.mainTexture = m_CurrencyAsset.TexObject;
                    m_LabelCount.text = "X" + _data.ItemCount;
                });
            }
            
        }

        void OnDestroy()
        {
            if (m_CurrencyAsset != null)
            {
                m_CurrencyAsset.Destroy();
                m_CurrencyAsset = null;
            }

            m_SpriteCurrency.mainTexture = null;
        }
    }
}
