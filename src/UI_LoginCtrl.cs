/*
 * Login panel controller: the account button opens the account node, and each time the panel is
 * enabled the saved-account list is shown only when more than one saved account exists.
 */
using System.Collections.Generic;
using ClientData;
using Network;
using UnityEngine;

public class UI_LoginCtrl : MonoBehaviour
{
    #region 
    public GameObject m_CountList;
    [SerializeField]
    private GameObject m_ButtonAccount;
    [SerializeField]
    private GameObject m_NodeAccount;
    #endregion

    #region 
    void Awake()
    {
        UIEventListener.Get(m_ButtonAccount).onClick = OnClickButtonAccount;
    }

    void OnClickButtonAccount(GameObject _go)
    {
        m_NodeAccount.SetActive(true);
    }

    void OnEnable()
    {
        List<Account> accountList = ClientLogin.Singleton.GetSavedAccountList();
        // A null list, an empty list or a single account all keep the list hidden.
        if (accountList != null && accountList.Count > 1)
        {
            // 账号链表
            m_CountList.SetActive(true);
        }
        else
        {
            m_CountList.SetActive(false);
        }
    }
    #endregion
}
