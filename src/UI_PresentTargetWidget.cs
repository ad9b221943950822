/*
 * Name entry for picking a present recipient: Reset stores the friend, colours the name by sex and
 * shows the background when selected; clicking the name passes the widget to the callback given to
 * Reset.
 */
using ClientData;
using UnityEngine;

public class UI_PresentTargetWidget : MonoBehaviour
{
	static Color32 GirlColor = new Color32(255, 70, 144, 255);
	static Color32 BoyColor = Color.black;

	[SerializeField]UILabel m_labelName;
	[SerializeField]GameObject m_bg;

	FriendInfo m_data;

	System.Action<UI_PresentTargetWidget> m_onClick;

	public FriendInfo Data
	{
		get
		{
			return m_data;
		}
	}

	public static UI_PresentTargetWidget Instantiate(GameObject obj , Transform parent)
	{
		GameObject go = GameObject.Instantiate<GameObject>(obj);
		go.transform.parent = parent;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		return go.GetComponent<UI_PresentTargetWidget>();
	}

	/// <summary>
	/// ST_MAN gets black text; every other sex value gets the pink colour.
	/// </summary>
	public static void ResetNameLabel(UILabel label, string name, Sex_Type sex)
	{
		label.text = string.Format("{0}", name);
		label.color = (sex == Sex_Type.ST_MAN ? BoyColor : GirlColor);
	}

	void Start()
	{
		UIEventListener.Get(m_labelName.gameObject).onClick = OnClickObj;
	}

	public void Reset(FriendInfo data, bool selected, System.Action<UI_PresentTargetWidget> onClick)
	{
		m_data = data;
		m_onClick = onClick;
		ResetNameLabel(m_labelName, data.Name, data.Sex);
		m_bg.SetActive(selected);
	}

	void OnClickObj(GameObject go)
	{
		m_onClick(this);
	}
}
