using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Aquarium
{
    /// <summary>
    /// The fish tank of an aquarium window: it puts a swimming fish in the content for each fish of
    /// the aquarium, lets dropped food sink and sends the nearest free fish after it. The fish and
    /// the food share one local space, the window's, of the size given by swimArea.
    /// </summary>
    public class AquariumCtrl : MonoBehaviour
    {
        public List<AquariumFishCtrl> allFishObj = new List<AquariumFishCtrl>();
        /// <summary>
        /// Half the width and height of the water around the content's centre.
        /// </summary>
        public Vector2 swimArea = new Vector2(500f, 250f);
        public float foodSinkSpeed = 40f;

        private GameObject m_Content;
        private List<GameObject> m_Foods = new List<GameObject>();
        private HashSet<GameObject> m_ChasedFoods = new HashSet<GameObject>();
        private List<ModelAssetItem> m_Models = new List<ModelAssetItem>();

        /// <summary>
        /// Whose aquarium this is: eating is asked for in the owner's name.
        /// </summary>
        public uint OwnerID { get; private set; }

        /// <summary>
        /// Fills the tank with the player's own fish, once the server has told of them if they
        /// were asked for; onLoaded runs once all are in.
        /// </summary>
        public void Init(GameObject content, Action onLoaded)
        {
            StartCoroutine(InitWhenKnown(content, onLoaded));
        }

        private IEnumerator InitWhenKnown(GameObject content, Action onLoaded)
        {
            while (CSingleton<ClientFish>.Singleton.AquariumInfoAsked)
            {
                yield return null;
            }
            InitOther(content, CSingleton<ClientFish>.Singleton.myAquariumFishDir, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, onLoaded);
        }

        /// <summary>
        /// Fills the tank with these fish of the owner's; onLoaded runs once all are in.
        /// </summary>
        public void InitOther(GameObject content, Dictionary<long, FishInfo> fishs, uint ownerID, Action onLoaded)
        {
            OnDispose();
            m_Content = content;
            OwnerID = ownerID;
            int left = fishs.Count;
            if (left == 0)
            {
                onLoaded?.Invoke();
                return;
            }
            foreach (FishInfo info in new List<FishInfo>(fishs.Values))
            {
                LoadFish(info, false, fish =>
                {
                    if (--left == 0)
                    {
                        onLoaded?.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// Puts one more fish in, shown by op; a new one (isNew) drops in from the surface.
        /// </summary>
        public void AddFish(FishInfo info, UI_Aquarium_FishOpObj op, bool isNew, Action onLoaded)
        {
            LoadFish(info, isNew, fish =>
            {
                op.Init(fish);
                onLoaded?.Invoke();
            });
        }

        public void DelFish(long fishID)
        {
            AquariumFishCtrl fish = allFishObj.Find(x => x.info.m_nFishID == fishID);
            if (fish != null)
            {
                allFishObj.Remove(fish);
                Destroy(fish.gameObject);
            }
        }

        public void AddFood(GameObject food)
        {
            food.transform.localPosition = new Vector3(UnityEngine.Random.Range(-swimArea.x, swimArea.x), swimArea.y, 0);
            m_Foods.Add(food);
        }

        public void RemoveFood(GameObject food)
        {
            m_Foods.Remove(food);
            m_ChasedFoods.Remove(food);
            Destroy(food);
        }

        public Vector3 RandomPoint()
        {
            return new Vector3(UnityEngine.Random.Range(-swimArea.x, swimArea.x), UnityEngine.Random.Range(-swimArea.y, swimArea.y), 0);
        }

        public void OnDispose()
        {
            foreach (AquariumFishCtrl fish in allFishObj)
            {
                if (fish != null)
                {
                    Destroy(fish.gameObject);
                }
            }
            allFishObj.Clear();
            foreach (GameObject food in m_Foods)
            {
                Destroy(food);
            }
            m_Foods.Clear();
            m_ChasedFoods.Clear();
            foreach (ModelAssetItem model in m_Models)
            {
                model.Destroy();
            }
            m_Models.Clear();
        }

        private void LoadFish(FishInfo info, bool isNew, Action<AquariumFishCtrl> onLoaded)
        {
            GameObject obj = new GameObject("fish_" + info.m_nFishID);
            obj.transform.parent = m_Content.transform;
            obj.transform.localScale = Vector3.one;
            AquariumFishCtrl fish = obj.AddComponent<AquariumFishCtrl>();
            fish.Init(this, info);
            if (isNew)
            {
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, swimArea.y, 0);
            }
            allFishObj.Add(fish);

            Item_t_fishing_handbook config = Config_t_fishing_handbook.Singleton.GetConfig(info.m_nFishType);
            if (config == null)
            {
                onLoaded(fish);
                return;
            }
            ModelAssetItem model = new ModelAssetItem(ModelAssetHelp.SubFolder_Item, config.f_Fish_Res);
            m_Models.Add(model);
            model.Load(() =>
            {
                if (obj != null && model.Prefab != null)
                {
                    GameObject show = Instantiate(model.Prefab, obj.transform) as GameObject;
                    show.transform.localPosition = Vector3.zero;
                }
                onLoaded(fish);
            });
        }

        private void Update()
        {
            float bottom = -swimArea.y;
            for (int i = 0; i < m_Foods.Count; i++)
            {
                GameObject food = m_Foods[i];
                Vector3 pos = food.transform.localPosition;
                if (pos.y > bottom)
                {
                    food.transform.localPosition = new Vector3(pos.x, Mathf.Max(bottom, pos.y - foodSinkSpeed * Time.deltaTime), pos.z);
                }
                if (!m_ChasedFoods.Contains(food))
                {
                    AquariumFishCtrl fish = NearestFreeFish(food.transform.localPosition);
                    if (fish != null)
                    {
                        fish.FindFood(food);
                        m_ChasedFoods.Add(food);
                    }
                }
            }
        }

        private AquariumFishCtrl NearestFreeFish(Vector3 pos)
        {
            AquariumFishCtrl nearest = null;
            float best = float.MaxValue;
            foreach (AquariumFishCtrl fish in allFishObj)
            {
                float d = Vector3.Distance(fish.transform.localPosition, pos);
                if (fish.IsFree && d < best)
                {
                    best = d;
                    nearest = fish;
                }
            }
            return nearest;
        }
    }
}
