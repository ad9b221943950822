/*
 * Fills a wrapping scroll list with the names of saved login accounts. Every frame it copies the
 * name of the centered entry into the account field, and that account's saved password into the
 * password field. Start reads the saved list once and sizes the list from it. The hide button only
 * deactivates the outer node.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
/// <summary>
/// 管理已保存账号的滑动窗
/// </summary>
public class UIWrapContentAccount : MonoBehaviour
{
    [SerializeField]
    private UIWrapContent m_WrapContent;
    [SerializeField]
    private UICenterOnChild m_CenterOnChild;
    [SerializeField]
    private UIInput m_InputAccount;
    [SerializeField]
    private UIInput m_InputPassword;

    [SerializeField]
    private GameObject m_HideBtn;
    [SerializeField]
    private GameObject m_CityNode;

    // 当前保存的账号集
    private List<Account> m_CityNameArray;

    private void Start()
    {
        m_CityNameArray = CSingleton<ClientLogin>.Singleton.GetSavedAccountList();

        UIEventListener.Get(m_HideBtn).onClick = ClickHideBtn;
        // 初始化
        if (null != m_WrapContent)
        {
            m_WrapContent.minIndex = 0;
            // maxIndex is inclusive, so three accounts give indices 0 to 2, and an empty list
            // gives -1.
            m_WrapContent.maxIndex = m_CityNameArray.Count - 1;
            m_WrapContent.onInitializeItem = OnUpdateItem;
            m_WrapContent.UpdateAllItem();
           
        }
         UpdateCityValue();
    }

    // 更新条目
    private void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        string str = "";

        if (null != m_CityNameArray)
        {
            // Rows whose realIndex falls outside the saved list are deactivated, so scrolling past
            // either end shows no stale names.
            if (realIndex >= 0 && realIndex < m_CityNameArray.Count)
            {
                if (null != m_CityNameArray[realIndex])
                {
                    go.SetActive(true);

                    str = m_CityNameArray[realIndex].name;
                    go.GetComponent<UILabel>().text = str;
                }
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    private void Update()
    {
        UpdateCityValue();
    }

    // 更新数值
    private void UpdateCityValue()
    {
        if (null != m_CenterOnChild && null != m_CenterOnChild.centeredObject)
        {
            UILabel label = m_CenterOnChild.centeredObject.GetComponent<UILabel>();
            // Comparing first keeps the password lookup from running every frame once the field
            // already matches the centered label.
            if (null != label && m_InputAccount.value != label.text)
            {
                m_InputAccount.value = label.text;
                // Matches by name and takes the first hit; when no account matches, the password
                // field keeps its previous value.
                Account account = CSingleton<ClientLogin>.Singleton.GetSavedAccountList().Find((Account p) => {
                   return  p.name == label.text;
                });
                if (null != account)
                {
                    m_InputPassword.value = account.password;
                }
            }

        }
    }

    private void ClickHideBtn(GameObject go)
    {
        m_CityNode.SetActive(false);
    }
}
}
