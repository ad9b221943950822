/*
 * Shows one sell-income entry: Show loads the item's icon by id from the item config and writes
 * its count as plain digits.
 */
using UnityEngine;
using UnityGMClient;

public class UI_Cell_Warehosue_SellIncome : MonoBehaviour
{
    [SerializeField]
    private UILabel count;
    [SerializeField]
    private UITextureEx icon;

    public void Show(RewardItemElem itemElem)
    {
        icon.SetMainTexture("ItemIcon", Config_t_item.Singleton.GetConfig(itemElem.m_nItemID).f_IconName, true, false, false);
        count.text = itemElem.m_nCount.ToString();
    }
}
