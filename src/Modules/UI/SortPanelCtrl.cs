/*
 * Drop-down sort menu. On Start, six labels get localized captions and all share one click
 * handler. That handler maps the clicked label's GameObject to a ClientData.MusicSortType. It
 * passes the label's current text and that type to selectedWayCallback when one is set, then hides
 * the panel. Show toggles visibility, so calling it twice in a row closes the panel again.
 */
using UnityEngine;
using Modules.UI;

namespace Modules.UI
{
    public class SortPanelCtrl : MonoBehaviour
    {
        /// <summary>
        /// Backing field for cachedGameObject, filled on first access.
        /// </summary>
        private GameObject mGo;

        [SerializeField]
        UILabel SortDefaultLabel;

        [SerializeField]
        UILabel SortBPMUpLabel;

        [SerializeField]
        UILabel SortStarUpLabel;

        [SerializeField]
        UILabel SortSingerLabel;

        [SerializeField]
        UILabel SortBPMDownLabel;

        [SerializeField]
        UILabel SortStarDownLabel;

        /// <summary>
        /// Receives the displayed caption of the chosen label and its matching sort type; the
        /// panel's owner assigns it.
        /// </summary>
        public delegate void SelectedWayCallback(string sortWayName, ClientData.MusicSortType sortType);
        public SelectedWayCallback selectedWayCallback;

        private GameObject cachedGameObject
        {
            get
            {
                if (mGo == null)
                {
                    mGo = this.gameObject;
                }
                return mGo;
            }
        }

        // Use this for initialization
        void Start()
        {
            // The captions come from localization keys, so the text later passed to
            // selectedWayCallback is the localized caption, not the key.
            SortDefaultLabel.text = Localization.Get("默认排序");
            SortBPMUpLabel.text = Localization.Get("BPM升序");
            SortStarUpLabel.text = Localization.Get("难度升序");
            SortSingerLabel.text = Localization.Get("歌手排序");
            SortBPMDownLabel.text = Localization.Get("BPM降序");
            SortStarDownLabel.text = Localization.Get("难度降序");

            // All six labels route to one handler, which tells them apart by comparing GameObject
            // references.
            UIEventListener.Get(SortDefaultLabel.cachedGameObject).onClick = OnClickSortWay;
            UIEventListener.Get(SortBPMUpLabel.cachedGameObject).onClick = OnClickSortWay;
            UIEventListener.Get(SortStarUpLabel.cachedGameObject).onClick = OnClickSortWay;
            UIEventListener.Get(SortSingerLabel.cachedGameObject).onClick = OnClickSortWay;
            UIEventListener.Get(SortBPMDownLabel.cachedGameObject).onClick = OnClickSortWay;
            UIEventListener.Get(SortStarDownLabel.cachedGameObject).onClick = OnClickSortWay;
        }

        /// <summary>
        /// Works as a toggle: an active panel is hidden and an inactive one is shown.
        /// </summary>
        public void Show()
        {
            if (this.cachedGameObject.activeSelf)
            {
                this.cachedGameObject.SetActive(false);
            }
            else
            {
                this.cachedGameObject.SetActive(true);
            }
        }

        void OnClickSortWay(GameObject go)
        {
            // Min stays as the value when go matches none of the six labels, and it is still
            // passed to the callback in that case.
            ClientData.MusicSortType type = ClientData.MusicSortType.Min;
            if (go == SortDefaultLabel.cachedGameObject)
            {
                type = ClientData.MusicSortType.Default;
            }
            else if (go == SortBPMUpLabel.cachedGameObject)
            {
                type = ClientData.MusicSortType.BMPUp;
            }
            else if (go == SortStarUpLabel.cachedGameObject)
            {
                type = ClientData.MusicSortType.StarUp;
            }
            else if (go == SortSingerLabel.cachedGameObject)
            {
                type = ClientData.MusicSortType.Singer;
            }
            else if (go == SortBPMDownLabel.cachedGameObject)
            {
                type = ClientData.MusicSortType.BMPDown;
            }
            else if (go == SortStarDownLabel.cachedGameObject)
            {
                type = ClientData.MusicSortType.StarDown;
            }
            // The callback is optional; with none set, a click only closes the panel.
            if (selectedWayCallback != null)
            {
                // Reads the caption from the clicked object's own UILabel. For example, a click on
                // SortBPMDownLabel sends its localized caption together with BMPDown.
                selectedWayCallback(go.GetComponent<UILabel>().text, type);
            }
            // The panel closes after every pick, whether or not a callback ran.
            this.cachedGameObject.SetActive(false);
        }
    }
}
