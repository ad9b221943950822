/*
 * Runs the partner-search panel. Clicking the say-love button requests the list of single players,
 * drops those in the friend blacklist and shows the rest as pooled target widgets in a scrolling
 * grid. If the server returns no one, the button and list are hidden and the image panel is shown
 * instead. Reset returns to the initial state with only the button visible. The background image
 * is loaded in Start and released in OnDestroy.
 */
using Modules.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 寻找另一半模块
/// </summary>
public class UI_SearchCoupleWidget : MonoBehaviour
{

    [SerializeField]
    private UIGrid m_grid;
    [SerializeField]
    private UI_SearchLoverTargetWidget m_targetTemp;

    [SerializeField]
    private UIScrollView m_scroll;

    [SerializeField]
    private GameObject m_btnSayLove;
    [SerializeField]
    private UITexture m_textureDabai;

    Common.ImageAssetItem m_imageAsset;
    /// <summary>
    /// 重写start方法
    /// </summary>
    
    void Start()
    {
        UIEventListener.Get(m_btnSayLove).onClick = OnClickSayLove;

        // Loaded once; the callback sets the texture when the load completes.
        m_imageAsset = new Common.ImageAssetItem("UI_BG/", "dabai_xiaohuli_1", true, false);
        m_imageAsset.Load(()=> {

            m_textureDabai.mainTexture = m_imageAsset.TexObject;

        });
    }

    void OnDestroy()
    {
        if(m_imageAsset != null)
        {
            m_imageAsset.Destroy();
            m_imageAsset = null;
        }
    }

    /// <summary>
    /// 重置UI
    /// </summary>
    public void Reset()
    {
        this.m_btnSayLove.SetActive(true);
        this.m_scroll.gameObject.SetActive(false);
        m_textureDabai.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// 点击表白
    /// </summary>
    /// <param name="go"></param>
    void OnClickSayLove(GameObject go)
    {
        UIMessageMgr.ShowMsgWait(true);
        // The reply callback hides the wait indicator before anything else, on success or error.
        Common.AppInterface.ClientHandle.SendMsg_Couple_RequestSingleList(r=>
        {
            UIMessageMgr.ShowMsgWait(false);

            if (!string.IsNullOrEmpty(r.m_strError))
            {
                // A non-empty error string is used as a localization key.
                UIMessageMgr.ShowMessageTips(Localization.Get(r.m_strError));
            }
            else
            {
                List<UnityGMClient.CSinglesInfo> filterList = new List<UnityGMClient.CSinglesInfo>();

                for(int i=0; i<r.m_listSingles.Count; i++)               //过滤黑名单玩家
                {
                    if (!UnityGMClient.Network.Utility.CSingleton<ClientData.ClientFriend>.Singleton.IsInBlackList(r.m_listSingles[i].m_nRoleID))
                    {
                        filterList.Add(r.m_listSingles[i]);
                    }
                   
                }


                // Tests the unfiltered count, so if every player is blacklisted ShowList gets an
                // empty list and shows an empty scroll view rather than the image panel.
                if (r.m_listSingles.Count>0)
                {
                    ShowList(filterList);
                }
                else
                {
                    m_btnSayLove.SetActive(false);
                    m_scroll.gameObject.SetActive(false);
                    m_textureDabai.transform.parent.gameObject.SetActive(true);
                }
            }

        });
    }
    
    /// <summary>
    /// Pool of target widgets; it grows as needed and extra entries are hidden rather than
    /// destroyed.
    /// </summary>
    readonly List<UI_SearchLoverTargetWidget> m_widgets = new List<UI_SearchLoverTargetWidget>();

    /// <summary>
    /// 显示列表
    /// </summary>
    /// <param name="list"></param>
    void ShowList(List<UnityGMClient.CSinglesInfo> list)
    {
        m_btnSayLove.SetActive(false);
        m_scroll.gameObject.SetActive(true);

        // A null or empty list hides every pooled widget.
        if (list == null || list.Count < 1)
        {
            for (int i = 0; i < m_widgets.Count; i++)
            {
                m_widgets[i].Hide();
            }
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            var info = list[i];

            UI_SearchLoverTargetWidget widget;
            // Pooled widgets are reused first; for example with 3 pooled and 5 entries, widgets 0
            // to 2 are reused and 2 new ones are cloned from the template.
            if (i < m_widgets.Count)
                widget = m_widgets[i];
            else
            {
                widget = m_targetTemp.Instantiate(m_grid.transform);
                m_widgets.Add(widget);
            }

            widget.Show();
            // 目标玩家信息
            widget.Reset(info);
        }

        // Hides leftovers; for example with 5 pooled and 2 entries, widgets 2 to 4 are hidden.
        for (int i = list.Count; i < m_widgets.Count; i++)
        {
            m_widgets[i].Hide();
        }

        // Runs after widgets are activated so the grid lays out only visible entries and the
        // scroll starts at the top.
        m_grid.Reposition();
        m_scroll.ResetPosition();
    }
}
