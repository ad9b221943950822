/*
 * Plays the new-function unlock sequence for one entry taken from the shared
 * NewFunManager.configList. When the window is shown, a coroutine removes the first entry, shows
 * its name and clones the matching world-map building onto this window. If the entry's building
 * type is 0, a scene object found by name is cloned instead. The coroutine then scales the clone
 * per building type and chains UI effects through LoadEffect, which keeps only one effect instance
 * alive at a time. It shrinks the building, slides the effect toward the building's position,
 * plays the final effect there and closes the window. NewFunItemCtrl is an icon item whose
 * background fade chains into its icon fade. NewFunExtendData carries levels passed as window
 * data, and NewFunManager holds the static queue.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UIAnimation.Actions;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 开放新功能提示
    /// LTitle为左侧小图标
    /// </summary>
    public class UI_NewFunTipWnd : UIWndBase
    {
        [SerializeField]
        private GameObject objBG;
        [SerializeField]
        private UILabel titleLabel;
        [SerializeField]
        private UISprite sprTitle;
        [SerializeField]
        private UISprite sprBG;
        [SerializeField]
        private Vector3 vecBGOrigin;
        [SerializeField]
        private GameObject objLTitleFlag;
        [SerializeField]
        private GameObject objRTitleFlag;
        [SerializeField]
        private Vector3 vec3LOrigin;
        [SerializeField]
        private Vector3 vec3ROrigin;
        [SerializeField]
        private TweenScale bgTs;
        [SerializeField]
        private TweenTransform lTitleFlagAni;
        [SerializeField]
        private TweenTransform rTitleFlagAni;
        [SerializeField]
        private Transform itemGridCenter;
        private NewFunExtendData CurrExtendData;
        private List<NewFunItemCtrl> CurrAllNewFunList = new List<NewFunItemCtrl>();
        /// <summary>
        /// AsyncShowInfo loads entries 0 through 3 of this array in that order, one at a time.
        /// </summary>
        private string[] effectAnis = {
            "uifx_gnkq_001",  //背景
            "uifx_gnkq_002",  //建筑物
            "uifx_gnkq_003",  //出现
            "uifx_gnkq_004",   //开启
            "uifx_gnkq_005"   //左右光带
        };

        private float showTime = 10f;

        private GameObject obj;
        /// <summary>
        /// Caches gameObject on first access and returns the cached reference afterwards.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj) { obj = gameObject; }
                return obj;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(objBG).onClick = this.OnClickBG;
            // The window object starts inactive; OnShowWnd reactivates it through SetActiveByRoot.
            cachedGameObject.SetActive(false);
            // The background scale and both title-flag positions are reset to their serialized
            // origins, so the title tweens start from a known state.
            sprBG.cachedTransform.localScale = vecBGOrigin;
            SetTitleFlagStatus(false);
            objLTitleFlag.transform.localPosition = vec3LOrigin;
            objRTitleFlag.transform.localPosition = vec3ROrigin;

            sprTitle.alpha = 0;
            // When the left title-flag tween finishes, every item in CurrAllNewFunList starts its
            // own fade.
            lTitleFlagAni.SetOnFinished(this.PlayerIconBGAnimation);
        }

        //界面初始设置
        private void SetTitleFlagStatus(bool isShow)
        {
            objLTitleFlag.SetActive(isShow);
            objRTitleFlag.SetActive(isShow);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_new_fun_tip;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            SetActiveByRoot(true);
            if (null != wndData && null != wndData.ExData)
            {
                // ExData is cast with as, so data of another type leaves CurrExtendData null; a
                // null wndData or ExData keeps the previous value.
                CurrExtendData = wndData.ExData as NewFunExtendData;
            }
            // The whole sequence runs in this coroutine, so it stops if the component is disabled
            // or destroyed.
            StartCoroutine(this.AsyncShowInfo());
        }

        private EffectAssetItem effectAsset;
        private GameObject effectGo;

        private IEnumerator AsyncShowInfo()
        {
            // Requires at least one entry in configList. The entry shown is removed, so the next
            // show takes the following one.
            var levelLock = NewFunManager.configList[0];
            NewFunManager.configList.Remove(levelLock);
            //建筑物展示

            var endPos = Vector3.zero;
            Vector3 buildIngScale = new Vector3(11, 11, 11);

            titleLabel.text = levelLock.f_FuncName;
            yield return LoadEffect(effectAnis[0], new Vector3(0, -160, 0));
            // Maps config value n to BuildingType value n - 1. The map camera is then asked to
            // centre on that building; its completion callback is empty, so the sequence does not
            // wait for the move.
            WorldMapView.BuildingType curBuildingType = (WorldMapView.BuildingType)(levelLock.f_BuildingType - 1);
            AppInterface.GUIModule.WorldMapCtrl.View.MoveBuildingToCenter(curBuildingType, () =>
            {

            });

            WorldMapView.Building building = AppInterface.GUIModule.WorldMapCtrl.View.GetBuilding(curBuildingType);

            GameObject NewBuilding;
            // For building type 0, the scene object named by f_BuildingName is cloned under
            // itemGridCenter at its world position. The clone's resulting local position is saved
            // as endPos, which the effect later travels to; the clone is then placed at x 12 with
            // scale 2.
            if (levelLock.f_BuildingType == 0)
            {
                GameObject buildObj = GameObject.Find(levelLock.f_BuildingName);
                NewBuilding = GameObject.Instantiate<GameObject>(
                    buildObj, buildObj.transform.position,
                    Quaternion.identity, itemGridCenter
                    );
                endPos = NewBuilding.transform.localPosition;
                NewBuilding.transform.localPosition = new Vector3(12, 0, 0);
                buildIngScale = new Vector3(2, 2, 2);
                NewBuilding.transform.localScale = buildIngScale;
            }
            else
            {
                // For other types, the map building's object is cloned under this window at a
                // fixed local offset.
                NewBuilding = GameObject.Instantiate<GameObject>(building.Obj.gameObject, this.transform);
                NewBuilding.transform.localPosition = new Vector3(0, 10, -6);
            }
            // Each special building hides some of its child objects under its Tween path and gets
            // its own scale. The value left in buildIngScale becomes the starting size for the
            // shrink.
            if (curBuildingType == WorldMapView.BuildingType.ElvenTown)
            {
                Transform guangTf = NewBuilding.transform.Find("Tween/jinglingcheng/GameObject");
                if (guangTf)
                {
                    guangTf.gameObject.SetActive(false);
                }
                buildIngScale = new Vector3(5.6f, 5.6f, 5.6f);
                NewBuilding.transform.localPosition = new Vector3(0, 30, -6);
                NewBuilding.transform.localScale = buildIngScale;
            }
            if (curBuildingType == WorldMapView.BuildingType.Arena)
            {
                Transform guangTf = NewBuilding.transform.Find("Tween/jingjichang");
                if (guangTf)
                {
                    foreach (Transform t in guangTf.transform)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
                buildIngScale = new Vector3(6f, 6f, 6f);
                NewBuilding.transform.localScale = buildIngScale;
            }

            if (curBuildingType == WorldMapView.BuildingType.Mall)
            {
                Transform guangTf = NewBuilding.transform.Find("Tween/shangcheng");
                if (guangTf)
                {
                    foreach (Transform t in guangTf.transform)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
                buildIngScale = new Vector3(6f, 6f, 6f);
                NewBuilding.transform.localScale = buildIngScale;
            }

            if (curBuildingType == WorldMapView.BuildingType.HallofFame)
            {
                Transform guangTf = NewBuilding.transform.Find("Tween/paihangbang");
                if (guangTf)
                {
                    foreach (Transform t in guangTf.transform)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
                buildIngScale = new Vector3(6f, 6f, 6f);
                NewBuilding.transform.localScale = buildIngScale;
            }

            if (curBuildingType == WorldMapView.BuildingType.DanceHall)
            {
                Transform guangTf = NewBuilding.transform.Find("Tween/wudaodating/guangxian_001 (2)");
                if (guangTf)
                {
                    guangTf.gameObject.SetActive(false);
                }
                NewBuilding.transform.localScale = buildIngScale;
            }

            // This if/else chain sets the final scale. WishingWell uses 5, ImagingCenter,
            // DanceRegiment and Idol use 7, and every other type keeps buildIngScale as set above:
            // 11 by default, 2 for type 0, or 5.6 or 6 from the earlier blocks.
            if (curBuildingType == WorldMapView.BuildingType.WishingWell)
            {
                Transform guangTf = NewBuilding.transform.Find("Tween/xuyuanchi");
                if (guangTf)
                {
                    foreach (Transform t in guangTf.transform)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
                buildIngScale = new Vector3(5, 5, 5);
                NewBuilding.transform.localScale = buildIngScale;
            }
            else if (
                     curBuildingType == WorldMapView.BuildingType.ImagingCenter ||
                     curBuildingType == WorldMapView.BuildingType.DanceRegiment ||
                     curBuildingType == WorldMapView.BuildingType.Idol)
            {
                buildIngScale = new Vector3(7, 7, 7);
                NewBuilding.transform.localScale = buildIngScale;
            }
            else
            {
                NewBuilding.transform.localScale = buildIngScale;
            }
            // Every descendant of the clone is moved to the NGUI layer, matching the UI it is
            // displayed in.
            Transform[] all = NewBuilding.GetComponentsInChildren<Transform>();
            for (int i = 0; i < all.Length; i++)
            {
                all[i].gameObject.layer = LayerMask.NameToLayer("NGUI");
            }
            yield return new WaitForSeconds(1.5f);
            yield return LoadEffect(effectAnis[1], new Vector3(0, 0, 0));

            bgTs.gameObject.SetActive(false);
            // The shrink runs 50 steps, with i * 0.02 going from 0 to 0.98, so the last scale is
            // 2% of the start; for example, 6 becomes 0.12. Each wait ends on a frame, so the
            // shrink takes at least 50 frames.
            for (var i = 0; i < 50; i++)
            {
                NewBuilding.transform.localScale = Vector3.Lerp(buildIngScale, Vector3.zero, i * 0.02f);
                yield return new WaitForSeconds(0.01f);
            }
            titleLabel.gameObject.SetActive(false);
            objBG.SetActive(false);
            sprTitle.gameObject.SetActive(false);
            objLTitleFlag.SetActive(false);
            objRTitleFlag.SetActive(false);
            yield return LoadEffect(effectAnis[2], new Vector3(0, 0, 0));
            //功能图标展示
            if (levelLock.f_BuildingType != 0)
            {
                Vector3 pos = AppInterface.GUIModule.WorldMapCtrl.View.Camera.WorldToScreenPoint(building.Obj.transform.position);
                endPos = GameHelper.TransformScreenPosToNGUIPos(pos);
            }


            // The effect moves from the centre in steps of 0.02 up to 0.98 of the way to endPos.
            // The next LoadEffect then replaces it with the last effect placed exactly at endPos.
            for (var i = 1; i < 50; i++)
            {
                effectGo.transform.localPosition = Vector3.Lerp(new Vector3(0, 0, 0), endPos, i * 0.02f);
                yield return new WaitForSeconds(0.01f);
            }

            yield return LoadEffect(effectAnis[3], endPos);

            yield return new WaitForSeconds(0.9f);
            Close();
        }

        /// <summary>
        /// Destroys the previous effect asset and instance, starts loading the named effect and
        /// yields once per frame until the load callback has created the new instance under this
        /// window at the given local position.
        /// </summary>
        IEnumerator LoadEffect(string name, Vector3 postion)
        {
            if (null != effectAsset)
            {
                effectAsset.Destroy();
                effectAsset = null;
            }
            if (effectGo != null)
            {
                UnityEngine.GameObject.Destroy(effectGo);
            }
            var loadDone = false;
            effectAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Kaiqi, name);
            effectAsset.Load(() =>
            {
                effectGo = UnityEngine.GameObject.Instantiate(effectAsset.Prefab, this.transform) as UnityEngine.GameObject;
                effectGo.transform.localPosition = postion;
                loadDone = true;
            });
            while (!loadDone)
            {
                yield return null;
            }
        }

        //标题框动画
        private void PlayTitleFlagAnimation()
        {
            sprTitle.alpha = 1;
            SetTitleFlagStatus(true);
            lTitleFlagAni.PlayForward();
            rTitleFlagAni.PlayForward();
        }

        /// <summary>
        /// Each item starts its background fade, which then chains into its icon fade.
        /// </summary>
        private void PlayerIconBGAnimation()
        {
            for (int i = 0, count = CurrAllNewFunList.Count; i < count; i++)
            {
                CurrAllNewFunList[i].PlayAnimation();
            }
        }


        private void OnClickBG(GameObject go)
        {

        }


        private void CloseUI() { OnClickBG(null); }
    }

    public class NewFunItemCtrl : MonoBehaviour
    {
        [SerializeField]
        private UISprite sprIconBG;
        [SerializeField]
        private UISprite sprIcon;
        [SerializeField]
        private UILabel lblFunName;
        [SerializeField]
        private TweenAlpha iconBGTa;
        [SerializeField]
        private TweenAlpha iconTa;

        private GameObject obj;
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
        /// Both sprites start fully transparent, and the background fade's completion is chained to
        /// the icon fade. InitInfo calls this on every use, so the chain is set again each time.
        /// </summary>
        private void InitAwake()
        {
            sprIconBG.alpha = 0;
            sprIcon.alpha = 0;
            iconBGTa.SetOnFinished(this.PlayIconAnimation);
        }

        public void InitInfo(Item_t_levellock config)
        {
            InitAwake();
            if (null != config)
            {
                // The icon sprite name is the eFuncOpenKey name of f_FuncID. A null config leaves
                // the sprite and label unchanged but still activates the item.
                sprIcon.spriteName = ((eFuncOpenKey)config.f_FuncID).ToString();
                lblFunName.text = config.f_FuncName;
            }
            cachedGameObject.SetActive(true);
        }

        public void PlayAnimation()
        {
            PlayerIconBGAnimation();
        }

        private void PlayerIconBGAnimation()
        {
            iconBGTa.PlayForward();
        }


        private void PlayIconAnimation()
        {
            iconTa.PlayForward();
        }

        /// <summary>
        /// Returns the NewFunItemCtrl on the given object itself, without cloning; Clone below adds
        /// a new instance under a parent instead.
        /// </summary>
        public static NewFunItemCtrl ShowFpsOnGUI(GameObject prefab)
        {
            return prefab.GetComponent<NewFunItemCtrl>();
        }

        public static NewFunItemCtrl Clone(GameObject parent, GameObject prefab)
        {
            return NGUITools.AddChild(parent, prefab).GetComponent<NewFunItemCtrl>();
        }
    }
    public class NewFunExtendData
    {
        public uint oldLevel;
        public uint newLevel;
    }

    public class NewFunManager
    {
        public static bool guideIng = false;
        /// <summary>
        /// A queue consumed from the front by AsyncShowInfo, one entry per show of the unlock
        /// window.
        /// </summary>
        public static List<Item_t_levellock> configList = new List<Item_t_levellock>();
    }
}
