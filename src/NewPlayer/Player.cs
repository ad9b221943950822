using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 角色模型: a body, named by its model id or by a resource, wearing the models of a list of
    /// equipments (each item's equip row names its model), and the animation clips it may play.
    /// The body and each costume load asynchronously; BeginLoad's callback runs once all have.
    /// </summary>
    public class Player
    {
        protected uint m_ModelID;
        protected string m_Resource;
        protected List<string> m_Actions;
        protected ModelAssetItem m_BodyAsset;
        protected Dictionary<uint, ClothAssetItem> m_Costumes = new Dictionary<uint, ClothAssetItem>();
        protected Dictionary<uint, GameObject> m_CostumeObjects = new Dictionary<uint, GameObject>();
        protected int m_Loading;
        protected Action m_OnLoaded;

        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject == null ? null : gameObject.transform; }
        }

        /// <summary>The clip playing now; a clip played once goes back to the common one.</summary>
        public string CurrentAnim { get; protected set; }
        protected string m_CommonAnim;
        protected float m_OnceAnimEnd = -1f;

        public bool IsLoadComplete { get; protected set; }

        public Player(uint modelID, List<string> actions)
        {
            m_ModelID = modelID;
            m_Actions = actions ?? new List<string>();
        }

        public Player(string resource, uint modelID, List<string> actions) : this(modelID, actions)
        {
            m_Resource = resource;
        }

        public uint ModelID
        {
            get { return m_ModelID; }
        }

        /// <summary>The item ids of the costumes worn.</summary>
        public List<uint> Costumes
        {
            get { return new List<uint>(m_Costumes.Keys); }
        }

        /// <summary>The foot bone, where the combo effects stand.</summary>
        public Transform BoneFoot
        {
            get { return transform == null ? null : transform.Find("Bip01/Bip01 Footsteps"); }
        }

        /// <summary>Where the body's model lies.</summary>
        protected virtual string BodyFolder
        {
            get { return ModelAssetHelp.SubFolder_Char; }
        }

        /// <summary>Where the costumes' models lie.</summary>
        protected virtual string ClothFolder
        {
            get { return ModelAssetHelp.SubFolder_Cloth; }
        }

        public virtual void BeginLoad(Action callback, List<uint> equips)
        {
            m_OnLoaded = callback;
            m_Loading = 1;
            string name = string.IsNullOrEmpty(m_Resource) ? m_ModelID.ToString() : m_Resource;
            m_BodyAsset = new ModelAssetItem(BodyFolder, name);
            m_BodyAsset.Load(() =>
            {
                gameObject = UnityEngine.Object.Instantiate(m_BodyAsset.Prefab) as GameObject;
                gameObject.name = name;
                if (equips != null)
                {
                    for (int i = 0; i < equips.Count; i++)
                    {
                        PutOnCostume(equips[i]);
                    }
                }
                OnPartLoaded();
            });
        }

        /// <summary>
        /// Loads the costume of an item and hangs it on the body; an item without an equip row
        /// has no model and is skipped.
        /// </summary>
        public void PutOnCostume(uint itemID)
        {
            if (m_Costumes.ContainsKey(itemID) || Config_t_equip.Singleton == null)
            {
                return;
            }
            Item_t_equip equip = Config_t_equip.Singleton.GetConfig(itemID);
            if (equip == null || string.IsNullOrEmpty(equip.f_Model))
            {
                return;
            }
            ClothAssetItem item = new ClothAssetItem(ClothFolder, equip.f_Model);
            m_Costumes[itemID] = item;
            m_Loading++;
            item.Load(() =>
            {
                if (gameObject != null && m_Costumes.ContainsKey(itemID))
                {
                    GameObject costume = UnityEngine.Object.Instantiate(item.Prefab) as GameObject;
                    costume.name = equip.f_Model;
                    costume.transform.parent = transform;
                    costume.transform.localPosition = Vector3.zero;
                    costume.transform.localRotation = Quaternion.identity;
                    m_CostumeObjects[itemID] = costume;
                }
                OnPartLoaded();
            });
        }

        public void PutOffCostume(uint itemID)
        {
            ClothAssetItem item;
            if (m_Costumes.TryGetValue(itemID, out item))
            {
                GameObject costume;
                if (m_CostumeObjects.TryGetValue(itemID, out costume))
                {
                    UnityEngine.Object.Destroy(costume);
                    m_CostumeObjects.Remove(itemID);
                }
                item.Destroy();
                m_Costumes.Remove(itemID);
            }
        }

        protected void OnPartLoaded()
        {
            m_Loading--;
            if (m_Loading == 0)
            {
                IsLoadComplete = true;
                if (m_Actions.Count > 0 && CurrentAnim == null)
                {
                    PlayCommonAnim(m_Actions[0]);
                }
                if (m_OnLoaded != null)
                {
                    Action cb = m_OnLoaded;
                    m_OnLoaded = null;
                    cb();
                }
            }
        }

        /// <summary>Stands in the first of its clips.</summary>
        public void PlayIdleAnim()
        {
            if (m_Actions.Count > 0)
            {
                PlayCommonAnim(m_Actions[0]);
            }
        }

        /// <summary>Plays a looping clip, the one a clip played once returns to.</summary>
        public virtual void PlayCommonAnim(string name)
        {
            m_CommonAnim = name;
            CurrentAnim = name;
            m_OnceAnimEnd = -1f;
        }

        /// <summary>Plays a clip once, a second long here since clips are art, then the common one.</summary>
        public virtual void PlayOnceAnim(string name)
        {
            CurrentAnim = name;
            m_OnceAnimEnd = Time.time + 1f;
        }

        public virtual void Update()
        {
            if (m_OnceAnimEnd >= 0f && Time.time >= m_OnceAnimEnd)
            {
                m_OnceAnimEnd = -1f;
                CurrentAnim = m_CommonAnim;
            }
        }

        public virtual void Destroy()
        {
            foreach (uint id in new List<uint>(m_Costumes.Keys))
            {
                PutOffCostume(id);
            }
            if (gameObject != null)
            {
                UnityEngine.Object.Destroy(gameObject);
                gameObject = null;
            }
            if (m_BodyAsset != null)
            {
                m_BodyAsset.Destroy();
                m_BodyAsset = null;
            }
            m_OnLoaded = null;
        }
    }
}
