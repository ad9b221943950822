/*
 * A single key node on the task track, driven through ShowUI, which stores the MainKeyData and
 * calls InitInfo. InitInfo records the node's index and config and writes the level text. It adds
 * the effect prefabs once, sets the background state, registers the red point once and shows the
 * node. RefreshBtnStatus picks one of three backgrounds from the selection flag and the player's
 * level. Clicking either unselected background broadcasts "RefreshMainTaskShow" with this node.
 * The static count is shared by every instance and is the divisor for SliderValue.
 */
using Common.Messenger;
using ClientData;
using System;
using System.Collections.Generic;
using Config;
using Framework;
using UnityEngine;
using Modules.ClientSubmitData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Object = UnityEngine.Object;

namespace Modules.UI
{
    /// <summary>
    /// 与UI交互, control UI display, 监听UI事件
    /// </summary>
    public class KeyCtrl : MonoBehaviour, ILittleRedPointable
    {
        /// <summary>
        /// 根Obj
        /// </summary>
        [SerializeField]
        private GameObject root = null;
        /// <summary>
        /// 任务锁定时的节点背景图标
        /// </summary>
        [SerializeField]
        private GameObject objUnselectLock;   
        /// <summary>
        /// 任务解锁时的节点背景
        /// </summary>
        [SerializeField]
        private GameObject objUnselectUnlock;
        /// <summary>
        /// 选择中的节点背景图片
        /// </summary>
        [SerializeField]
        private GameObject objSelect;
        /// <summary>
        /// 锁定状态下显示的等级Label
        /// </summary>
        [SerializeField]
        private UILabel lblUnselectLockLv;
        /// <summary>
        /// 解锁状态下显示的等级Lable
        /// </summary>
        [SerializeField]
        private UILabel lblUnselectUnlockLv;
        /// <summary>
        /// 节点标志图片
        /// </summary>
        [SerializeField]
        private UISprite sprKey;
        /// <summary>
        /// 红点挂载节点
        /// </summary>
        [SerializeField]
        private Transform panelTrans;

        /// <summary>
        /// Created at most once per instance in InitInfo, as children of objSelect and
        /// objUnselectUnlock, so they show and hide with those backgrounds.
        /// </summary>
        private GameObject objYellowEffect;
        private GameObject objBlueEffect;
        /// <summary>
        /// Backing cache for cachedGameObject.
        /// </summary>
        private GameObject obj;
        /// <summary>
        /// 节点总数
        /// </summary>
        public static int count = 0;
        /// <summary>
        /// 当前节点Index
        /// </summary>
        private int currIndex;
        /// <summary>
        /// 当前的进度，根据index和总节点数得出
        /// </summary>
        private float sliderVal;
        /// <summary>
        /// 当前节点对应的配置表
        /// </summary>
        private Item_t_quest CurrConfig;
        /// <summary>
        /// 当前节点对应的任务数据
        /// </summary>
        private ClientQuestData CurrQuestData;

        /// <summary>
        /// Assigned by ShowUI before InitInfo runs; RefreshBtnStatus reads CurrData.isSelected, so
        /// it must be set before any refresh.
        /// </summary>
        public MainKeyData CurrData;

        #region 属性

        /// <summary>
        /// 获取节点根Obj缓存
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }
        /// <summary>
        /// 获取目前滑动器的进度值
        /// </summary>
        public float SliderValue
        {
            get
            {
                // Guards the division below before any node has been initialised.
                if(count == 0)
                {
                    return 0;
                }
                // The 1f forces float division; for index 2 and count 4 this gives 0.5, where
                // integer division would give 0.
                return 1f * currIndex / count;
            }
        }
        /// <summary>
        /// 获取当前节点对应的任务配置
        /// </summary>
        public Item_t_quest Config
        {
            get { return this.CurrConfig; }
        }
        #endregion

        #region 脚本声明周期

        private void Awake()
        {
            // Both backgrounds must be assigned in the inspector, as UIEventListener.Get is called
            // on them directly.
            UIEventListener.Get(objUnselectLock).onClick = ClickLockBtn;
            UIEventListener.Get(objUnselectUnlock).onClick = ClickUnlockBtn;
        }
        #endregion
        /// <summary>
        /// 点击了未解锁或者已解锁未选中时的Btn事件
        /// </summary>
        private void ClickLockBtn(GameObject go)
        {
            // Listeners get this node and false; the unlocked handler below sends the same
            // message.
            Messenger<KeyCtrl,bool>.Broadcast("RefreshMainTaskShow",this,false);
        }
        /// <summary>
        /// 点击了未解锁或者已解锁未选中时的Btn事件
        /// </summary>
        private void ClickUnlockBtn(GameObject go)
        {
            Messenger<KeyCtrl, bool>.Broadcast("RefreshMainTaskShow", this, false);
        }
        /// <summary>
        /// 控制节点是否展示
        /// </summary>
        public void SetActive(bool value)
        {
            cachedGameObject.SetActive(value);
        }
        /// <summary>
        /// 设置根Obj的坐标
        /// </summary>
        private void SetRootPos(Vector3 pos)
        {
            root.transform.localPosition = pos;
        }

        /// <summary>
        /// Hides every state first so that at most one background is visible afterwards; when not
        /// selected and with no config, everything stays hidden.
        /// </summary>
        public void RefreshBtnStatus()
        {
            objUnselectLock.SetActive(false);
            objUnselectUnlock.SetActive(false);
            objSelect.SetActive(false);
            lblUnselectUnlockLv.cachedGameObject.SetActive(false);
             if (CurrData.isSelected)
            {
                // The selected branch reads CurrConfig without a null check, so a selected node
                // needs a config; its level is also published to ClientTask.CurrSelectKeyLevel.
                ClientTask.CurrSelectKeyLevel = CurrConfig.f_TaskLevel;
                lblUnselectUnlockLv.cachedGameObject.SetActive(true);
                //选中的话显示通用选择态不显示红点
                objSelect.SetActive(true);
            }
            else
            {
                if (CurrConfig != null)
                {
                    lblUnselectUnlockLv.cachedGameObject.SetActive(true);
                    //设置Key节点未选中状态，注意和选择状态区分
                    if (CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= CurrConfig.f_TaskLevel)
                    {
                        sprKey.alpha = 1;
                        objUnselectUnlock.SetActive(true);
                    }
                    else
                    {
                        sprKey.alpha = 0.5f;
                        objUnselectLock.SetActive(true);
                        lblUnselectUnlockLv.cachedGameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化关键节点的位置以及配置
        /// </summary>
        public void InitInfo(Vector3 pos, Item_t_quest config,int index,GameObject blueEffext,GameObject yellowEffect)
        {
            // Incremented on every call, including repeat calls on the same node, so SliderValue
            // depends on how many times nodes were initialised.
            count++;
            this.currIndex = index;
            // A null config keeps any earlier CurrConfig and skips the label, effect and state
            // refresh.
            if (null != config)
            {
                CurrConfig = config;
                var strLv = string.Format("LV:{0}",config.f_TaskLevel);
                lblUnselectUnlockLv.text = strLv;
                lblUnselectLockLv.text = strLv;
                // The null check on the field stops repeat InitInfo calls from stacking duplicate
                // effect instances.
                if (null == objYellowEffect && null != yellowEffect)
                {
                    objYellowEffect = NGUITools.AddChild(objSelect, yellowEffect);
                    objYellowEffect.transform.localPosition = new Vector3(3, 60, 0);
                    objYellowEffect.SetActive(true);
                }
                if (null == objBlueEffect && null != blueEffext)
                {
                    objBlueEffect = NGUITools.AddChild(objUnselectUnlock, blueEffext);
                    objBlueEffect.transform.localPosition = new Vector3(3, 60, 0);
                    objBlueEffect.SetActive(true);
                }
                RefreshBtnStatus();
            }
            //红点注册
            if (!cachedGameObject.name.Equals("key"))
            {
                cachedGameObject.name = "key";
                LittleRedPointManager.Singleton.Register(this);
            }
            SetActive(true);
        }

        #region UIController口方法
        /// <summary>
        /// 显示Key节点
        /// </summary>
        public void ShowUI(MainKeyData keyData)
        {
            // A null keyData is ignored and leaves the node unchanged.
            if (null != keyData)
            {
                CurrData = keyData;
                InitInfo(keyData.position, keyData.config, keyData.index,keyData.objBlueKeyEffect,keyData.objYellowKeyEffect);
            }
        }

        /// <summary>
        /// 隐藏Key节点
        /// </summary>
        public void HideUI()
        {
        }
        #endregion

        /// <summary>
        /// Anchors the task-type red point under panelTrans with a depth of 100 and an offset of
        /// (10, 100).
        /// </summary>
        private LittleRedPoint CreateRedPoint()
        {
            // The red point callback reads CurrConfig when it is evaluated and reports no red
            // point while no config has been set.
            return new LittleRedPoint(eFuncOpenKey.Task, panelTrans, 100, new Vector3(10, 100), () =>
             {
                 return CurrConfig != null && CSingleton<ClientTask>.Singleton.HadKeyResPoint(CurrConfig.f_TaskId);
             });
        }

        /// <summary>
        /// Each enumeration yields a new LittleRedPoint built by CreateRedPoint.
        /// </summary>
        public IEnumerable<LittleRedPoint> GetLittleRedPoint()
        {
            yield return CreateRedPoint();
        }
    }
}
