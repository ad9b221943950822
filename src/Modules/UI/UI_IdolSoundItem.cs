/*
 * One song row: Init sets the mode sprite, level, star count and name, starts an icon load, and
 * decides whether the start button shows. RefreshState maps the hide flag and finish state to the
 * label or the button. Clicking start sends a compete request unless the role is banned. Clean
 * releases the loaded icon.
 */
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolSoundItem : MonoBehaviour
    {
        [SerializeField]
        private UITexture m_textureSound;

        [SerializeField]
        private UISprite m_spriteMode;

        [SerializeField]
        private UILabel m_labelName;

        [SerializeField]
        private UILabel m_labelLevel;

        [SerializeField]
        private UILabel m_labelStarCount;

        [SerializeField]
        private GameObject m_btnStart;

        [SerializeField]
        private GameObject m_labelFinish;

        /// <summary>
        /// Init and HideBtn only ever set this to true, never back to false, so once hidden the
        /// button stays hidden for this instance.
        /// </summary>
        [SerializeField]
        private bool m_isHideBtn;

        public ClientIdolMusicInfo item;

        private Common.ImageAssetItem m_imageAssetItem;

        void Start()
        {
            UIEventListener.Get(m_btnStart).onClick = OnClickStart;
        }

        public void Init(ClientIdolMusicInfo info)
        {
            item = info;
            if (item.mode == Dance.eDanceGameMode.Bubble)
            {
                m_spriteMode.spriteName = "type_paopao";
            }
            else if (item.mode == Dance.eDanceGameMode.Audition)
            {
                m_spriteMode.spriteName = "type_jinwu";
            }
            else if (item.mode == Dance.eDanceGameMode.Dynamic)
            {
                m_spriteMode.spriteName = "type_donggan";
            }
            else
            {
                // Any mode other than Bubble, Audition or Dynamic shows the guiji sprite.
                m_spriteMode.spriteName = "type_guiji";
            }

            m_labelLevel.text = Config_t_music.Singleton.GetLevelString(item.level);
            // The star count gets an "x" prefix, so 3 shows as "x3".
            m_labelStarCount.text = "x" + item.star.ToString();
            m_labelName.text = item.name;

            if (!CSingleton<ClientIdol>.Singleton.isJoinCompete)
            {
                m_isHideBtn = true;
            }

            // The icon loads asynchronously and is assigned in the callback; it stays referenced
            // until Clean destroys it.
            m_imageAssetItem = new Common.ImageAssetItem("SongIcon/", CSingleton<ClientData.ClientRoom>.Singleton.GetSongIconName(item.musicItem), false);
            if (m_imageAssetItem != null)
            {
                m_imageAssetItem.Load(() =>
                    {
                        m_textureSound.mainTexture = m_imageAssetItem.TexObject;
                    });
            }

            RefreshState();
        }

        private void RefreshState()
        {
            // There are three outcomes: hidden turns both objects off, finished shows the finish
            // label, and otherwise the start button shows.
            if (m_isHideBtn)
            {
                m_labelFinish.SetActive(false);
                m_btnStart.SetActive(false);
            }
            else 
            {
                if (item.isFinish)
                {
                    m_labelFinish.SetActive(true);
                    m_btnStart.SetActive(false);
                }
                else
                {
                    m_labelFinish.SetActive(false);
                    m_btnStart.SetActive(true);
                }   
            }
        }

        public void HideBtn()
        {
            m_isHideBtn = true;
            RefreshState();
        }

        private void OnClickStart(GameObject go)
        {
            int banTime = 0; 
            // A banned role gets a tip and no request is sent.
            if (CSingleton<ClientIdol>.Singleton.roleInfo.IsBan(out banTime))
            {
                UIMessageMgr.ShowMessageTipsById("IdolBanCantCompete");
                return;
            }
            CSingleton<ClientIdol>.Singleton.SendMsgStartCompeteMessage(item.musicId);
        }

        /// <summary>
        /// Clears the texture before destroying the asset, and nulls the field so a repeated call
        /// does nothing.
        /// </summary>
        public void Clean()
        {
            if (m_imageAssetItem != null)
            {
                m_textureSound.mainTexture = null;
                m_imageAssetItem.Destroy();
                m_imageAssetItem = null;
            }
        }
    }
}
