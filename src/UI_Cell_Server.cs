/*
 * Server-list cell that shows one server's name, label badge and status colour, plus the role
 * level and name when a saved account has a role on that server. Start loads the server list and
 * the saved accounts, and InitUI binds the cell to an index in that list. A click broadcasts
 * "OnServerSelect", and every enabled cell listening for that message redraws its background
 * against the currently selected server.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;

using GamePlayer;
using Network;
using Protocol;
using Modules.UI;
using LoginProtocol;
using UnityEngine;

public class UI_Cell_Server : MonoBehaviour
{
    #region 

    public UISprite m_spriteState;

    public UISprite m_spriteBack;

    public UISprite m_spriteLabel;

    public UILabel m_labelName;

    public GameObject m_ButtonSelect;

    [SerializeField]
    private GameObject m_RoleInfo;

    [SerializeField]
    private UILabel m_RoleLevel;

    [SerializeField]
    private UILabel m_RoleName;

    /// <summary>
    /// Index of the bound server; -1 means none yet, so the first InitUI call never takes the
    /// same-index shortcut.
    /// </summary>
    private int m_index = -1;

    #endregion

    #region 

    private GameObject m_Obj;
    public GameObject cachedGameObject
    {
        get
        {
            if (null == m_Obj)
            {
                m_Obj = gameObject;
            }
            return m_Obj;
        }
    }

    /// <summary>
    /// Starts empty and is replaced in Start, so InitUI called before Start returns without binding
    /// anything.
    /// </summary>
    List<ServerData> m_ServerDataList = new List<ServerData>();

    List<Account> m_AccountList;

    private const string m_LabelNew = "新服";

    private const string m_LabelRecommend = "推荐";

    private const string m_LabelHot = "火爆";

    ServerData m_ServerData;

    #endregion

    #region 

    void Awake()
    {
        UIEventListener.Get(m_ButtonSelect).onClick = SelectClick;
    }

    // Use this for initialization
    void Start ()
    {
        m_ServerDataList    = ClientServer.Singleton.GetServerData();
        m_AccountList       = ClientLogin.Singleton.GetSavedAccountList();
	}

    void OnEnable()
    {
        RegistMessage();
    }

    void OnDisable()
    {
        RemoveMessage();
    }

    void RegistMessage()
    {
        Messenger<ServerData>.AddListener("OnServerSelect",OnServerSelect);
    }

    void RemoveMessage()
    {
        Messenger<ServerData>.RemoveListener("OnServerSelect",OnServerSelect);
    }

    void SelectClick(GameObject go)
    {
        Messenger<ServerData>.Broadcast("OnServerSelect", m_ServerData);
    }

    void OnServerSelect(ServerData _sd)
    {
        CheckIsSelect(_sd);
    }

    void CheckIsSelect(ServerData _sd)
    {
        // Compares this cell's own server by reference with the one ClientServer reports as
        // selected; the argument is not used, so the result depends only on the selection already
        // held there.
        if(m_ServerData == ClientServer.Singleton.GetSelectServer())
        {
            m_spriteBack.spriteName = "new/s_sprite_34";
        } 
        else
        {
            m_spriteBack.spriteName = "new/s_sprite_17";
        }
    }

    public void InitUI(int _index)
    {
        // Rebinding the same index is skipped, so data that changes behind an unchanged index is
        // not redrawn.
        if(m_index == _index)
        {
            return;
        }

        if(_index >= m_ServerDataList.Count)
        {
            return;
        }

        m_ServerData    = m_ServerDataList[_index];

        CheckIsSelect(m_ServerData);
        m_labelName.text    = m_ServerData.name;

        // Each of the three label constants picks a badge sprite; any other label text hides the
        // badge.
        switch (m_ServerData.label)
        {
            case m_LabelNew:
                      m_spriteLabel.enabled     = true;
                      m_spriteLabel.spriteName  = "new/s_sprite_1";   
                break;
            case m_LabelRecommend:
                 m_spriteLabel.enabled    = true;
                 m_spriteLabel.spriteName = "new/s_sprite_3";
                break;
            case m_LabelHot:
                 m_spriteLabel.enabled = true;
                 m_spriteLabel.spriteName = "new/s_sprite_2";
                break;
            default:
                 m_spriteLabel.enabled = false;
                break;
        }

        m_spriteState.color = CommonFunc.GetServerColor(m_ServerData.serverStatus);

        Account locAccount = ClientLogin.Singleton.GetSavedAccount();
        // Looks for a saved account with the same name and password as the current saved account
        // whose serverId equals this server's id; the role panel shows only when one is found.
        Account account = m_AccountList.Find((Account s) =>
        {
            return (s.name == locAccount.name && s.password == locAccount.password && s.serverId == m_ServerData.id);
        });

        m_RoleInfo.SetActive(account != null);
        if(account != null)
        {
            // A role level of 35, for example, shows as "Lv35".
            m_RoleLevel.text = "Lv" + account.roleLevel.ToString();
            m_RoleName.text = account.roleName;
        }
        // Stored last, so an early return leaves the previous index in place.
        m_index = _index;
    }

    void  OnDestroy()
    {
        // The listener is removed on destroy as well as in OnDisable.
        RemoveMessage();
    }
    #endregion
}
