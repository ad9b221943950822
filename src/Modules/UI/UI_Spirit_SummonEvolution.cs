/*
 * Plays a single spirit reveal. OnShowWnd stores the spirit config ID passed as ExData, and
 * OnReadShow hides the spirit view and starts startShowing. That coroutine sets the background
 * textures, creates the UI spirit and waits for it, then plays uifx_fuhua_002 for up to 4.5
 * seconds. It then shows the spirit name and waits for a tap, after which CloseWnd releases the
 * spirit and hides the window. OnClickScreen and the coroutine share the isContinue flag, which is
 * how taps end each wait.
 */
using Common;
using static Common.AppInterface;
using System.Collections;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Spirit_SummonEvolution : UIWndBase
    {
        /// <summary>
        /// 遮罩 最上层
        /// </summary>
        [SerializeField] GameObject container = null;

        /// <summary>
        /// 背景
        /// </summary>
        [SerializeField] private UITextureEx bg = null;
        [SerializeField] private UITextureEx title;
        /// <summary>
        /// 精灵名字
        /// </summary>
        [SerializeField] private UITextureEx name_Bg = null;
        /// <summary>
        /// 精灵
        /// </summary>
        [SerializeField] private GameObject root_Spirit = null;
        [SerializeField] private UILabel m_spiritName = null;
        /// <summary>
        /// 精灵纹理
        /// </summary>
        [SerializeField] private UISpiritTextureCtrl infoTextureCtrl = null;


        [SerializeField] private GameObject effectOne = null;
        [SerializeField] GameObject m_LabelHint = null;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_summonEvolution;
        }

        // 召唤表现
        public static void Create(uint spiritConfigID)
        {
            //召唤表现显示精灵进化表现
            UIManager.ShowUISync(UIFlag.ui_spirit, (UIFlag.ui_spirit_summonEvolution), UIFlag.none, false, spiritConfigID);
        }


        /// <summary>
        /// Reveal effect, parented under effectOne.
        /// </summary>
        EffectAssetItem m_EffectAssetItem_Two;
        private GameObject m_GameObjectTwo;

        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(this.container).onClick = this.OnClickScreen;
        }
        uint spiritConfigID;
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The unboxing cast needs ExData to be a boxed uint; any other type, a boxed int
            // included, throws InvalidCastException.
            spiritConfigID = (uint)wndData.ExData;
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            // Hides the spirit view before the coroutine starts, so only the background shows
            // until the reveal.
            HideRootSpirit();
            StartCoroutine(startShowing());
        }

        private void OnClickScreen(GameObject go)
        {
            isContinue = true;
        }

        bool isContinue = false;
        IEnumerator startShowing()
        {
            bg.gameObject.SetActive(true);

            bg.SetMainTexture("UI_BG/", "BG_SpiritOrdealReward");

            name_Bg.SetMainTexture("SpiritImage/", "BG_SpiritName");
            title.SetMainTexture("Activity/TextureBg/", "title_SpiritHatch", true);

            var spiritID = spiritConfigID;

            // Cleared at the start; taps made while the spirit is loading still shorten the effect
            // wait that follows.
            isContinue = false;

            bool isLoad = false;
            GUIModule.CreateUISpirit(spiritID, delegate (UISpirit sp)
            {
                infoTextureCtrl.TargetSpirit = sp;
                isLoad = true;
            });

            // Waits until CreateUISpirit's callback has assigned the spirit to infoTextureCtrl.
            while (isLoad == false)
            {
                yield return null;
            }

            m_EffectAssetItem_Two = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_fuhua_002");
            // Loaded asynchronously and not awaited; the timed wait starts at once.
            m_EffectAssetItem_Two.Load(delegate
            {
                m_GameObjectTwo = NGUITools.AddChild(effectOne, m_EffectAssetItem_Two.Prefab as GameObject);
                m_GameObjectTwo.AddComponent<UIParticlesEffectAutoSort>();
            });


            float time = 0;
            // A tap ends the wait early, and only then is the effect object destroyed here.
            while (time <= 4.5f && !isContinue)
            {
                time += Time.deltaTime;
                yield return null;
            }
            if (isContinue)
            {
                Destroy(m_GameObjectTwo);
            }

            isContinue = false;

            // The name comes from Config_t_spirit, using the same ID that created the spirit.
            ShowRootSpirit(spiritID);

            while (isContinue == false)
            {
                yield return null;
            }
            isContinue = false;
            // The tap after the reveal closes the window.
            CloseWnd();
        }

        private void ShowRootSpirit(uint ID)
        {
            root_Spirit.SetActive(true);

            infoTextureCtrl.gameObject.SetActive(true);
            m_spiritName.text = Config_t_spirit.Singleton.GetConfigById(ID).f_SpiritName;
        }


        private void HideRootSpirit()
        {
            root_Spirit.SetActive(false);
            infoTextureCtrl.gameObject.SetActive(false);
        }

        private void CloseWnd()
        {
            // Releases the UI spirit before hiding the window.
            if (this.infoTextureCtrl.TargetSpirit != null)
            {
                GUIModule.DestroyUISpirit(this.infoTextureCtrl.TargetSpirit.number);
                this.infoTextureCtrl.TargetSpirit = null;
            }

            UIManager.HideUIWnd(m_UIID);
        }
    }
}
