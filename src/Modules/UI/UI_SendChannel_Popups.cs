/*
 * Drop-down list for picking the chat send channel. InitOnAwake builds one labeled cell per
 * channel, adding a fourth channel only when the player has a master, then hides the list. Each
 * cell's name is its channel index, which OnClickSelect parses and passes to the chat window.
 * While the list is enabled it listens to UICamera selection, and selecting anything other than
 * one of its cells closes it. Both closing paths reset the chat window's popup icon and its
 * isOpenHorn flag.
 */
namespace Modules.UI
{
	using UnityEngine;
	using System.Collections.Generic;
	using UnityGMClient.Network.Utility;
	using System;
	
	public class UI_SendChannel_Popups : MonoBehaviour {
		[SerializeField]
		private GameObject m_Prefab;
		[SerializeField]
		private GameObject m_CellParent;
		[SerializeField]
		private Transform m_Select;
		[SerializeField]
		private UISprite m_SpriteBG;
		[SerializeField]
		private float m_OffsetY = 30f;
		
		private GameObject m_Obj;
		private UI_ChatWnd m_ChatWnd;
		List<GameObject> m_ListObj = new List<GameObject>();
		
		public GameObject cachedGameObject
		{
			get
			{
				if(m_Obj == null)
				{
					m_Obj = base.gameObject;
				}
				
				return m_Obj;
			}
		}

        public void InitOnAwake(UI_ChatWnd chatWnd)
        {
            m_ChatWnd = chatWnd;
            List<string> listSendType = new List<string>();
            listSendType.Add(Localization.Get("Chat_SmallHorn"));
            listSendType.Add(Localization.Get("Chat_BigHorn"));
            listSendType.Add(Localization.Get("Chat_GroupHorn"));
            if (CSingleton<ClientData.ClientMaster>.Singleton.HasMaster)
            {
                listSendType.Add(Localization.Get("师门招募喇叭"));
            }
            int index = 0;
            // The loop runs backwards so the highest channel sits at y 0 and channel 0 at the top.
            // With 4 channels and the default offset of 30, channel 3 is at 0 and channel 0 at 90.
            for (int i = listSendType.Count - 1; i >= 0; i--)
            {
                GameObject go = NGUITools.AddChild(m_CellParent, m_Prefab);
                go.GetComponent<UILabel>().text = listSendType[i];
                // The cell name holds the channel index for OnClickSelect to parse back.
                go.name = i.ToString();
                UIEventListener.Get(go).onClick = OnClickSelect;
                m_ListObj.Add(go);
                go.transform.localPosition = new Vector3(0, index * m_OffsetY, 0);
                go.SetActive(true);
                index++;
            }
            cachedGameObject.SetActive(false);
            // The background grows by the span of the extra rows plus 10. With 4 channels and an
            // offset of 30 that is 100. The increase is added to the current height, so the method
            // is meant to run once.
            m_SpriteBG.height += (int)((listSendType.Count - 1) * m_OffsetY) + 10;
        }

        void OnEnable()
        {
            UICamera.onSelect += CameraOnSelect;
        }

        void OnDisable()
        {
            UICamera.onSelect -= CameraOnSelect;
        }

        private void CameraOnSelect(GameObject go, bool isSelect)
        {
            if (isSelect)
            {
                for (int i = 0, i_max = m_ListObj.Count; i < i_max; i++)
                {
                    // A cell's own clicks are handled by OnClickSelect, so selecting one of them
                    // must not close the list here.
                    if (go.Equals(m_ListObj[i]))
                    {
                        return;
                    }
                }
                m_ChatWnd.RefreshPopupsIcon(false);
                HideUI();
            }
        }

        private void OnClickSelect(GameObject go)
        {
            int index = int.Parse(go.name);
            // The selection marker is placed 2 units above the chosen cell.
            m_Select.localPosition = go.transform.localPosition + new Vector3(0, 2f, 0);
            m_ChatWnd.SetSendChannel(index);
            m_ChatWnd.RefreshPopupsIcon(false);
            HideUI();
        }

        public void ShowUI(int nowSelect)
        {
            string selectString = nowSelect.ToString();
            for (int i = 0, i_length = m_ListObj.Count; i < i_length; i++)
            {
                // If no cell matches nowSelect, the marker stays where it was.
                if (m_ListObj[i].name.Equals(selectString))
                {
                    m_Select.localPosition = m_ListObj[i].transform.localPosition + new Vector3(0, 2f, 0);
                    break;
                }
            }
            cachedGameObject.SetActive(true);
        }

        public void HideUI()
        {
            cachedGameObject.SetActive(false);
            m_ChatWnd.isOpenHorn = false;
        }
	}
}
