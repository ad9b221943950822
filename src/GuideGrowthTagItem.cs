using UnityEngine;
using ClientData;
using Common;
using Common.Messenger;
using XmlConfig;
using Config;

/// <summary>
/// 成长指引的标签Item
/// </summary>
public class GuideGrowthTagItem : MonoBehaviour
{
    #region 成员变量

    /// <summary>
    /// 标签名1
    /// </summary>
    [SerializeField]
    private UILabel tagNameLbl1;
    /// <summary>
    /// 标签名2
    /// </summary>
    [SerializeField]
    private UILabel tagNameLbl2;
    /// <summary>
    /// 标签按下的
    /// </summary>
    [SerializeField]
    private GameObject tagT;
    /// <summary>
    /// 标签按上的
    /// </summary>
    [SerializeField]
    private GameObject tagF;
    /// <summary>
    /// 缓存的GameObject
    /// </summary>
    private GameObject mObj;
    /// <summary>
    /// 类型
    /// </summary>
    private uint CurrType;
    /// <summary>
    /// 当前数据
    /// </summary>
    private Config_t_guidance_of_growth.UpGuideGrowthTagItemData CurrTagData;
    #endregion

    #region 属性
    public GameObject CachedObj
    {
        get
        {
            if (null == mObj)
            {
                mObj = this.gameObject;
            }
            return mObj;
        }
    }

    #endregion

    #region 方法
    void Start()
    {
        // Only the unselected tag takes clicks; the selected one has no handler, so pressing it
        // again broadcasts nothing.
        UIEventListener.Get(tagF).onClick = OnClickTagF;
    }

    /// <summary>
    /// 点击标签
    /// </summary>
    /// <param name="go"></param>
    private void OnClickTagF(GameObject go)
    {
        // The tag does not select itself here; each listener is expected to answer through
        // SetTagStateByType so that exactly one tag shows as pressed.
        Messenger<uint>.Broadcast("GuideGrowth_SelectTag", CurrType);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="tagData"></param>
    public void InitInfo(Config_t_guidance_of_growth.UpGuideGrowthTagItemData tagData)
    {
        // A null tagData leaves the item unchanged and inactive, keeping whatever type it held
        // before.
        if (null != tagData)
        {
            CurrTagData = tagData;
            CurrType = tagData.typeEnum;
            tagNameLbl1.text = tagData.typeName;
            tagNameLbl2.text = tagData.typeName;
            // Every tag starts unselected; selection comes only from SetTagStateByType.
            SetTagState(false);
            CachedObj.SetActive(true);
        }
    }

    /// <summary>
    /// 设置标签状态
    /// </summary>
    /// <param name="isSelect">是否选中</param>
    private void SetTagState(bool isSelect)
    {
        tagT.SetActive(isSelect);
        tagF.SetActive(!isSelect);
    }

    /// <summary>
    /// 根据类型设置标签状态
    /// </summary>
    /// <param name="type"></param>
    public void SetTagStateByType(uint type)
    {
        // Compares against the type set in InitInfo; before InitInfo CurrType is 0, so a type of 0
        // would select an uninitialised tag.
        SetTagState(type == CurrType);
    }
   

    #endregion


}
