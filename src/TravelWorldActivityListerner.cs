/*
 * Shows a count of travel-world activities on a plane button, and when the button is clicked opens
 * the travel-world window at the index that Init stored.
 */
using Modules.UI;
using UnityEngine;

public class TravelWorldActivityListerner : MonoBehaviour {

    [SerializeField]
    private UISprite luckPaper;
    [SerializeField]
    private UISprite loveMail;
    [SerializeField]
    private UIWidget mail;
    [SerializeField]
    private GameObject BtnPlane;
    [SerializeField]
    private UILabel ActivitiesCount;
    private float luckPaperWidth;
    private float loveMailWidth;
    private float mailWidth;
    public static string Str_UpdatePlanePos = "Str_UpdatePlanePos";
    /// <summary>
    /// Set by Init and passed to the travel-world window on click. It stays 0 if the button is
    /// clicked before Init runs.
    /// </summary>
    private int firstOpenIndex;
    // Use this for initialization
    void Start()
    {
        luckPaperWidth = luckPaper.width;
        loveMailWidth  = loveMail.width;
        mailWidth      = mail.width;
        UIEventListener.Get(BtnPlane).onClick = OnBtnPlaneClick;
    }

    public void Init(int activityCount, int firstOpenIndex) {
        this.firstOpenIndex = firstOpenIndex;
        ActivitiesCount.text = activityCount.ToString();
    }
    private void OnBtnPlaneClick(GameObject go)
    {
        UIManager.ShowUISync(UIFlag.ui_travel_world, firstOpenIndex);
    }
}
