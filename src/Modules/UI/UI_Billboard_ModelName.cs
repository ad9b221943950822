/*
 * Shows a model's floating name, optionally passed through a format string, and for NPCs an
 * exclamation or question mark icon and a repeating speech bubble. The NPC ID given to Show ties
 * the billboard to icon messages, and messages for other IDs are ignored. Speech runs on
 * MonoBehaviour.Invoke: Show schedules the first line after one second, then ShowNpcContent and
 * HideNpcContent schedule each other every four seconds. Each cancels any pending call of the
 * method it is about to schedule, so only one chain runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_Billboard_ModelName : MonoBehaviour
    {
        [SerializeField] private UILabel lbl_Name;
        [SerializeField] private GameObject obj_NpcWords;
        [SerializeField] private UILabel lbl_NpcWords;

        /// <summary>
        /// Zero stands for no NPC; ShowNpcContent then picks no line but still schedules the hide.
        /// </summary>
        private uint NPC_ID;
        void Awake()
        {
            Common.Messenger.Messenger<uint, eNPCTopIconState,bool>.AddListener("OnShowJapanNPCTopSprite", SetNpcTopSptiteState);
        }

        private void OnDestroy()
        {
            Common.Messenger.Messenger<uint, eNPCTopIconState, bool>.RemoveListener("OnShowJapanNPCTopSprite", SetNpcTopSptiteState);
        }

        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        private UIFollow3DPosition followPos;
        public UIFollow3DPosition FollowPos
        {
            get
            {
                if (followPos == null)
                {
                    followPos = cachedGameObject.GetComponent<UIFollow3DPosition>();
                    followPos.isAutoScale = true;
                }
                return followPos;
            }
            
        }

	    string formatStr;

	    [SerializeField]private UISprite m_TopSprite;

	    #region 头顶显示

	    /// <summary>
	    /// When formatStr is set, the name is passed to it as {0}; a null or empty formatStr shows
	    /// the name as given. The speech bubble starts only when HaveNPCWords is true.
	    /// </summary>
	    public void Show(string name, string formatStr, bool HaveNPCWords = false, uint npcID = 0)
        {
            NPC_ID = npcID;
            FollowPos.QuickUpdate();

	        this.formatStr = formatStr;
			
	        if (string.IsNullOrEmpty(formatStr))
            {
                lbl_Name.text = name;
            }
            else
            {
                lbl_Name.text = string.Format(formatStr, name);
            }
            cachedGameObject.SetActive(true);

            if (HaveNPCWords)
            {
                obj_NpcWords.SetActive(true);
                Invoke("ShowNpcContent", 1.0f);
            }
        }

        /// <summary>
        /// Applies only to this billboard's NPC. The none state hides the icon whatever isShow is;
        /// the other two states set the sprite and follow isShow.
        /// </summary>
        private void SetNpcTopSptiteState(uint npcID, eNPCTopIconState _state, bool isShow)
        {
            if (npcID == NPC_ID)
            {
                switch (_state)
                {
                    case eNPCTopIconState.none:
                        m_TopSprite.gameObject.SetActive(false);
                        break;
                    case eNPCTopIconState.Exclamationmark:
                        m_TopSprite.gameObject.SetActive(isShow);
                        m_TopSprite.spriteName = "sign_Exclamationmark";
                        break;
                    case eNPCTopIconState.Questionmark:
                        m_TopSprite.gameObject.SetActive(isShow);
                        m_TopSprite.spriteName = "sign_Questionmark";
                        break;
                }
            }
        }

	    #endregion

        #region NPC说的话
        /// <summary>
        /// Picks a random line among the config rows for this NPC; integer Random.Range excludes
        /// its upper bound, so index falls in 0..count-1. With no rows both counts are 0, Range
        /// returns 0, the bubble is hidden, and the early return schedules nothing more, which ends
        /// the cycle.
        /// </summary>
        private void ShowNpcContent()
        {
            if (NPC_ID != 0)
            {
                List<Item_t_home_npc> itemlist = Config_t_home_npc.Singleton.Array.Where(x => x.f_NpcID == NPC_ID).ToList();
                int chatCount = Config_t_home_npc.Singleton.Array.Where(x => x.f_NpcID == NPC_ID).ToList().Count;
                int index = UnityEngine.Random.Range(0, chatCount);
                if (index >= itemlist.Count)
                {
                    obj_NpcWords.SetActive(false);
                    return;
                }
                if (!lbl_NpcWords.transform.parent.gameObject.activeSelf)
                    lbl_NpcWords.transform.parent.gameObject.SetActive(true);
                lbl_NpcWords.text = itemlist[index].f_Chat;
            }
            // Cancelled first so that repeated calls leave exactly one pending hide.
            if (this.IsInvoking("HideNpcContent"))
            {
                this.CancelInvoke("HideNpcContent");
            }
            this.Invoke("HideNpcContent", 4);
        }

        /// <summary>
        /// Hides the bubble and schedules the next line in 4 s, keeping only one pending show.
        /// </summary>
        private void HideNpcContent()
        {
            if (lbl_NpcWords.transform.parent.gameObject.activeSelf)
                lbl_NpcWords.transform.parent.gameObject.SetActive(false);

            if (this.IsInvoking("ShowNpcContent"))
            {
                this.CancelInvoke("ShowNpcContent");
            }
            this.Invoke("ShowNpcContent", 4);
        }

        #endregion

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }

        public void SetActive(bool state)
        {
            cachedGameObject.SetActive(state);
        }
    }
}
