using UnityEngine;
using ClientData;

/// <summary>
/// Placeholder component with no behaviour yet.
/// </summary>
public class UI_NoticeCtrl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
