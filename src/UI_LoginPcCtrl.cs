/*
 * Login panel controller for the PC saved-account list: the account button opens the account node,
 * and on each enable the account list shows only when more than one PC account is saved.
 */
using System.Collections.Generic;
using ClientData;
using Network;
using UnityEngine;

public class UI_LoginPcCtrl : MonoBehaviour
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
        List<Account> accountList = ClientLogin.Singleton.GetPcSavedAccountList();
        // With one saved account or none, the list object stays hidden.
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
