/*
 * Base for NGUI widgets: clones its own GameObject under a parent, destroys its GameObject, and
 * maps Show onto active state.
 */
using UnityEngine;

public class UI_BaseWidget : MonoBehaviour
{
	public T Instantiate<T>(Transform parent) where T : UI_BaseWidget
	{
		return NGUITools.AddChild(parent.gameObject, gameObject).GetComponent<T>();
	}

	public void Destroy()
	{
		Destroy(gameObject);
	}

	virtual public bool Show
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}
}
