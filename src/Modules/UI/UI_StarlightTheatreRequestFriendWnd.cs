/*
 * Lets the player pick one friend from a scrolling list for a Starlight Theatre slot. OnShowWnd
 * clones a template widget under the grid for each friend in Content.Friends and starts async
 * loads of two background textures. A click reports a role id, and OnClickWidget looks that id up
 * in the ClientFriend singleton's friend list. When it finds a match, it passes the friend's id,
 * sex, the caller's slot Index and frame id to Content.OnSelected, then closes. OnHideWnd frees
 * the loaded images and destroys the cloned widgets.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityEngine;
using Common;

namespace Modules.UI
{
    public class UI_StarlightTheatreRequestFriendWnd : UI_VagueBackgroundWnd
    {
        [SerializeField]
        private UIScrollView m_scroll;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UI_StarlightTheatreFriendWidget m_widgetTemp;
        [SerializeField]
        private UITexture m_textureDabai;
        [SerializeField]
        private UITexture m_textureBackground;
        /// <summary>
        /// Supplied by the opener; Index is the slot being filled and is passed back unchanged in
        /// OnSelected.
        /// </summary>
        private Content m_content;
        /// <summary>
        /// Tracks the image assets loaded by this show so OnHideWnd can destroy them and clear the
        /// list.
        /// </summary>
        private List<ImageAssetItem> m_imageAsset= new List<ImageAssetItem>();
        /// <summary>
        /// Clones created in OnShowWnd; emptied in OnHideWnd, so widgets do not pile up across
        /// repeated shows.
        /// </summary>
        private List<UI_StarlightTheatreFriendWidget> m_widgets = new List<UI_StarlightTheatreFriendWidget>();
        protected override UIFlag UIFlag => UIFlag.ui_starlight_theatre_request_friend;
        /// <summary>
        /// One widget is created per friend on every show; OnHideWnd destroys them.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            m_content = (Content)wndData.ExData;

            base.OnShowWnd(wndData);

            for (int i = 0; i < m_content.Friends.Count; i++)
            {
                FriendInfo friend = m_content.Friends[i];
                UI_StarlightTheatreFriendWidget widget = m_widgetTemp.Instantiate<UI_StarlightTheatreFriendWidget>(m_grid.transform);
                widget.Reset(friend.RoleID, friend.Name, friend.Level, friend.Sex, friend.frameID);
                widget.OnClickFriend = OnClickWidget;
                widget.Show = true;
                m_widgets.Add(widget);
            }

            ImageAssetItem dabaiAsset = new ImageAssetItem("UI_BG/", "BabaiXiaohuli", true, false);
            ImageAssetItem bgAsset = new ImageAssetItem("UI_BG/", "BG_Red1", true, false);
            m_imageAsset.Add(dabaiAsset);
            m_imageAsset.Add(bgAsset);

            // Loading is asynchronous; the texture is assigned only when the callback runs.
            dabaiAsset.Load(() =>
            {
                m_textureDabai.mainTexture = dabaiAsset.TexObject;
            });
            bgAsset.Load(() =>
            {
                m_textureBackground.mainTexture = bgAsset.TexObject;
            });
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < m_imageAsset.Count; i++)
            {
                m_imageAsset[i].Destroy();
            }
            m_imageAsset.Clear();
            for (int i = 0; i < m_widgets.Count; i++)
            {
                UnityEngine.Object.Destroy(m_widgets[i].gameObject);
            }
            m_widgets.Clear();
        }

        /// <summary>
        /// The friend is looked up in the ClientFriend singleton list, not in Content.Friends. If
        /// no friend there has this id, nothing is reported and the window stays open.
        /// </summary>
        private void OnClickWidget(uint roleId)
        {
            var friends = CSingleton<ClientFriend>.Singleton.ListFriend;
            for (int i = 0; i < friends.Count; i++)
            {
                FriendInfo friend = friends[i];
                if (friend.RoleID  == roleId)
                {
                    m_content.OnSelected(friend.RoleID, friend.Sex,m_content.Index,friend.frameID);
                    // Closes only after OnSelected has run, and the return stops the search at the
                    // first match.
                    CloseWindow();
                    return;
                }
            }
        }

        public class Content
        {
            public int Index;
            public Action<uint, Sex_Type,int,uint> OnSelected;
            public List<FriendInfo> Friends;
        }
    }
}
