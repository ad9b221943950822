/*
 * Displays one record entry in a list and forwards clicks to a handler. Show stores the handler
 * and a times value. A times of 100 shows the empty-record label. Any other value shows the
 * multiplier and the diamonds it yields, based on the recharge entry named by the first rebate
 * config row. The first entry (index 0) selects itself on show through the same click path. Reset
 * swaps the selection sprite.
 */
using Common.Messenger;
using ClientData;
using System;
using System.Linq;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SongZITreaSure_Item : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_ChooseObj;
        [SerializeField]
        private GameObject m_Obj_Record;
        [SerializeField]
        private UILabel m_Obj_NoRecord;
        [SerializeField]
        private UILabel m_LabelOrder;
        [SerializeField]
        private UILabel m_LabelDouble;
        [SerializeField]
        private UILabel m_LabelGemCount;

        /// <summary>
        /// Set by Show; clicks that arrive before the first Show are ignored because it is still
        /// null.
        /// </summary>
        private IHandler m_handler;
        private GameObject m_Obj;
        public uint CurTimes;
        public interface IHandler
        {
            void OnClickSelf(UI_Cell_SongZITreaSure_Item w);
        }

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }

                return m_Obj;
            }
        }

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        private void OnClickSelf(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnClickSelf(this);
            }
        }

        /// <summary>
        /// true gives the "btn2" sprite and false gives "btn1"; the caller decides which cell
        /// counts as selected.
        /// </summary>
        public void Reset(bool isSelect)
        {
            if (isSelect)
            {                
                m_ChooseObj.GetComponent<UISprite>().spriteName = "btn2";
                return;
            }
            m_ChooseObj.GetComponent<UISprite>().spriteName = "btn1";
        }

        void OnDestroy()
        {

        }

        public void Show(IHandler handler,uint times, int index)
        {
            m_handler = handler;
            CurTimes = times;
            uint f_RechargeID = Config_t_rebate_config.Singleton.Array[0].f_RechargeID;
            var _config = Config_t_Recharge.Singleton.Array.FirstOrDefault(c => c.f_ID == f_RechargeID);
            //记录
            string recordstr = Localization.Get("记录{0}");
            m_LabelOrder.text = string.Format(recordstr,(index + 1));
            // 100 is treated as the no-record value, so only the placeholder label is shown and no
            // multiplier is computed.
            if (times == 100)
            {
                m_Obj_NoRecord.cachedGameObject.SetActive(true);
                m_Obj_Record.SetActive(false);
            }
            else
            {
                m_Obj_NoRecord.cachedGameObject.SetActive(false); 
                m_Obj_Record.SetActive(true);
                // times is in hundredths: 150 becomes 1.5, and 12345 becomes 123.45 after rounding
                // to two decimals.
                double _times = Math.Round(times / 100.0,2);
                m_LabelDouble.text = _times.ToString();
                string diamondsstr = Localization.Get("获得钻石数：{0}"); 
                // Rounds up: a multiplier of 1.5 with 60 recharge diamonds reads 90, and 1.25 with
                // 7 (8.75) reads 9.
                m_LabelGemCount.text = string.Format(diamondsstr, (Math.Ceiling(_times * _config.f_RechargeDiamonds)).ToString());
            }            
            // Auto-selects the first record, so the handler receives a selection without a user
            // click.
            if (index == 0)
            {
                OnClickSelf(cachedGameObject);
            }
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }
    }
}
