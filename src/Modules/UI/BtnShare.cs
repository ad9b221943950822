/*
 * A share button that is created from a prefab loaded once through LoadPrefab, configured by
 * LoadInfo, and opens the common share window when clicked. LoadInfo stores the parent UI flag,
 * the screen-capture callbacks and a list of objects that always ends with this button; for the
 * FengXiang_New style only, it also shows a reward icon and count. The click handler hands these
 * stored values to UI_CommonShareWnd.CreateUI, so LoadInfo has to run before the first click.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class BtnShare : MonoBehaviour
    {
        [SerializeField] UITextureEx icon;
        [SerializeField] UILabel count;

        private static GameObject m_prefab;
        public static GameObject prefab { get { return m_prefab; } }
        public enum ShareStyle
        {
            FengXiang,
            DianZan,
            FengXiang_New,
            Left,
        }

        UIFlag flag;

        /// <summary>
        /// 截屏之前
        /// </summary>
        public Action _screenCaptureBefore;
        /// <summary>
        /// 截屏之后
        /// </summary>
        public Action _screenCaptureAfter;

        public List<GameObject> gameObjects;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickButton;
        }

        /// <summary>
        /// The load is asynchronous, and prefab is only set once the callback runs, so Create
        /// depends on that callback having finished.
        /// </summary>
        public static void LoadPrefab()
        {
            NGUIAssetItem asset = new NGUIAssetItem("common", "Btn_Share");
            asset.Load(() =>
            {
                m_prefab = asset.Prefab as GameObject;
            });
        }

        /// <summary>
        /// Adds a prefab instance under parent and returns its BtnShare component; call LoadInfo on
        /// the result before use.
        /// </summary>
        public static BtnShare Create(GameObject parent)
        {
            GameObject pGO = NGUITools.AddChild(parent, prefab);
            return pGO.GetComponent<BtnShare>();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="style"></param>
        /// <param name="preFlag">分享界面destory时，它的父ui回调的标记</param>
        /// <param name="before"></param>
        /// <param name="after"></param>
        public void LoadInfo(ShareStyle style, UIFlag preFlag, Action before = null, Action after = null
        , List<GameObject> gameObjects = null
        )
        {
            this.flag = preFlag;
            string rewardStr = "";
            _screenCaptureBefore = before;
            _screenCaptureAfter = after;
            // A list passed in is changed in place and kept by reference, so the caller sees this
            // button appended to its own list. Without a list, a new one holds only the button.
            if (gameObjects != null)
            {
                gameObjects.Add(this.gameObject);
            }
            else
            {
                gameObjects = new List<GameObject>(1);
                gameObjects.Add(this.gameObject);
            }
            this.gameObjects = gameObjects;
            switch (style)
            {
                // Only FengXiang_New picks a reward: the facebook config row whose f_Index is 3.
                // Every other style leaves rewardStr empty.
                case ShareStyle.FengXiang_New:
                    rewardStr = Config_t_facebook.Singleton.Array.FirstOrDefault(x => x.f_Index == 3).f_RewardID;
                    break;
                case ShareStyle.FengXiang:
                    break;
                case ShareStyle.DianZan:
                    //放弃点赞功能
                    break;
                default:
                    break;
            }
            // With no reward, the parent node of the count label is turned off instead of filling
            // the label.
            if (string.IsNullOrEmpty(rewardStr))
            {
                count.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                // RewardItemElem parses the reward string into an item ID and a count. The icon
                // name then comes from the item config for that ID.
                RewardItemElem item = new RewardItemElem(rewardStr);
                string iconStr = Config_t_item.Singleton.GetConfig(item.m_nItemID).f_IconName;
                icon.SetMainTexture("ItemIcon/", iconStr);
                count.text = item.m_nCount.ToString();
            }
        }
        void OnClickButton(GameObject go)
        {
            // An open share window is hidden first, so CreateUI starts from a hidden window and
            // uses this button's flag, callbacks and objects.
            if (UIManager.IsUIShowing(UIFlag.ui_common_share))
                UIManager.HideUIWnd(UIFlag.ui_common_share);
            UI_CommonShareWnd.CreateUI(flag, _screenCaptureBefore, _screenCaptureAfter
                , true
                , gameObjects
                );
        }

    }
}
