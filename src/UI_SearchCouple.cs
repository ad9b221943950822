/*
 * Search panel for single players: pressing the say-love button requests the singles list, drops
 * blacklisted roles and shows the rest as rows reused from a pool. An empty server reply shows the
 * image panel instead. Reset returns to the initial button-only state.
 */
using UnityEngine;
using UnityGMClient.Network.Utility;
using UnityGMClient;
using ClientData;
using Common;
using System.Collections.Generic;

public class UI_SearchCouple : MonoBehaviour
{
	[SerializeField]UIGrid m_grid;
	[SerializeField]UI_SearchLoverTargetWidget m_targetTemp;
	[SerializeField]UIScrollView m_scroll;
	
	[SerializeField]GameObject m_btnSayLove;
	[SerializeField]UITexture m_textureDabai;
	ImageAssetItem m_imageAsset;

	void Start()
	{
		UIEventListener.Get(m_btnSayLove).onClick = OnClickSayLove;
		m_imageAsset = new ImageAssetItem("UI_BG/", "dabai_xiaohuli_1", true, false);
		m_imageAsset.Load(() =>
		{
			m_textureDabai.mainTexture = m_imageAsset.TexObject;
		});
	}

	void OnDestroy()
	{
		if (m_imageAsset != null)
		{
			m_imageAsset.Destroy();
			m_imageAsset = null;
		}
	}

	public void Reset()
	{
		m_btnSayLove.SetActive(true);
		m_scroll.gameObject.SetActive(false);
		m_textureDabai.transform.parent.gameObject.SetActive(false);
	}

	void OnClickSayLove(GameObject go)
	{
		UIMessageMgr.ShowMsgWait(true);

		Common.AppInterface.ClientHandle.SendMsg_Couple_RequestSingleList(r =>
			{
				UIMessageMgr.ShowMsgWait(false);

				if (!string.IsNullOrEmpty(r.m_strError))
				{
					UIMessageMgr.ShowMessageTips(Localization.Get(r.m_strError));
					return;
				}

				List<CSinglesInfo> sList = new List<CSinglesInfo>();

				for (int i = 0; i < r.m_listSingles.Count; ++i)
				{
					if (CSingleton<ClientFriend>.Singleton.IsInBlackList(r.m_listSingles[i].m_nRoleID))
					{
						continue;
					}
					sList.Add(r.m_listSingles[i]);
				}

				// The test is on the server list, so if every entry was blacklisted ShowList
				// receives an empty list and shows an empty scroll view rather than the image.
				if (r.m_listSingles.Count > 0)
				{
					ShowList(sList);
				}
				else
				{
					m_btnSayLove.SetActive(false);
					m_scroll.gameObject.SetActive(false);
					m_textureDabai.transform.parent.gameObject.SetActive(true);
				}
			});
	}

	/// <summary>
	/// Pool of row widgets; grows when a list is longer than any before and is never shrunk,
	/// surplus rows being hidden.
	/// </summary>
	private List<UI_SearchLoverTargetWidget> m_widgets = new List<UI_SearchLoverTargetWidget>();

	/// <summary>
	/// Reuses pooled rows by index, clones m_targetTemp under the grid for extra ones, hides the
	/// rest, then repositions the grid and resets the scroll.
	/// </summary>
	void ShowList(List<CSinglesInfo> list)
	{
		m_btnSayLove.SetActive(false);
		m_scroll.gameObject.SetActive(true);

		if (list == null || list.Count < 1)
		{
			for (int i = 0; i < m_widgets.Count; ++i)
			{
				m_widgets[i].Hide();
			}
			return;
		}

		for (int i = 0; i < list.Count; ++i)
		{
			var config = list[i];

			UI_SearchLoverTargetWidget w;
			if (i < m_widgets.Count)
			{
				w = m_widgets[i];
			}
			else
			{
				w = m_targetTemp.Instantiate(m_grid.transform);
				m_widgets.Add(w);
			}

			w.Show();
			w.Reset(config);
		}

		for (int i = list.Count; i < m_widgets.Count; ++i)
		{
			m_widgets[i].Hide();
		}
		m_grid.Reposition();
		m_scroll.ResetPosition();
	}
}
