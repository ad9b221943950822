/*
 * Window showing a song's icon, name and BPM, with a scrolling name marquee and difficulty stars.
 * OnShowWnd reads the song id from the window data and loads the icon asset that OnHideWnd
 * releases. It then sets up the name tween and takes the level from the current room. Clicking a
 * star changes the level shown.
 */
using Common;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_SongRankWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private UITexture songIconTex;
        [SerializeField] private TweenPosition songNameTP;
        [SerializeField] private UILabel songNameLbl;
        [SerializeField] private UILabel bpmLbl;
        [SerializeField] private UISprite[] diffStarArray;

        //当前的歌曲难度
        private int songLv = 1;
        //遮罩ScrollView的尺寸
        private float scrollViewSize_X = 172.0f;

        //原始的Right的位置_Local
        private Vector3 defaultLocalPos = new Vector3(-80f, 0f, 0f);
        //开始移动的位置_Local
        private Vector3 startLocalPos = new Vector3(86f, 0f, 0f);
        //结束移动的位置_Local
        private Vector3 endLocalPos = Vector3.zero;
        private Common.ImageAssetItem assetItem;
        /// <summary>
        /// Kept across shows; if ExData is null, the previously shown song is used again.
        /// </summary>
        private uint songId;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_song_rank;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
            if (diffStarArray != null)
            {
                for (int i = 0, count = diffStarArray.Length; i < count; ++i)
                {
                    UIEventListener.Get(diffStarArray[i].cachedGameObject).onClick = OnClickDiifStar;
                }
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (assetItem != null)
            {
                assetItem.Destroy();
                assetItem = null;
                songIconTex.mainTexture = null;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                // ExData must hold a boxed uint, because an unboxing cast needs that exact type.
                this.songId = (uint)wndData.ExData;
            }

            Item_t_music music = Config_t_music.Singleton.GetConfigById(songId);
            if (music != null)
            {
                // A new asset is created on each show, because OnHideWnd destroys it and sets it
                // to null.
                if (assetItem == null)
                {
                    assetItem = new Common.ImageAssetItem("SongIcon/", music.f_Icon);
                }
                assetItem.Load(() =>
                {
                    songIconTex.mainTexture = assetItem.TexObject;
                });
     
                //歌曲名称-歌手
                songNameLbl.text = music.f_Name_old + "-" + music.f_Singer_old;
                //BPM
                bpmLbl.text = "BPM:" + music.f_BPM.ToString();
            }

            float _song_name_width = songNameLbl.localSize.x;
            //在这里设置初始位置
            songNameLbl.cachedGameObject.transform.localPosition = startLocalPos;
            // The end point sits left of the start by the label width plus the viewport width, so
            // the whole name scrolls out. A width of 200 gives 86 - 200 - 172 = -286.
            endLocalPos = new Vector3(startLocalPos.x - _song_name_width - scrollViewSize_X, 0f, 0f);
            songNameTP.from = startLocalPos;
            songNameTP.to = endLocalPos;
            songNameTP.ResetToBeginning();
            songNameTP.PlayForward();

            // The level comes from the room's chosen game level, and anything below 1 is raised to
            // 1.
            songLv = (byte)CSingleton<ClientRoom>.Singleton.CurrRoomInfo.chooseGameLevel;
            if (songLv < 1)
            {
                songLv = 1;
            }
            SetSongLevel();
        }

        /// <summary>
        /// Stars below the level show "star1", the star at the level shows "star2", and those above
        /// show "start_gray". Level 3 with five stars gives star1, star1, star2, gray, gray.
        /// </summary>
        void SetSongLevel()
        {
            for (int i = 0, count = diffStarArray.Length; i < count; ++i)
            {
                string _spriteName = (i + 1) < songLv ? "star1" : "start_gray";
                if ((i + 1) == songLv)
                {
                    _spriteName = "star2";
                }
                diffStarArray[i].spriteName = _spriteName;
                diffStarArray[i].MakePixelPerfect();
            }
        }

        void OnClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(m_UIID);
        }

        void OnClickDiifStar(GameObject go)
        {
            int index = 0;
            // The star's GameObject name is parsed as its level; names that are not integers leave
            // the level unchanged.
            if (int.TryParse(go.name, out index))
            {
                songLv = index;
                SetSongLevel();
            }
        }
    }
}
