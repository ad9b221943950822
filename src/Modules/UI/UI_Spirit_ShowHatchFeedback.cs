/*
 * Plays the reveal sequence after hatching. OnShowWnd receives a list of hatch IDs and builds the
 * reward list up front. A coroutine started in OnReadShow then plays an opening effect, reveals
 * each hatched spirit one at a time and finally opens UI_ItemRewardWnd with the rewards. The
 * coroutine and OnClickScreen share the isContinue flag: a tap on container sets it, and each wait
 * ends once it is set, which lets the player skip or advance. OnHideWnd destroys any UI spirit
 * still held by infoTextureCtrl and broadcasts a red-point check message.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using static Common.AppInterface;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Spirit_ShowHatchFeedback : UIWndBase
    {
        public UI_Spirit_ShowHatchFeedback()
        {

        }
        /// <summary>
        /// 背景
        /// </summary>
        [SerializeField] private UITextureEx bg = null;
        [SerializeField] private UITextureEx title;

        /// <summary>
        /// 精灵名字
        /// </summary>
        [SerializeField] private UITextureEx m_Bg_SpiritName = null;

        /// <summary>
        /// 精灵
        /// </summary>

        [SerializeField] private GameObject root_Spirit = null;
        [SerializeField] private UILabel m_spiritName = null;
        /// <summary>
        /// 精灵纹理
        /// </summary>
        [SerializeField] private GameObject EffectOne = null;
        [SerializeField] public UISpiritTextureCtrl infoTextureCtrl = null;

        /// <summary>
        /// 背景遮罩
        /// </summary>
        [SerializeField] GameObject m_LabelHint = null;
        /// <summary>
        /// 遮罩 
        /// </summary>
        [SerializeField] GameObject container = null;


        /// <summary>
        /// One is the opening effect and Two is replayed for each revealed spirit; both effect
        /// objects are parented under EffectOne.
        /// </summary>
        EffectAssetItem m_EffectAssetItem_One;
        EffectAssetItem m_EffectAssetItem_Two;
        private GameObject m_GameObjectOne;
        private GameObject m_GameObjectTwo;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_showhatchfeedback;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Broadcasting Str_CloseHatchRewardWnd closes this window.
            Messenger.AddListener("Str_CloseHatchRewardWnd", CloseWnd);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("Str_CloseHatchRewardWnd", CloseWnd);
        }

        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(this.container).onClick = this.OnClickScreen;
        }

        /// <summary>
        /// Hatch IDs from ExData; a repeated ID gives a repeated reward entry and, for
        /// spirit-producing IDs, a second reveal.
        /// </summary>
        private List<ushort> rewardIndexList = new List<ushort>();
        List<RewardItemElem> m_RewardItemElemList;

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Hides the spirit view, background and root and turns taps off, so nothing shows
            // until the coroutine reaches each stage.
            infoTextureCtrl.gameObject.SetActive(false);
            bg.gameObject.SetActive(false);
            container.GetComponent<BoxCollider>().enabled = false;

            root_Spirit.SetActive(false);


            // ExData is expected to be a List<ushort> of hatch IDs.
            rewardIndexList = wndData.ExData as List<ushort>;
            m_RewardItemElemList = CreatRewardItemList(rewardIndexList);

            bg.SetMainTexture("UI_BG/", "BG_SpiritOrdealReward");
            m_Bg_SpiritName.SetMainTexture("SpiritImage/", "BG_SpiritName");
            title.SetMainTexture("Activity/TextureBg/", "title_SpiritHatch", true);
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            StartCoroutine(startShowing());
        }

        bool isContinue = false;

        BtnShare btnShare = null;
        IEnumerator startShowing()
        {
            // Taps are enabled from the start, so a tap also sets isContinue and ends the load
            // wait below, just as the load callback does.
            container.GetComponent<BoxCollider>().enabled = true;
            isContinue = false;
            m_EffectAssetItem_One = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_fuhua_001");
            m_EffectAssetItem_One.Load(delegate
            {
                m_GameObjectOne = NGUITools.AddChild(EffectOne, m_EffectAssetItem_One.Prefab as GameObject);
                m_GameObjectOne.AddComponent<UIParticlesEffectAutoSort>();
                isContinue = true;
            });
            while (isContinue == false)
            {
                yield return null;
            }
            isContinue = false;


            container.GetComponent<BoxCollider>().enabled = true;

            // Lets the opening effect play for up to 3.25 seconds; a tap cuts this short, and only
            // in that case is the effect object destroyed here.
            float time = 0;
            while (time <= 3.25f && !isContinue)
            {
                time += Time.deltaTime;
                yield return null;
            }
            if (isContinue)
            {
                Destroy(m_GameObjectOne);
            }

            isContinue = false;

            // Cross-joins every hatch config row with every received ID and collects the produce
            // types of matching rows. If none is 1 there is no spirit to reveal, and the reward
            // window opens at once. Example: IDs {5, 9} matching rows of type 0 and type 1 give
            // [0, 1], so the reveal path runs.
            bool isOnlyReward = !Config_t_spirit_hatch.Singleton.Array.SelectMany(s => rewardIndexList, (s, y) => new { s, y }).Where(a => a.s.f_HatchID == a.y).Select(a => a.s.f_ProduceType).ToList().Contains(1);
            if (isOnlyReward)
            {
                UI_ItemRewardWnd.Create(m_RewardItemElemList);
                yield break;
            }

            bg.gameObject.SetActive(true);
            // Taps stay off until the loop turns them back on for each spirit.
            container.GetComponent<BoxCollider>().enabled = false;

            // Same join, keeping only hatch IDs whose produce type is 1; the order follows the
            // config rows, then the received IDs.
            var list = Config_t_spirit_hatch.Singleton.Array.SelectMany(s => rewardIndexList, (s, y) => new { s, y }).Where(a => a.s.f_HatchID == a.y && a.s.f_ProduceType == 1).Select(a => a.s.f_HatchID);

            bool isBoy = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
            foreach (var id in list.ToList())
            {
                Debug.Log("精灵ID: " + id);
                container.GetComponent<BoxCollider>().enabled = true;
                // Cleared so that a tap left over from the previous spirit does not skip this
                // one's effect wait.
                isContinue = false;
                var configHatch = Config_t_spirit_hatch.Singleton.GetConfig(id);
                // The revealed spirit depends on the player's sex: the male produce item for Boy,
                // the female one otherwise.
                var spiritID = isBoy ? configHatch.ProduceItem_M.ItemID : configHatch.ProduceItem_F.ItemID;
                //是否为已经创建 ,先销毁
                if (infoTextureCtrl.TargetSpirit != null)
                {
                    GUIModule.DestroyUISpirit(infoTextureCtrl.TargetSpirit.number);
                    this.infoTextureCtrl.TargetSpirit = null;
                    // After destroying the previous spirit, waits one frame before creating the
                    // next.
                    yield return null;
                }

                bool isLoad = false;
                GUIModule.CreateUISpirit(spiritID, delegate (UISpirit sp)
                {
                    infoTextureCtrl.TargetSpirit = sp;
                    isLoad = true;
                });

                // Blocks until CreateUISpirit's callback has assigned the new spirit to
                // infoTextureCtrl.
                while (isLoad == false)
                {
                    yield return null;
                }


                m_EffectAssetItem_Two = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_fuhua_002");
                // The second effect loads asynchronously and is not awaited; the timed wait below
                // starts immediately.
                m_EffectAssetItem_Two.Load(delegate
                {
                    m_GameObjectTwo = NGUITools.AddChild(EffectOne, m_EffectAssetItem_Two.Prefab as GameObject);
                    m_GameObjectTwo.AddComponent<UIParticlesEffectAutoSort>();
                });

                time = 0;
                // Up to 4.5 seconds of effect, which a tap can skip; when skipped, the effect
                // object is destroyed.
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

                // The name is looked up in Config_t_spirit by the produced item ID, so that ID
                // must exist there.
                ShowRootSpirit(spiritID);

                //添加一个分享按钮
                if (btnShare == null)
                {
                    // Created only once, under root_Spirit at (550, 300), and reused for later
                    // spirits; m_LabelHint is passed in its GameObject list.
                    btnShare = BtnShare.Create
                    (
                            root_Spirit
                    );

                    btnShare.gameObject.transform.localPosition = new Vector3(550f, 300f, 0);
                    btnShare.LoadInfo(
                       BtnShare.ShareStyle.Left,
                        m_UIID, null, null, new List<GameObject>() { m_LabelHint });
                }

                // Open-ended wait: the spirit stays on screen until the player taps.
                while (isContinue == false)
                {
                    yield return null;
                }
                isContinue = false;

                HideRootSpirit();
            }
            // Reached after the last spirit; the full reward list is shown, including rewards that
            // are not spirits.
            UI_ItemRewardWnd.Create(m_RewardItemElemList);
        }


        /// <summary>
        /// Builds one RewardItemElem per hatch ID, in list order, and also stores the result in
        /// m_RewardItemElemList. The item and count come from the male or female produce item
        /// according to the role's sex. Produce type 0 uses that item ID directly; any other type
        /// treats it as a spirit ID and shows that spirit's f_SpiritShowItem instead.
        /// </summary>
        private List<RewardItemElem> CreatRewardItemList(List<ushort> list)
        {
            m_RewardItemElemList = new List<RewardItemElem>();

            bool isBoy = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
            var itemId = (uint)0;
            var itemCount = 0;

            for (int i = 0; i < list.Count; i++)
            {
                var configHatch = Config_t_spirit_hatch.Singleton.GetConfig(list[i]);
                RewardItemElem item = new RewardItemElem();

                itemId = isBoy ? configHatch.ProduceItem_M.ItemID : configHatch.ProduceItem_F.ItemID;
                itemCount = isBoy ? configHatch.ProduceItem_M.ItemCount : configHatch.ProduceItem_F.ItemCount;

                if (configHatch.f_ProduceType == 0)
                {
                    item.m_nItemID = itemId;
                }
                else
                {
                    var configSpirit = Config_t_spirit.Singleton.GetConfigById(itemId);
                    item.m_nItemID = configSpirit.f_SpiritShowItem;
                }

                // The int count is cast to uint.
                item.m_nCount = (uint)itemCount;

                m_RewardItemElemList.Add(item);
            }
            return m_RewardItemElemList;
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
            UIManager.HideUIWnd(UIFlag.ui_spirit_showhatchfeedback);
        }


        private void OnClickScreen(GameObject go)
        {
            isContinue = true;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Releases the UI spirit whether the window hides mid-sequence or after the last
            // reveal.
            if (this.infoTextureCtrl.TargetSpirit != null)
            {
                GUIModule.DestroyUISpirit(this.infoTextureCtrl.TargetSpirit.number);
                this.infoTextureCtrl.TargetSpirit = null;
            }
            Messenger.Broadcast("Str_CheckSpiritBagRedPointState");
        }
    }
}
