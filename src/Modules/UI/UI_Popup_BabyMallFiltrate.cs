/*
 * Drives the sort picker in the baby mall. Start builds a shared table of localized sort names,
 * gives each option label its index as its name, marks the current sort type and hides the
 * dropdown. Picking an option updates the label and marker. Only when the sort type changes does
 * it store the new type in ClientMall and ask the open baby mall window to re-show its goods. The
 * option labels, ContentText and eMallGoodsSortType must stay in the same order, since one index
 * is used for all three.
 */
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Popup_BabyMallFiltrate : MonoBehaviour
    {
        #region Member
        [SerializeField]private GameObject btn_Filtrate;
        [SerializeField]private GameObject btn_Close;
        [SerializeField]private UILabel lblCurrnetChoose;
        [SerializeField]private GameObject root;
        [SerializeField]private Transform cellRoot;
        [SerializeField]private Transform chooseSp;
        [SerializeField]private Transform tweenRoot;
        private UILabel[] lblCell;
        private UITweener[] tweens;

        /// <summary>
        /// Static, so it is built once and shared by every picker instance.
        /// </summary>
        private static string[] ContentText;
        #endregion
    
        #region System


        void Start()
        {
            if(ContentText == null)
            {
                // Entry order matches eMallGoodsSortType values, because CurrentSortType is cast
                // to int to index this table.
                ContentText = new string[]
                {
                Localization.Get("默认排序"),
                Localization.Get("打折优先"),
                Localization.Get("钻石优先"),
                Localization.Get("点券优先"),
                Localization.Get("金币优先"),
                Localization.Get("价格由高到低"),
                Localization.Get("价格由低到高"),
                };
            }

            UIEventListener.Get(btn_Filtrate).onClick = OnClickOpen;
            UIEventListener.Get(btn_Close).onClick = OnClickClose;

            if (lblCell == null)
            {
                // Each label is named by its index so OnClickChooseOne can parse the choice back
                // from go.name; there must be no more labels than ContentText entries.
                lblCell = cellRoot.GetComponentsInChildren<UILabel>();
                for (int i = 0; i < lblCell.Length; i++)
                {
                    lblCell[i].name = i.ToString();
                    UIEventListener.Get(lblCell[i].cachedGameObject).onClick = OnClickChooseOne;
                    lblCell[i].text = Localization.Get(ContentText[i]);
                }
            }

            int index = (int) ClientMall.Singleton.CurrentSortType;
            lblCurrnetChoose.text = Localization.Get(ContentText[index]);
            chooseSp.position = lblCell[index].cachedTransform.position;

            // Tweens start disabled and are replayed from the beginning each time the dropdown
            // opens.
            tweens = tweenRoot.GetComponents<UITweener>();
            for (int cnt = 0; cnt < tweens.Length; cnt++)
            {
                tweens[cnt].enabled = false;
            }
            root.SetActive(false);
        }
        #endregion

        #region public Method
        /// <summary>
        /// Always closes an open dropdown first, then changes the button only when its state
        /// differs from isActive.
        /// </summary>
        public void SetMallFiltrateActive(bool isActive)
        {
            if (root.activeSelf)
            {
                root.SetActive(false);
            }
            if (isActive && !btn_Filtrate.activeSelf)
            {
                btn_Filtrate.SetActive(isActive);
                return;
            }

            if (!isActive && btn_Filtrate.activeSelf)
            {
                btn_Filtrate.SetActive(isActive);
            }
        }
        #endregion

        #region UI Event
        public void OnClickOpen(GameObject go)
        {
            root.SetActive(true);
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].ResetToBeginning();
                tweens[i].PlayForward();
            }
        }
        
        public void OnClickClose(GameObject go)
        {
            root.SetActive(false);
        }

        void OnClickChooseOne(GameObject go)
        {
            int i = int.Parse(go.name);
            lblCurrnetChoose.text = Localization.Get(ContentText[i]);
            chooseSp.position = lblCell[i].cachedTransform.position;
            // Choosing the current sort type only closes the dropdown, without re-sorting.
            if ((int) ClientMall.Singleton.CurrentSortType != i)
            {
                ClientMall.Singleton.CurrentSortType = (eMallGoodsSortType) i;
                var babyMallWnd = UIManager.GetUIWnd(UIFlag.ui_baby_mall) as UI_BabyMallWnd;
                if (babyMallWnd != null)
                {
                    babyMallWnd.ShowGoodsBySort();
                }
            }
            
            OnClickClose(null);
        }
        #endregion
    }
}
