/*
 * Popup for typing a new name for a clothing group. OnShowWnd loads the panel background and reads
 * the target group ID from the window data. Pressing OK rejects an empty name, a name containing
 * sensitive words, or one longer than NameLengthLimit. Otherwise it closes the popup and
 * broadcasts the group ID and name on "ClothGroupChangeName". Cancel only closes.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    public sealed class UI_ChangeClothGroupsNameWnd : UI_PopupWnd
    {
        [SerializeField]
        private UIInput inputName;
        [SerializeField]
        private UITexture uiTX;
        
        private Callback<string> clickOkCallback;
        private ImageAssetItem m_imageAsset;
        /// <summary>
        /// Set from the window data in OnShowWnd; if a show passes no data, the value from the
        /// previous show (initially 0) is kept.
        /// </summary>
        private byte groupID;
        /// <summary>
        /// Used both when the input is submitted and when OK validates the name.
        /// </summary>
        private int NameLengthLimit = 8;
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_cloth_groups_change_name;
        }

        protected override void Awake()
        {
            // Registers the submit handler before running the base Awake.
            EventDelegate.Add(inputName.onSubmit, OnSubmit);
            base.Awake();
        }

        private void OnSubmit()
        {
            // Rewrites the input through CommonFunc.GetStringByLength with the limit only on
            // submit; OK still checks the length on its own.
            inputName.value = CommonFunc.GetStringByLength(inputName.value, NameLengthLimit);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_imageAsset = new ImageAssetItem("CommonTex/", "panel_bg_new", false, false);
            m_imageAsset.Load(() =>
            {
                uiTX.mainTexture = m_imageAsset.TexObject;
            });
            if (wndData != null && wndData.ExData != null)
            {
                // Unboxing with a byte cast requires ExData to hold a boxed byte; a boxed int
                // would throw InvalidCastException.
                groupID = (byte)wndData.ExData;
            }
            inputName.defaultText = "";
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            string playName = inputName.value;
            string badWord = string.Empty;
            if (string.IsNullOrEmpty(playName))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("魔法装扮名称不能为空！"), null, null);
                return;
            }
            // The name is passed by ref, so the checker may change it; the reported word is
            // inserted into the tip.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref playName, out badWord))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), badWord));
                return;
            }
            // With the limit of 8, an 8-character name passes and a 9-character one is rejected.
            if (playName.Length > NameLengthLimit)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("昵称过长")); return;
            }
            CloseWnd();
            var currentWindow = new UI_MagicTransformationThemeWight();
            if (currentWindow != null)
            {
                currentWindow.GetCharLenght(NameLengthLimit);
            }
            // The broadcast is sent after CloseWnd, so the listener runs with the popup already
            // closing.
            Messenger<byte, string>.Broadcast("ClothGroupChangeName", groupID, playName);
        }

        protected override void OnClickCannel(GameObject go)
        {
            // Cancel broadcasts nothing, so no rename is requested.
            CloseWnd();
        }
    } 
}
