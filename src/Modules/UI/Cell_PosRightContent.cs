using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One right in the post editor: its name and a tick that a click turns on or off; it starts
    /// ticked when the post's rights hold its bit.
    /// </summary>
    public class Cell_PosRightContent : MonoBehaviour
    {
        [SerializeField]
        private UILabel nameLbl;
        [SerializeField]
        private GameObject selectSpr;

        public bool isSelect;

        private GameObject mGameObject;
        public GameObject CachedGameObject
        {
            get
            {
                if (mGameObject == null)
                {
                    mGameObject = gameObject;
                }
                return mGameObject;
            }
        }

        private void Awake()
        {
            UIEventListener.Get(CachedGameObject).onClick = OnClickCell;
        }

        public void InitItem(ePosJurisdiction right, uint rightNum)
        {
            nameLbl.text = Localization.Get(right.ToString());
            isSelect = (rightNum & (1u << (int)right)) != 0;
            selectSpr.SetActive(isSelect);
            CachedGameObject.SetActive(true);
        }

        private void OnClickCell(GameObject go)
        {
            isSelect = !isSelect;
            selectSpr.SetActive(isSelect);
        }
    }
}
