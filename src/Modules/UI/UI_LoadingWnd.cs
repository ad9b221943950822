 /*
  * Full-screen loading panel with a progress bar, a background chosen by the current dance mode, a
  * tip line and a loaded model under the thumb. "ShowLoading" opens the panel on first use and
  * then only updates the percent and the auto-close flag. The bar's finish callback or
  * "HideLoading" ends loading. When closing is allowed, this resets the bar, hides the panel,
  * releases the background texture and broadcasts "FinishLoading". "FullLoading" is broadcast on
  * every end, and the static isLoading flag follows the show and end calls.
  */
 using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using Dance;

namespace Modules.UI
{
    public class UI_LoadingWnd : MonoBehaviour
    {
        [SerializeField]
        GameObject m_Root;
        //用于自动关闭的标记。
        bool autoClose = true;
        //进度条。
        [SerializeField]
        UI_ProgressBar m_Bar;
        //背景图片。
        [SerializeField]
        UITexture m_TxBG;
        //tips
        [SerializeField]
        UILabel m_lblTips;
        [SerializeField]
        Transform m_thumb;
        /// <summary>
        /// Null whenever no background is loaded. OnShowLoading picks and loads a new background
        /// only while this is null, and ClearCurrentImage sets it back to null.
        /// </summary>
        ImageAssetItem curImageAsset;
        ModelAssetItem m_dabaiAsset;
        /// <summary>
        /// Uses activeInHierarchy, so this is also false when a parent object is inactive, even if
        /// m_Root itself is active.
        /// </summary>
        public bool Showing
        {
            get
            {
                return m_Root.activeInHierarchy;
            }
        }
        //是否正在加载
        public static bool isLoading = false;

        int BgName;
        private void Awake()
        {
            m_Root.SetActive(false);
            m_Bar.onFinish = this.OnEndLoading;
            Messenger<float, bool>.AddListener("ShowLoading", this.OnShowLoading);
            Messenger.AddListener("HideLoading", this.OnHideLoading);
        }
        /// <summary>
        /// Picks a background number from the current dance mode, falling back to All when no dance
        /// module exists. Random.Range(1, 4) on ints excludes 4, so general modes get 1, 2 or 3.
        /// Mode families get fixed numbers from 4 to 9.
        /// </summary>
        int GetBGName()
        {
            eDanceGameMode gameMode = eDanceGameMode.All;

            if (AppInterface.DanceModule != null)
            {
                gameMode = AppInterface.DanceModule.GetMode();
            }
            switch (gameMode)
            {
                case eDanceGameMode.All:
                case eDanceGameMode.SpiritOrdeal:
                case eDanceGameMode.SpiritChallengeWith:
                case eDanceGameMode.RoomDanceTaiko:
                case eDanceGameMode.MaxDanceMode:
                    BgName = Random.Range(1, 4);
                    break;
                case eDanceGameMode.Bubble:
                case eDanceGameMode.BubbleGuide:
                case eDanceGameMode.StarlightTheatreBubble:
                case eDanceGameMode.IdolBubble:
                    BgName = 4;
                    break;
                case eDanceGameMode.Audition:
                case eDanceGameMode.AuditionGuide:
                case eDanceGameMode.StarlightTheatreAudition:
                case eDanceGameMode.IdolAudition:
                    BgName = 5;
                    break;
                case eDanceGameMode.Dynamic:
                case eDanceGameMode.DynamicGuide:
                case eDanceGameMode.StarlightTheatreDynamic:
                case eDanceGameMode.IdolDynamic:
                    BgName = 6;
                    break;
                case eDanceGameMode.Track:
                case eDanceGameMode.TrackGuide:
                case eDanceGameMode.StarlightTheatreTrack:
                case eDanceGameMode.IdolTrack:
                    BgName = 7;
                    break;
                case eDanceGameMode.BurstAu:
                    BgName = 8;
                    break;
                case eDanceGameMode.VOS:
                    BgName = 9;
                    break;
                default:
                    BgName =Random.Range(1,4);
                    break;
            }
            return BgName;
        }


        void Start()
        {
            // Loads the model once and instantiates it under m_thumb at local position (-60, 76,
            // 0) when its load callback runs. The asset is destroyed in OnDestroy.
            m_dabaiAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Stage, "Dabai_Loading");
            m_dabaiAsset.Load(delegate {
                var obj = GameObject.Instantiate(m_dabaiAsset.Prefab) as GameObject;
                obj.transform.parent = m_thumb;
                obj.transform.localScale = new Vector3(1.0f,1,1);
                obj.transform.localPosition = new Vector3(-60.0f, 76, 0);
            });
        }

        //显示加载
        void OnShowLoading(float planValue, bool bAutoClose)
        {
            //如果没显示加载背景和加载框，那么就创建加载面板资源
            if (!m_Root.activeSelf)
            {
                AudioManager.Stop(eAudioChannel.Dub);
                // Numbers 4 and up are the mode-specific backgrounds, and they pass true as the
                // last ImageAssetItem argument. For example, number 2 loads "BG_Loading_2" with
                // false.
                if (curImageAsset == null)
                {
                    var bgName = GetBGName();
                    var bgStr = string.Format("BG_Loading_{0}", bgName);
                    curImageAsset = new ImageAssetItem("UI_BG/", bgStr, true, bgName >=4);
                    curImageAsset.Load(delegate
                    {
                        // The texture is set when the asynchronous load completes, so the panel
                        // can appear before its background does.
                        m_TxBG.mainTexture = curImageAsset.TexObject;
                    });
                }

                m_Root.SetActive(true);
                //设置xml表里的Tips。
                m_lblTips.text = "Tips:" + CSingleton<ClientTips>.Singleton.GetTips();
            }

            // Updated on every call even while the panel is already open, so a later ShowLoading
            // can change whether the bar's finish closes the panel.
            autoClose = bAutoClose;
            //如果需要自动关闭，那么进度条到100时关闭
            m_Bar.SetPercent(planValue);
            //设置状态正在加载
            isLoading = true;
        }

        //手动关闭进度条.
        void OnHideLoading()
        {
            // Forces the close path so the panel closes at once, whatever the bar's percent or the
            // last auto-close flag.
            autoClose = true;

            OnEndLoading();
        }

        //结束加载
        void OnEndLoading()
        {
            // Runs from the bar's onFinish and from OnHideLoading. With autoClose false, only
            // isLoading is cleared and "FullLoading" is sent, and the panel stays visible.
            isLoading = false;

            if (autoClose)
            {
                m_Bar.ResetPercent();
                m_Root.SetActive(false);
                ClearCurrentImage();
                Messenger.Broadcast("FinishLoading");
            }

            Messenger.Broadcast("FullLoading");

            //显示好友申请信息弹框
            if (CSingleton<ClientFriend>.Singleton.IsShowApplyWndFinishLoadingStage)
            {
                CSingleton<ClientFriend>.Singleton.IsShowApplyWndFinishLoadingStage = false;
                Messenger.Broadcast("ShowFriendAppltTipWnd");
            }
        }

        /// <summary>
        /// The UITexture is cleared before the asset is destroyed so it holds no texture from a
        /// released asset. Nulling the field lets the next show pick a fresh background.
        /// </summary>
        void ClearCurrentImage()
        {
            if (curImageAsset != null)
            {
                m_TxBG.mainTexture = null;
                curImageAsset.Destroy();
                curImageAsset = null;
            }
        }

        private void OnDestroy()
        {
            Messenger<float, bool>.RemoveListener("ShowLoading", this.OnShowLoading);
            Messenger.RemoveListener("HideLoading", this.OnHideLoading);

            ClearCurrentImage();
            m_dabaiAsset?.Destroy();
        }
    }
}
