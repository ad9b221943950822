/*
 * Panel of point-threshold rewards for achievements, shown as a horizontal SuperScrollListWrapper
 * list. Each time it is enabled, it subscribes to the reward response and builds one
 * AchievementRewardData per reward config. Each entry is classed as received, in progress or
 * claimable from ClientHonor's claimed list and total score, and the list is then spawned, with
 * each row filled through OnItemRefresh. A server response rebuilds the data and refreshes all
 * rows. Update recolours and rotates the two arrow buttons from the scroll view's x position, and
 * arrow clicks start coroutines that scroll toward either bound until a click or drag on the
 * container stops them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using System.Collections;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_AchievementRewardCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject closeBtn;
        [SerializeField]
        private GameObject ALLButton;

        [SerializeField]
        private UI_AchievementRewardItemCtrl item;

        [SerializeField]
        private UIGrid grid;
        /// <summary>
        /// Recycling list that calls OnItemRefresh with a row object and the data index it should
        /// show.
        /// </summary>
        [SerializeField]
        private SuperScrollListWrapper wrapper;
        private int maxSize = 5;
        private GameObject mObj;

        private List<AchievementRewardData> rewardDataList = new List<AchievementRewardData>();
        /// <summary>
        /// Every row filled through OnItemRefresh is appended here.
        /// </summary>
        private List<UI_AchievementRewardItemCtrl> allRewardItem = new List<UI_AchievementRewardItemCtrl>();

        [SerializeField]
        private GameObject btn_ArrowLeft;
        [SerializeField]
        private GameObject btn_ArrowRight;
        [SerializeField] 
        private UIScrollView scrollView;

        [SerializeField] 
        private BoxCollider container;
        [SerializeField]
        private UITextureEx bg;

        /// <summary>
        /// Scroll position captured when an arrow is clicked; the coroutines size their per-frame
        /// step from it.
        /// </summary>
        private float  originalPositionX;
 
        private GameObject CacheGameObject
        {
            get
            {
                if (null == mObj)
                    mObj = gameObject;
                return mObj;
            }
        }

        void Awake()
        {
            UIEventListener.Get(closeBtn).onClick = this.OnClickCloseBtn;
            UIEventListener.Get(btn_ArrowLeft).onClick = this.OnClickLeftArrow;
            UIEventListener.Get(btn_ArrowRight).onClick = this.OnClickRightArrow;
            // A click or drag on the container stops any arrow-driven scroll in progress.
            UIEventListener.Get(container.gameObject).onClick = this.OnClickContainer;
            UIEventListener.Get(container.gameObject).onDrag = this.OnDragContainer;
            // This handler is static and works only through ClientHonor and the message box.
            UIEventListener.Get(ALLButton).onClick = OnClickALLCloseBtn;
        }

        void Start()
        {
            bg.SetMainTexture("CommonTex", "panel_bg_new");
        }

        void OnEnable ()
        {
            // Subscribing on enable and unsubscribing on disable means responses are handled only
            // while the panel is active.
            Messenger<GameMsg_S2C_GetAchievementRewardRes>.AddListener("GetAchievementRewardRes", GetAchievementRewardRes);
            InitUI();
        }

        void OnDisable ()
        {
            Messenger<GameMsg_S2C_GetAchievementRewardRes>.RemoveListener("GetAchievementRewardRes", GetAchievementRewardRes);
        }

        private void GetAchievementRewardRes(GameMsg_S2C_GetAchievementRewardRes arg1)
        {
            InitData();
            // The data list is rebuilt in place, then RefreshAllItems re-renders the existing rows
            // from it.
            wrapper.RefreshAllItems();
        }

        private void InitUI()
        {
            InitData();
            // The callback is set before spawning so rows receive their data as they are created.
            wrapper.SetRefreshCallback(this.OnItemRefresh);
            wrapper.SpawnNewList(this.item.gameObject, this.rewardDataList.Count);
        }

        private void InitData ()
        {
            // Cleared first so repeated calls do not append duplicate entries.
            rewardDataList.Clear();

            // Called ahead of the loop that reads _scoreList and newTotalScore.
            CSingleton<ClientHonor>.Singleton.NextGetAchievementRewardPoints();

            foreach (var item in Config_t_achievement_reward.Singleton.configDic)
            {
                AchievementRewardData data = new AchievementRewardData{ config = item.Value };
                // Example: points 100 already in the claimed list gives Received; a total of 120
                // against points 150 gives Processing; unclaimed points 100 with total 120 gives
                // Completed. A total equal to the threshold also counts as Completed.
                if (CSingleton<ClientHonor>.Singleton._scoreList.Contains(data.config.f_Points))
                {
                    data.status = EAchievementRewardStatus.Received;
                }
                else if (CSingleton<ClientHonor>.Singleton.newTotalScore < data.config.f_Points)
                {
                    data.status = EAchievementRewardStatus.Processing;
                }
                else
                {
                    data.status = EAchievementRewardStatus.Completed;
                }
                rewardDataList.Add(data);
            }

            //排序
            rewardDataList.Sort(delegate(AchievementRewardData a, AchievementRewardData b)
            {
                // Orders entries by the underlying value of their status enum, then by ascending
                // points within each status.
                return a.status != b.status ? a.status.CompareTo(b.status) : a.config.f_Points.CompareTo(b.config.f_Points);
            });
        }

        void Update ()
        {
            // The sprite name doubles as the arrow's state; the click handlers only act when it is
            // "arrow_blue".
            if (scrollView.transform.localPosition.x < -1.3f)
            {
                btn_ArrowLeft.GetComponent<UISprite>().spriteName = "arrow_blue";
                btn_ArrowLeft.transform.localRotation = Quaternion.Euler(0, 0, 0.0f);
            }
            else
            {
                btn_ArrowLeft.GetComponent<UISprite>().spriteName = "arrow_grey";
                btn_ArrowLeft.transform.localRotation = Quaternion.Euler(0, 0, 180f);
            }

            // The right arrow turns grey at or beyond the -14585 bound, the same value ToTheEnd
            // scrolls toward.
            if (scrollView.transform.localPosition.x <= -14585f)
            {
                btn_ArrowRight.GetComponent<UISprite>().spriteName = "arrow_grey";
                btn_ArrowRight.transform.localRotation = Quaternion.Euler(0, 0, 0.0f);
            }
            else
            {
                btn_ArrowRight.GetComponent<UISprite>().spriteName = "arrow_blue";
                btn_ArrowRight.transform.localRotation = Quaternion.Euler(0, 0, 180f);
            }
        }

        private void OnItemRefresh(GameObject go, int index)
        {
            UI_AchievementRewardItemCtrl item = go.GetComponent<UI_AchievementRewardItemCtrl>();
            // SetIndex stores the wrapper's index and returns the row, so ShowUI is chained on it
            // with the matching rewardDataList entry.
            item.SetIndex(index).ShowUI(this.rewardDataList[index]);
            allRewardItem.Add(item);
        }
 
        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowUI()
        {
            CacheGameObject.SetActive(true);
        }

        #region 点击事件

        // <关闭
        private void OnClickCloseBtn(GameObject go)
        {
            CacheGameObject.SetActive(false);
        }

        // <滚动容器
        private void OnClickContainer(GameObject go)
        {
            // StopAllCoroutines ends BackToTop or ToTheEnd, which are started by name.
            this.StopAllCoroutines();
        }

        // <拖动容器
        private void OnDragContainer(GameObject gameObject, Vector2 vector2)
        {
            this.StopAllCoroutines();
        }

        // <向左箭头
        private void OnClickLeftArrow(GameObject go)
        {
            // Acts only when Update has marked the left arrow blue.
            if (btn_ArrowLeft.GetComponent<UISprite>().spriteName == "arrow_blue")
            {
                originalPositionX = scrollView.transform.localPosition.x;
                this.StartCoroutine("BackToTop");
            }
         }

        // <向右箭头
        private void OnClickRightArrow(GameObject go)
        {
            if (btn_ArrowRight.GetComponent<UISprite>().spriteName == "arrow_blue")
            {
                originalPositionX = scrollView.transform.localPosition.x;
                StartCoroutine("ToTheEnd");
            }
        }

        #endregion

        IEnumerator BackToTop()
        {
            
            while (scrollView.transform.localPosition.x < -1.3f)
            {
                // The step is the distance from the start position to the bound, divided by 50 and
                // scaled by frame time. For example, starting at -201.3 gives -4 per second. The
                // loop ends once x reaches -1.3 or a container click or drag stops it.
                scrollView.Scroll((originalPositionX - -1.3f)/50f * Time.deltaTime);
                yield return null;
            }
        }

        IEnumerator ToTheEnd()
        {
            while (scrollView.transform.localPosition.x > -14585f)
            {
                // Mirrors BackToTop toward the -14585 bound, using the same divide-by-50 and
                // frame-time scaling.
                scrollView.Scroll((originalPositionX - -14585f) / 50f * Time.deltaTime);
                yield return null;
            }
        }

        private static void OnClickALLCloseBtn(GameObject go)
        {
            // Claims everything only when ClientHonor reports a claimable reward; otherwise it
            // shows a localized notice.
            if (CSingleton<ClientHonor>.Singleton.CanGetAchievementReward)
            {
                CSingleton<ClientHonor>.Singleton.SendMsgGetAchievementRewardALL();
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("当前没有奖励可以领取"));
            }
        }

    }
}
