using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 偶遇结果: what a meet came to, lovers or friends, shown over the come-across window.
    /// </summary>
    public class UI_ComeAcrossResWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private GameObject coupleNode;
        [SerializeField] private GameObject friendNode;

        /// <summary>res is an EMeetRes value.</summary>
        public static void Create(int res)
        {
            UIManager.ShowUISync(UIFlag.ui_come_across, UIFlag.ui_come_across_res, UIFlag.none, false, res);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_come_across_res;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            EMeetRes res = (EMeetRes)(int)wndData.ExData;
            coupleNode.SetActive(res == EMeetRes.EMeetRes_BeCouple);
            friendNode.SetActive(res == EMeetRes.EMeetRes_BeFriend);
        }

        private void OnClickCloseBtn(GameObject go)
        {
            Close();
        }
    }
}
