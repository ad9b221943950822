/*
 * Shows one courtyard task row. LoadTask fills the description, the progress text and up to three
 * reward cells chosen by gender, then shows one of the receive, finished or unfinished buttons
 * according to the quest state. Clicking receive shows a wait indicator and sends a submit request
 * for the stored quest's task id. The reply comes through the "SubmitQuestRes" messenger event,
 * which every live row hears, so OnGetRewardRes acts only when the reply's quest id matches this
 * row. LoadTask must run before the receive button is clicked, since quest is unset until then.
 */
using System.Collections.Generic;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using ClientData;
using Common;
using Common.Messenger;
using UnityGMClient.Network.Utility;

public class UI_Cell_CourtyardTask : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TaskDesc;
    [SerializeField]
    private UILabel m_DegreeOfCompletion;
    [SerializeField]
    private GameObject m_btn_receive;
    [SerializeField]
    private GameObject m_btn_switch;
    [SerializeField]
    private GameObject m_btn_finished;
    [SerializeField]
    private GameObject m_btn_unfinished;
    [SerializeField]
    private List<UI_Cell_CourtyardTask_reward> rewardCellList;
    /// <summary>
    /// Progress value as passed to LoadTask; it is shown in red only while the quest is not yet
    /// completed.
    /// </summary>
    private string recentDegree;
    private Item_t_quest quest;
    /// <summary>
    /// Kept so OnGetRewardRes can pick the male or female reward string when the reward arrives.
    /// </summary>
    Sex_Type gender;

    private void Awake()
    {
        UIEventListener.Get(m_btn_receive).onClick = OnClickReceive;
        UIEventListener.Get(m_btn_switch).onClick = OnClickSwitch;

        // Every row subscribes to the same event; the handler filters replies by quest id. The
        // listener is removed in OnDestroy.
        Messenger<GameMsg_S2C_SubmitQuestRes>.AddListener("SubmitQuestRes", OnGetRewardRes);
    }
   

    private void OnClickReceive(GameObject go)
    {
        Debug.Log("btn receive is clicked");

        UIMessageMgr.ShowMsgWait(true);

        // The wait indicator shown above is hidden again in OnGetRewardRes, whatever the reply
        // code.
        CSingleton<ClientTask>.Singleton.SendMsgSubmitQuest(quest.f_TaskId);
    }

    private void OnClickSwitch(GameObject go)
    {
        Debug.Log("btn switch is clicked");
    }

    /// <summary>
    /// 加载任务
    /// </summary>
    public void LoadTask(Item_t_quest quest, Sex_Type gender, string value, Modules.UI.UI_CourtyardTaskWnd.TaskStyle style, eQuestState state)
    {
        this.quest = quest;
        this.gender = gender;
        recentDegree = value;
        List<RewardItemElem> itemList;

        // An unrecognised gender yields an empty list, so every reward cell is hidden below.
        switch (gender)
        {

            case Sex_Type.Boy:
                itemList = quest.MaleReward;
                break;
            case Sex_Type.Girl:
                itemList = quest.FemaleReward;
                break;
            default:
                itemList = new List<RewardItemElem>();
                Debug.LogError("UNKNOW GENDER");
                break;
        }
        // At most three reward slots are filled; with fewer than three, the remaining cells are
        // hidden.
        for (int i = 0; i < rewardCellList.Count; i++)
        {
            rewardCellList[i].gameObject.SetActive(i < itemList.Count && i < 3);
        }
        // Both branches fill the first min(count, 3) cells; for example 5 rewards fill cells 0 to
        // 2. rewardCellList needs at least that many entries or the indexing throws.
        if (itemList.Count > 3)
        {
            for (int i = 0; i < 3; i++)
            {
                rewardCellList[i].icon.SetMainTexture("ItemIcon",Config_t_item.Singleton.GetConfig(itemList[i].m_nItemID).f_IconName,true,false,false);
                rewardCellList[i].rewardAmount.text = "X" + itemList[i].m_nCount.ToString();
            }
        }
        else
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                rewardCellList[i].icon.SetMainTexture("ItemIcon", Config_t_item.Singleton.GetConfig(itemList[i].m_nItemID).f_IconName, true, false, false);
                rewardCellList[i].rewardAmount.text = "X" + itemList[i].m_nCount.ToString();
            }
        }
        m_TaskDesc.text = quest.f_Describe;
        // Completed and HasReward both show the full target over itself, for example "10/10".
        // Completed still awaits collection and shows receive; HasReward shows finished.
        if (state == eQuestState.eQuestState_Completed || state== eQuestState.eQuestState_HasReward)
        {
            m_DegreeOfCompletion.text = quest.f_Value.ToString() + "/" + quest.f_Value.ToString();

            if(state ==  eQuestState.eQuestState_Completed)
            {
                m_btn_unfinished.SetActive(false);
                m_btn_finished.SetActive(false);
                m_btn_receive.SetActive(true);
            }
            else
            {
                m_btn_unfinished.SetActive(false);
                m_btn_finished.SetActive(true);
                m_btn_receive.SetActive(false);
            }
            
        }
        else
        {
            // The [FF7474]...[-] markup colours only the current value; for example value "3" with
            // f_Value 10 shows a red 3 followed by "/10".
            m_DegreeOfCompletion.text = "[FF7474]" + recentDegree+ "[-]" + "/" +quest.f_Value.ToString(); 
            m_btn_unfinished.SetActive(true);
            m_btn_receive.SetActive(false);
            m_btn_finished.SetActive(false);
        }
        
    }

    /// <summary>
    /// 处理领奖
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetRewardRes(GameMsg_S2C_SubmitQuestRes msg)
    {
       
        // Hidden before the code check, so it also clears when the request fails.
        UIMessageMgr.ShowMsgWait(false);
        if (msg.m_nMsgCode == 0)
        {
            if (quest.f_TaskId == msg.m_nQuestID)
            {
               
                // The quest is reloaded from config and its reward string is parsed again; Boy
                // takes the male string and any other gender the female one.
                quest =Config_t_quest.Singleton.GetConfig(msg.m_nQuestID);
                List<RewardItemElem> itemList  = GameHelper.ParseRewardItems(gender == Sex_Type.Boy ? quest.f_MaleReward : quest.f_FemaleReward);
               
                m_btn_receive.SetActive(false);
                m_btn_finished.SetActive(true);
               
                // Opens the reward popup with the parsed items.
                UIManager.ShowUISync(UIFlag.ui_item_reward,UIFlag.none, itemList,UIFlag.none);
            }
           
           
        }
        else
        {
            // A nonzero code is shown through the localization entry keyed by the code's number.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()));
        }

    }

    private void OnDestroy()
    {
        // Mirrors the AddListener in Awake, so a destroyed row gets no more replies.
        Messenger<GameMsg_S2C_SubmitQuestRes>.RemoveListener("SubmitQuestRes", OnGetRewardRes);
    }

}
