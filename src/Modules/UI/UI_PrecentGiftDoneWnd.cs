/*
 * Shows the result of a sent gift. It plays the present's effect, fetches the sender's and then
 * the receiver's profile, loads their head photos and frames, and writes a colored line naming
 * both players and the gift. ResetShowUI takes a Content, removes any effect left from an earlier
 * showing and starts the ResetAsync coroutine. ResetAsync waits for each "GetOtherRoleInfo" reply
 * in turn, because both requests answer under that one message name. ClearRoleIcons releases the
 * loaded icon assets and textures, and OnDisable calls it along with tearing down the effect.
 */
using UnityEngine;
using System.Collections;
using Common;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_PrecentGiftDoneWnd : UI_VagueBackgroundWnd
    {
        /// <summary>
        /// Payload read from UIWndData.ExData when the window opens; the present row is resolved
        /// once, at construction.
        /// </summary>
        public class Content
        {
            public uint SenderId;
            public uint ReceiverId;
            public Item_t_present Present;
            public uint Count;

            public Content(uint senderId, uint receiverId, uint presentID, uint count)
            {
                SenderId = senderId;
                ReceiverId = receiverId;
                // Present is the first config row whose f_PresentId equals presentID, or null when
                // no row matches.
                Present = System.Array.Find(Config_t_present.Singleton.Array, (p) => { return p.f_PresentId == presentID; });
                Count = count;
            }
        }

        [SerializeField]
        UILabel m_giftCount;
        [SerializeField]
        UILabel m_content;
        [SerializeField]
        UITexture m_fromIcon;
        [SerializeField]
        UITexture m_toIcon;
        [SerializeField]
        UITexture m_fromFrame;
        [SerializeField]
        UITexture m_toFrame;

        [SerializeField]
        Transform m_effectParent;

        EffectAssetItem m_effectItem = null;
        GameObject m_effectObj = null;
        ImageAssetItem m_fromIconAsset;
        ImageAssetItem m_toIconAsset;

        Content data;

        ClientData.OtherPlayerInfo m_senderInfo;
        ClientData.OtherPlayerInfo m_receiverInfo;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_present_gift_done; }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ResetShowUI((Content)wndData.ExData);
        }

        public void ResetShowUI(Content exData)
        {
            data = exData;
            // The count label appears only for two or more gifts: Count 3 shows "x 3", and Count 1
            // hides the label.
            m_giftCount.gameObject.SetActive(data.Count > 1);

            if (data.Count > 1)
            {
                m_giftCount.text = "x " + data.Count.ToString();

            }

            string effectName = data.Present.f_EffectsResources;
            // When the config leaves the effect resource empty, a fixed default effect name is
            // used.
            if (string.IsNullOrEmpty(effectName))
            {
                effectName = "Liwu_bangbangtang";
            }

            // Releases the previous showing's effect item and instance first, so only one effect
            // sits under m_effectParent.
            if (m_effectItem != null)
            {
                m_effectItem.Destroy();
                m_effectItem = null;
            }

            if (m_effectObj)
            {
                GameObject.Destroy(m_effectObj);
                m_effectObj = null;
            }

            m_effectItem = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Liwu, effectName);
            // Once the prefab loads, the instance is parented and reset to the parent's origin at
            // unit scale.
            m_effectItem.Load(() =>
            {
                m_effectObj = GameObject.Instantiate(m_effectItem.Prefab) as GameObject;
                m_effectObj.transform.parent = m_effectParent;
                m_effectObj.transform.localPosition = Vector3.zero;
                m_effectObj.transform.localScale = Vector3.one;
            });

            // The coroutine runs on GameDefine.Mono rather than on this window.
            GameDefine.Mono.StartCoroutine(ResetAsync());
        }

        private IEnumerator ResetAsync()
        {
            // The wait indicator stays up until both players are resolved, and old icons are
            // cleared so the previous pair's images never show.
            UIMessageMgr.ShowMsgWait(true);
            ClearRoleIcons();

            gettedSenderData = false;
            // The sender listener is registered before the request and removes itself on the first
            // reply. The loop yields one frame at a time until the sender's photo callback sets
            // the flag, so the wait also covers the photo load.
            Common.Messenger.Messenger<ClientData.OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetSenderInfoRes);
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(data.SenderId);
            while (!gettedSenderData)
                yield return null;

            // The receiver request is sent only after the sender is done, so each
            // "GetOtherRoleInfo" reply reaches exactly one handler.
            gettedReceiverData = false;
            Common.Messenger.Messenger<ClientData.OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetReceiverInfoRes);
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(data.ReceiverId);
            while (!gettedReceiverData)
                yield return null;
            // NGUI color markup: Boy names are wrapped in blue and any other sex in pink, and
            // "[-]" ends the color.
            string lebalSenderName = m_senderInfo.RoleSex == Sex_Type.Boy ? "[3ba5ff]{0}[-]" : "[ff458b]{0}[-]";
            lebalSenderName = string.Format(lebalSenderName, m_senderInfo.Name);
            string lebalRecevierName = m_receiverInfo.RoleSex == Sex_Type.Boy ? "[3ba5ff]{0}[-]" : "[ff458b]{0}[-]";
            lebalRecevierName = string.Format(lebalRecevierName, m_receiverInfo.Name);
            // The localized template gets the sender label, the receiver label and the gift name
            // as its three format arguments, in that order.
            m_content.text = string.Format(Localization.Get("Custom.12"), lebalSenderName, lebalRecevierName, UI_CellGiftItem.GetGiftName(data.Present));

            UIMessageMgr.ShowMsgWait(false);
        }

        private bool gettedSenderData = false;
        private void OnGetSenderInfoRes(ClientData.OtherPlayerInfo info)
        {
            // Unsubscribing first keeps the later receiver reply from reaching this handler.
            Common.Messenger.Messenger<ClientData.OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetSenderInfoRes);
            m_senderInfo = info;

            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, data.SenderId, info.RoleSex, (PhotoItem _data) =>
            {
                m_fromIcon.mainTexture = _data.texture;
                gettedSenderData = true;
            });
            string frameName = ItemCommonDef.GetPlayerFrameName(m_senderInfo.HeadFrame);
            m_fromIconAsset = new ImageAssetItem("ItemIcon/", frameName);
            m_fromIconAsset.Load(() =>
            {
                // The frame texture is set only if the slot is still empty. The frame load is not
                // awaited by ResetAsync.
                if (m_fromFrame.mainTexture == null)
                    m_fromFrame.mainTexture = m_fromIconAsset.TexObject;
            });
        }

        private bool gettedReceiverData = false;
        private void OnGetReceiverInfoRes(ClientData.OtherPlayerInfo info)
        {
            Common.Messenger.Messenger<ClientData.OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetReceiverInfoRes);
            m_receiverInfo = info;

            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, data.ReceiverId, info.RoleSex, (PhotoItem _data) =>
            {
                m_toIcon.mainTexture = _data.texture;
                gettedReceiverData = true;
            });
            string frameName = ItemCommonDef.GetPlayerFrameName(m_receiverInfo.HeadFrame);
            m_toIconAsset = new ImageAssetItem("ItemIcon/", frameName);
            m_toIconAsset.Load(() =>
            {
                if (m_toFrame.mainTexture == null)
                    m_toFrame.mainTexture = m_toIconAsset.TexObject;
            });
        }

        /// <summary>
        /// Unity calls this when the window is disabled; it frees the effect and the role images
        /// the same way ResetShowUI and ResetAsync do.
        /// </summary>
        private void OnDisable()
        {
            if (m_effectItem != null)
            {
                m_effectItem.Destroy();
                m_effectItem = null;
            }

            if (m_effectObj)
            {
                GameObject.Destroy(m_effectObj);
                m_effectObj = null;
            }
            ClearRoleIcons();
        }

        /// <summary>
        /// Destroys both icon asset items and blanks all four textures, so a reopened window starts
        /// empty.
        /// </summary>
        private void ClearRoleIcons()
        {
            if (m_fromIconAsset != null)
            {
                m_fromIconAsset.Destroy();
                m_fromIconAsset = null;
            }
            if (m_toIconAsset != null)
            {
                m_toIconAsset.Destroy();
                m_toIconAsset = null;
            }
            m_fromIcon.mainTexture = null;
            m_toIcon.mainTexture = null;
            m_fromFrame.mainTexture = null;
            m_toFrame.mainTexture = null;
        }
    }
}
