/*
 * Builds and runs a 3D ranking stage. LoadModel loads the stage under a root object, adds a camera
 * that renders layers 8 and 10, and hides the world map. ShowPlatformModel then loads a platform
 * model and places one copy per rank type, except lover and master, on a ring, each copy driven by
 * a PlatformCtrl. Each PlatformCtrl loads its rank entries' character models and places them once
 * all have loaded. The ring spins in Update until a drag message turns auto-rotation off, and
 * Dispose tears everything down and shows the world map again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;

namespace Modules.UI
{
    public class PlatformCtrl : MonoBehaviour
    {
        private GameObject mGameObject;
        /// <summary>
        /// Caches this.gameObject on first access.
        /// </summary>
        public GameObject MGameObject
        {
            get
            {
                if (null == mGameObject)
                {
                    mGameObject = this.gameObject;
                }
                return mGameObject;
            }
        }

        private Camera targetCam;

        /// <summary>
        /// Transform the characters are attached to; Update turns it toward LookAtDirection every
        /// frame.
        /// </summary>
        public Transform Parent;

        private ERankType currRankType;

        /// <summary>
        /// Child path of this platform's effect node, which is shown only when the rank has
        /// entries.
        /// </summary>
        private string effectPath = "RankYuanTai/FX";

        private GameObject EffectNode;

        List<GeneralItemData> currGeneralData;

        /// <summary>
        /// totalCount is set from the entry count before loading starts; each load callback raises
        /// currLoadCount, and layout runs when the two match.
        /// </summary>
        private int totalCount;
        private int currLoadCount;

        /// <summary>
        /// Sideways shift applied when exactly two characters share a platform.
        /// </summary>
        private float offsetX = 0.25f;
        private bool isLoadModelComplete;

        public void InitInfo(ERankType rankType, Transform parent, Camera cam)
        {
            Parent = parent;
            this.targetCam = cam;
            // Rank types with no data leave the platform inactive and load nothing.
            if (CSingleton<ClientRank>.Singleton.CurrRankData.generalItemDataDic.ContainsKey(rankType))
            {
                currGeneralData = CSingleton<ClientRank>.Singleton.CurrRankData.generalItemDataDic[rankType];

                EffectNode = MGameObject.transform.Find(effectPath).gameObject;
                if (EffectNode != null)
                {
                    EffectNode.SetActive(currGeneralData.Count > 0);
                }

                LoadCharacter();
                // Tells "CreatePlatformFlag" listeners which rank this platform shows and which
                // transform it uses.
                Messenger<ERankType, Transform>.Broadcast("CreatePlatformFlag", rankType, MGameObject.transform);
                MGameObject.SetActive(true);
            }
        }

        void LoadCharacter()
        {
            if (null == currGeneralData)
            {
                return;
            }
            totalCount = currGeneralData.Count;
            foreach (var item in currGeneralData)
            {
                item.character.RoleId = item.otherRoleInfo.m_Info.m_nRoleID;
                // Each entry's equipment map becomes a list of item ID and discolor pairs for the
                // loader.
                List<NewPlayer.DiscolorCustomData> discolorCustomDataList = new List<NewPlayer.DiscolorCustomData>();
                foreach (var key in item.otherRoleInfo.m_ListEquip.Keys)
                {
                    NewPlayer.DiscolorCustomData data = new NewPlayer.DiscolorCustomData();
                    data.itemId = key;
                    data.discolor = item.otherRoleInfo.m_ListEquip[key];
                    discolorCustomDataList.Add(data);
                }
                // Loads run independently, and each one calls LoadCharacterCallback when it
                // finishes.
                item.character.BeginLoad(LoadCharacterCallback, discolorCustomDataList, false);
            }
        }

        void LoadCharacterCallback()
        {
            // The count is raised before the null check, which with Unity objects detects a
            // destroyed component, so late callbacks still count.
            currLoadCount++;
            if (null == this)
            {
                return;
            }
            // Layout waits for the last load; an empty entry list starts no loads, so
            // isLoadModelComplete stays false and Update does nothing.
            if (totalCount == currLoadCount)
            {
                isLoadModelComplete = true;
                int index = 0;
                foreach (var item in currGeneralData)
                {
                    float offset = 0;
                    // True only when exactly two models loaded: the first goes to x = -0.25 and
                    // the second to x = 0.25, while a single model, or three or more, all stand at
                    // x = 0.
                    if (currLoadCount > 1 && currLoadCount <= 2)
                    {
                        if (index == 0)
                        {
                            offset = -offsetX;
                        }
                        else if (index == 1)
                        {
                            offset = offsetX;
                        }                    
                    }
                    // Entries whose model has no game object are skipped, but they still advance
                    // index.
                    if (null != item.character.gameObject)
                    {
                        item.character.transform.parent = Parent;

                        item.character.transform.localPosition = new Vector3(offset, -0.25f, 0);
                        item.character.transform.localRotation = Quaternion.identity;
                        item.character.transform.localScale = Vector3.one;

                        item.character.RideOnVehicle();
                        item.ShowTopUI(targetCam);
                        // Layer 10 is one of the two layers the stage camera renders.
                        CommonFunc.SetLayer(Parent.gameObject, 10);
                    }
                    index++;
                }      
            }
        }

        /// <summary>
        /// Fixed world point that Parent faces each frame; it equals the position given to the
        /// RankRoot object.
        /// </summary>
        Vector3 LookAtDirection = new Vector3(1000, 1000, 1000);
        /// <summary>
        /// Unity calls this every frame; once loading is complete it aims Parent and drives each
        /// character's Update by hand.
        /// </summary>
        void Update()
        {
            if (!isLoadModelComplete)
            {            
                return;
            }
            if (null != Parent)
            {
                Parent.LookAt(LookAtDirection);
            }
            if (null != currGeneralData)
            {
                for (int i = 0;i < currGeneralData.Count;i++)
                {
                    currGeneralData[i].character.Update();
                }
            }
        }

        /// <summary>
        /// Disposes every rank entry on this platform, then deactivates and destroys the platform
        /// object; RankController.Dispose calls this for each platform.
        /// </summary>
        public void Dispose()
        {
            if (null != currGeneralData)
            {
                for (int i = 0,max = currGeneralData.Count; i < max; i ++)
                {
                    currGeneralData[i].Dispose();
                }
            }        
            MGameObject.SetActive(false);
            Destroy(MGameObject);
        }
    }

    public class RankController
    {
        private GameObject root;
        /// <summary>
        /// Created on first access at (1000,1000,1000), far from the world origin; Dispose destroys
        /// it, and the next access makes a new one.
        /// </summary>
        public GameObject Root
        {
            get
            {
                if (null == root)
                {
                    root = new GameObject("RankRoot");
                    root.transform.localPosition = new Vector3(1000, 1000, 1000);
                }
                return root;
            }
        }

        /// <summary>
        /// Static, so other code can read it through StageCam; it is null before the stage loads
        /// and again after Dispose.
        /// </summary>
        private static Camera StageCamera;
        public static Camera StageCam
        {
            get
            {
                return StageCamera;
            }
        }

        List<PlatformCtrl> PlatformCtrlList = new List<PlatformCtrl>();

        private GameObject StageObject;
        private ModelAssetItem StageAssetItem;
        private bool isLoadStageFinished;

        private GameObject PlatformRoot;

        private GameObject PlatformObject;
        private ModelAssetItem PlatformAssetItem;
        private bool isLoadPlatformFinished;
        private Vector3[] PlatformPositionArray;

        /// <summary>
        /// Callback stored by ShowPlatformModel and run once the platforms are placed.
        /// </summary>
        private System.Action loadPlatformFinishedAction;

        public bool IsLoadFinished
        {
            get
            {
                return isLoadFinished;
            }        
        }
        private bool isLoadFinished;

        // 旋转速度
        private float autoRotateSpeed = 10;
        // 拖转速度
        private float m_DragLimit = 0.5f;

        private GameObject lightObj;
        private float m_Rotation;

        private bool isInitData = false;
        /// <summary>
        /// Registers the drag handler and starts the stage load; isInitData tells Dispose that
        /// there is something to undo.
        /// </summary>
        public void LoadModel()
        {
            isInitData = true;
            Messenger<Vector2, bool>.AddListener("DragMakeRankPlatformRotate", DragMakePlatformRotate);

            UICoroutine.uiCoroutine.StartCoroutine(LoadAllStaticModel());
        }

        /// <summary>
        /// Starts the stage asset load only while no stage asset is held; the stage itself is built
        /// in OnFinishedLoadStageModelHandel when the asset arrives.
        /// </summary>
        IEnumerator LoadAllStaticModel()
        {
            // load stage
            isLoadStageFinished = false;
            if (StageAssetItem == null)
            {
                StageAssetItem = new ModelAssetItem(Common.ModelAssetHelp.SubFolder_Rank, "rankscene");
                StageAssetItem.Load(OnFinishedLoadStageModelHandel);
            }
            if (!isLoadStageFinished)
            {
                yield return null;
            }
        }
        private void OnFinishedLoadStageModelHandel()
        {
            isLoadStageFinished = true;
            StageObject = GameObject.Instantiate(StageAssetItem.Prefab) as GameObject;
            StageObject.transform.parent = Root.transform;
            StageObject.transform.localPosition = Vector3.zero;
            StageObject.transform.localRotation = Quaternion.identity;
            StageObject.transform.localScale = Vector3.one;
            StageObject.SetActive(true);

            GameObject cameraObj = new GameObject("Camera");
            cameraObj.transform.parent = Root.transform;
            cameraObj.transform.localPosition = new Vector3(0.23f, 1.09f,-1.85f);
            // The camera sits just in front of the stage and turns 180 degrees about Y, so it
            // looks along -Z toward the platform ring centred at z = -8.34.
            cameraObj.transform.Rotate(2.6f, 180, 0);

            CommonFunc.SetLayer(StageObject, 10);

            StageCamera = cameraObj.AddComponent<Camera>();
            // Renders only layers 8 and 10, so the stage, platforms and characters set to layer 10
            // are visible to it.
            StageCamera.cullingMask = 1 << 8 | 1 << 10;
            // Depth -1 draws this camera before cameras with a higher depth.
            StageCamera.depth = -1f;
            StageCamera.fieldOfView = 45f;
            StageCamera.farClipPlane = 50f;

            CreateLight();

            // Hides the world map while the stage exists; Dispose shows it again.
            AppInterface.GUIModule.WorldMapCtrl.SetActive(false);
        }

        /// <summary>
        /// StageCamera is handed to each platform when it is placed, so it is null there if the
        /// stage has not finished loading.
        /// </summary>
        public void ShowPlatformModel(System.Action act)
        {
            loadPlatformFinishedAction = act;        
            UICoroutine.uiCoroutine.StartCoroutine(LoadPlatformModel());
        }
        IEnumerator LoadPlatformModel()
        {
            isLoadPlatformFinished = false;
            if (PlatformAssetItem == null)
            {
                PlatformAssetItem = new ModelAssetItem(Common.ModelAssetHelp.SubFolder_Rank, "RankYuanTai");
                PlatformAssetItem.Load(OnFinishedLoadPlatFormHandle);
            }
            if (!isLoadPlatformFinished)
            {
                yield return null;
            }
        }

        private void CreateLight()
        {
            AppInterface.GUIModule.GetUIModelLight(0.75f);
        }

        private void OnFinishedLoadPlatFormHandle()
        {
            isLoadPlatformFinished = true;

            PlatformRoot = new GameObject("PlatformRoot");
            PlatformRoot.transform.parent = Root.transform;
            PlatformRoot.transform.localPosition = new Vector3(0.5f,0.3f,-8.34f);
            PlatformRoot.transform.localRotation = Quaternion.identity;
            PlatformRoot.transform.localScale = Vector3.one;        

            PlatformObject = GameObject.Instantiate(PlatformAssetItem.Prefab) as GameObject;
            // The prototype stays inactive as a template, and copies start inactive too, until
            // PlatformCtrl.InitInfo activates those whose rank has data.
            PlatformObject.SetActive(false);
            PlatformObject.transform.parent = Root.transform;
            PlatformObject.transform.localPosition = Vector3.zero;
            PlatformObject.transform.localRotation = Quaternion.identity;
            PlatformObject.transform.localScale = Vector3.one;

            CommonFunc.SetLayer(PlatformObject, 10);

            Vector3 centerPos = Vector3.zero;

            Dictionary<ERankType, List<ClientData.GeneralItemData>> refData = CSingleton<ClientData.ClientRank>.Singleton.CurrRankData.generalItemDataDic;
            // One platform per rank type except lover and master; for example, 6 rank types
            // including both give 4 platforms.
            int platformMaxCount = refData.Count;
            if (refData.ContainsKey(ERankType.ERankDataType_Lover))
            {
                platformMaxCount--;
            }
            if (refData.ContainsKey(ERankType.ERankDataType_Master))
            {
                platformMaxCount--;
            }

            // Ring of radius 2.5 around PlatformRoot's origin.
            InitPosFromCircularRing(out PlatformPositionArray, centerPos, platformMaxCount, 2.5f);
            if (PlatformPositionArray != null)
            {
                int index = 0;
                // index counts only placed platforms, so it stays in step with the ring positions
                // even when skipped types come first.
                foreach (ERankType key in refData.Keys)
                {
                    switch (key)
                    {
                        case ERankType.ERankDataType_Master:
                        case ERankType.ERankDataType_Lover:
                            break;
                        default:
                            {
                                GameObject parentObj = new GameObject(string.Format("Platform_{0}", index.ToString()));
                                parentObj.transform.parent = PlatformRoot.transform;
                                parentObj.transform.localPosition = PlatformPositionArray[index];
                                parentObj.transform.localRotation = Quaternion.identity;
                                parentObj.transform.localScale = Vector3.one;

                                GameObject platformObj = GameObject.Instantiate<GameObject>(PlatformObject);
                                platformObj.transform.parent = parentObj.transform;
                                platformObj.transform.localPosition = Vector3.zero;
                                platformObj.transform.localRotation = Quaternion.identity;
                                platformObj.transform.localScale = Vector3.one;

                                PlatformCtrl info = platformObj.AddComponent<PlatformCtrl>();
                                // Characters attach to parentObj, which sits on the ring, rather
                                // than to the copied model.
                                info.InitInfo(key, parentObj.transform, StageCamera);
                                PlatformCtrlList.Add(info);
                                index++;
                            }
                            break;
                    }                
                }

                if (loadPlatformFinishedAction != null)
                {
                    loadPlatformFinishedAction();
                }

            }
            // Auto-rotation starts once the platforms exist; a drag message can switch it off.
            isAutoRotate = true;
        }

        /// <summary>
        /// 在圆环上均匀分布位置
        /// </summary>
        /// <param name="posArray"></param>
        /// <param name="centerPos"></param>
        /// <param name="count"></param>
        /// <param name="radius"></param>
        private void InitPosFromCircularRing(out Vector3[] posArray, Vector3 centerPos, int count, float radius)
        {
            // The angle step is 360/count degrees in radians; for count 4 this gives (2.5,0,0),
            // (0,0,2.5), (-2.5,0,0) and (0,0,-2.5) around centerPos, up to float rounding.
            posArray = new Vector3[count];
            // 计算当前角度
            float rad = (360.0f / count) * Mathf.Deg2Rad;
            for (int i = 0, max = count;i < max;i++)
            {
                float x = radius * Mathf.Cos(rad * i);
                float z = radius * Mathf.Sin(rad * i);
                Vector3 posOff = new Vector3(x, 0.0f, z) + centerPos;
                posArray[i] = posOff;
            }
        }

        public void Dispose()
        {
            // Returns at once unless LoadModel has run since the last Dispose, so repeated calls
            // do nothing.
            if (!isInitData)
            {
                return;
            }
            isInitData = false;
            Messenger<Vector2, bool>.RemoveListener("DragMakeRankPlatformRotate", DragMakePlatformRotate);
            // Stage
            if (StageAssetItem != null)
            {
                StageAssetItem.Destroy();
                StageAssetItem = null;
            }        
            isLoadFinished = false;
            isLoadStageFinished = false;
            StageCamera = null;

            if (null != root)
            {
                // Destroying root also removes the stage, camera, platform ring and prototype,
                // since all of them are its children.
                GameObject.Destroy(root);
                root = null;
            }
            if (PlatformAssetItem != null)
            {
                PlatformAssetItem.Destroy();
            }
            PlatformAssetItem = null;

            if (PlatformCtrlList.Count > 0)
            {
                for (int i = 0, max = PlatformCtrlList.Count; i < max; i ++)
                {
                    PlatformCtrlList[i].Dispose();
                }
                PlatformCtrlList.Clear();
            }

            AppInterface.GUIModule.WorldMapCtrl.SetActive(true);
            loadPlatformFinishedAction = null;
        }

        /// <summary>
        /// Has to be called each frame from outside, since RankController is not a MonoBehaviour;
        /// it spins the ring at autoRotateSpeed degrees per second about Y.
        /// </summary>
        public void Update()
        {
            if (null == PlatformRoot)
            {
                return;
            }
            if (!isAutoRotate)
            {
                return;
            }
            PlatformRoot.transform.Rotate(0, Time.deltaTime * autoRotateSpeed, 0);
        }

        bool isAutoRotate = false;
        /// <summary>
        /// Messenger handler: makeRotate sets auto-rotation, and the ring turns by -delta.x times
        /// 0.5 degrees; for example, a drag of 20 on x turns it by -10 degrees.
        /// </summary>
        void DragMakePlatformRotate(Vector2 delta, bool makeRotate)
        {
            isAutoRotate = makeRotate;
            if (null != PlatformRoot)
            {
                PlatformRoot.transform.Rotate(Vector3.up, -delta.x * m_DragLimit);
            }
        }
    }
}
