using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The mall's sort-order popup. Each label's index in cellRoot is the eMallGoodsSortType it
    /// picks; a new pick re-sorts the mall window's goods.
    /// </summary>
    public class UI_Popup_MallFiltrate : MonoBehaviour
    {
        [SerializeField] private GameObject btn_Filtrate;
        [SerializeField] private GameObject btn_Close;
        [SerializeField] private UILabel lblCurrnetChoose;
        [SerializeField] private GameObject root;
        [SerializeField] private Transform cellRoot;
        [SerializeField] private Transform chooseSp;

        private static readonly string[] ContentText =
        {
            "默认排序", "打折优先", "钻石优先", "点券优先", "金币优先", "价格由高到低", "价格由低到高",
        };

        private UILabel[] lblCell;

        void Start()
        {
            UIEventListener.Get(btn_Filtrate).onClick = OnClickOpen;
            UIEventListener.Get(btn_Close).onClick = OnClickClose;

            lblCell = cellRoot.GetComponentsInChildren<UILabel>();
            for (int i = 0; i < lblCell.Length && i < ContentText.Length; i++)
            {
                lblCell[i].name = i.ToString();
                lblCell[i].text = Localization.Get(ContentText[i]);
                UIEventListener.Get(lblCell[i].cachedGameObject).onClick = OnClickChooseOne;
            }
            ShowChoose((int)ClientMall.Singleton.CurrentSortType);
            root.SetActive(false);
        }

        /// <summary>Shows or hides the filter button; either way the open list closes.</summary>
        public void SetMallFiltrateActive(bool isActive)
        {
            root.SetActive(false);
            btn_Filtrate.SetActive(isActive);
        }

        void OnClickOpen(GameObject go)
        {
            root.SetActive(true);
        }

        void OnClickClose(GameObject go)
        {
            root.SetActive(false);
        }

        void OnClickChooseOne(GameObject go)
        {
            int i = int.Parse(go.name);
            ShowChoose(i);
            if ((int)ClientMall.Singleton.CurrentSortType != i)
            {
                ClientMall.Singleton.CurrentSortType = (eMallGoodsSortType)i;
                UI_MallWnd mallWnd = UIManager.GetUIWnd(UIFlag.ui_mall) as UI_MallWnd;
                if (mallWnd != null)
                {
                    mallWnd.ShowGoodsBySort();
                }
            }
            OnClickClose(null);
        }

        void ShowChoose(int index)
        {
            lblCurrnetChoose.text = Localization.Get(ContentText[index]);
            if (index < lblCell.Length)
            {
                chooseSp.position = lblCell[index].cachedTransform.position;
            }
        }
    }
}
