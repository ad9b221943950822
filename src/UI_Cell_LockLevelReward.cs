using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour yet.
/// </summary>
public class UI_Cell_LockLevelReward : MonoBehaviour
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
