/*
 * Shows a currency icon and amount on the sacrifice screen, using a small data holder for the
 * values.
 */
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Carries the currency type and amount for one money display.
    /// </summary>
    public class GodPrayMoneyExtend
    {
        public MallCurrencyType currencyType;

        public int count;
    }

    /// <summary>
    /// 祭祀界面 钱显示效果
    /// </summary>
    public class GodPrayMoneyCtrl : MonoBehaviour
    {
        /// <summary>
        /// sprite
        /// </summary>
        [SerializeField]
        private UISprite moneySpr;

        /// <summary>
        /// label
        /// </summary>
        [SerializeField]
        private UILabel moneyCountLbl;

        #region ========================== Private Variables ==========================
        private GameObject obj;
        #endregion

        #region ========================== Private Properties =========================

        public GameObject cachedGameObject
        {
            get
            {
                if(null == obj)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        #endregion

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="data"></param>
        public void Show(GodPrayMoneyExtend data)
        {
            // Null data leaves the widget untouched, including its active state. Otherwise the
            // icon is looked up by currency type, the count is written and the widget is shown.
            if (data != null)
            {
                moneySpr.spriteName = CommonClass.GetCurrencySpriteName(data.currencyType);
                moneyCountLbl.text = data.count.ToString();
                NGUITools.SetActive(cachedGameObject, true);
            }
        }


    }
}
