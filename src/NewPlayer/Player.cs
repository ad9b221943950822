using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 角色模型: a body, named by its model id or by a resource, wearing the models of a list of
    /// equipments (each item's equip row names its model), and the animation clips it may play.
    /// The body and each costume load asynchronously; BeginLoad's callback runs once all have.
    /// </summary>
    public partial class Player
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

        /// <summary>The role the model shows; 0 for one that is no role.</summary>
        public uint RoleId;

        /// <summary>Runs each time the costumes being put on have all loaded.</summary>
        public event Action LoadPutOnFinish;

        /// <summary>The mount ridden, by item id, 0 when none is.</summary>
        public uint CurrentVehicle { get; protected set; }
        /// <summary>The one riding behind on this player's mount.</summary>
        protected Player m_Passenger;
        /// <summary>Whose mount this player rides behind on.</summary>
        protected Player m_Driver;

        public bool IsFly { get; protected set; }
        public bool IsInFlight { get; protected set; }
        public bool IsSitDownIng { get; set; }
        /// <summary>The spirit following the player; null when none does.</summary>
        public Room.RoomSpirit CurrSpirit;

        public Player(uint modelID, List<string> actions)
        {
            m_ModelID = modelID;
            m_Actions = actions ?? new List<string>();
        }

        public Player(string resource, uint modelID, List<string> actions) : this(modelID, actions)
        {
            m_Resource = resource;
        }

        /// <summary>Roles 1 and 2 are boys, the others girls.</summary>
        public Sex_Type PlayerSex
        {
            get { return m_ModelID == 1 || m_ModelID == 2 ? Sex_Type.Boy : Sex_Type.Girl; }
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

        /// <summary>Loads the body wearing the dyed items; the colour schemes are the costumes' art.</summary>
        public void BeginLoad(Action callback, List<DiscolorCustomData> equips, bool isPlayEnterAnim)
        {
            List<uint> ids = new List<uint>();
            for (int i = 0; i < equips.Count; i++)
            {
                ids.Add(equips[i].itemId);
            }
            BeginLoad(() =>
            {
                if (isPlayEnterAnim)
                {
                    PlayEnterCostumesAnim();
                }
                if (callback != null)
                {
                    callback();
                }
            }, ids);
        }

        /// <summary>Puts the items on; LoadPutOnFinish runs once they have loaded.</summary>
        public void LoadAndPutOnCostume(List<uint> itemIds)
        {
            m_Loading++;
            for (int i = 0; i < itemIds.Count; i++)
            {
                PutOnCostume(itemIds[i]);
            }
            OnPartLoaded();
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
                if (LoadPutOnFinish != null)
                {
                    LoadPutOnFinish();
                }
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

        /// <summary>Plays a clip over and over; it does not go back to the common one.</summary>
        public void PlayLoopAnim(string name)
        {
            CurrentAnim = name;
            m_OnceAnimEnd = -1f;
        }

        /// <summary>The clip of the costumes' entrance, once.</summary>
        public void PlayEnterCostumesAnim()
        {
            PlayOnceAnim("ruchang");
        }

        /// <summary>The equip rows of what is worn.</summary>
        protected IEnumerable<Item_t_equip> WornEquips()
        {
            foreach (uint id in m_Costumes.Keys)
            {
                Item_t_equip equip = Config_t_equip.Singleton.GetConfig(id);
                if (equip != null)
                {
                    yield return equip;
                }
            }
        }

        /// <summary>The worn costume whose colours can wake, the first with an effect; null for none.</summary>
        public Item_t_equip GetClothAwake()
        {
            foreach (Item_t_equip equip in WornEquips())
            {
                if (equip.f_CanEffect != 0)
                {
                    return equip;
                }
            }
            return null;
        }

        /// <summary>Whether a worn costume is of the top grade, which walks and runs its own way.</summary>
        public bool IsSLevelItem
        {
            get
            {
                foreach (Item_t_equip equip in WornEquips())
                {
                    if (equip.f_SpicialAction != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        #region 坐骑与飞行

        public bool IsRideVehicle
        {
            get { return CurrentVehicle != 0; }
        }

        public bool HasPassenger
        {
            get { return m_Passenger != null; }
        }

        public bool IsPassenger
        {
            get { return m_Driver != null; }
        }

        /// <summary>Mounts the worn mount, the costume whose equip row has a ride position.</summary>
        public void RideOnVehicle()
        {
            foreach (Item_t_equip equip in WornEquips())
            {
                if (equip.f_RidePosition != 0)
                {
                    CurrentVehicle = equip.f_ItemID;
                    if (!s_Riders.Contains(this))
                    {
                        s_Riders.Add(this);
                    }
                    PlayCommonAnim("qicheng");
                }
            }
        }

        /// <summary>Gets off the mount; whoever rides behind gets off too.</summary>
        public void RideDownVehicle()
        {
            CurrentVehicle = 0;
            s_Riders.Remove(this);
            if (m_Passenger != null)
            {
                m_Passenger.m_Driver = null;
                m_Passenger.PlayIdleAnim();
                m_Passenger = null;
            }
            if (m_Driver != null)
            {
                m_Driver.m_Passenger = null;
                m_Driver = null;
            }
            PlayIdleAnim();
        }

        /// <summary>Rides behind on the mount of whoever rides it.</summary>
        public void PassengerOnVehicle(uint vehicle)
        {
            m_Driver = null;
            foreach (Player driver in s_Riders)
            {
                if (driver.CurrentVehicle == vehicle && driver != this)
                {
                    m_Driver = driver;
                    driver.m_Passenger = this;
                }
            }
            PlayCommonAnim("qicheng_hou");
        }

        /// <summary>The players on mounts, whom a passenger may ride behind.</summary>
        private static List<Player> s_Riders = new List<Player>();

        /// <summary>Wings, a worn item of the wing kind, let a player fly.</summary>
        public bool IsCanFly
        {
            get
            {
                foreach (uint id in m_Costumes.Keys)
                {
                    Item_t_item item = Config_t_item.Singleton.GetConfig(id);
                    if (item != null && item.f_Type2 == (byte)ItemCloth_3rdType.Wing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Spreads the wings, when there are any.</summary>
        public void Fly()
        {
            IsFly = IsCanFly;
            if (IsFly)
            {
                PlayCommonAnim("fly");
            }
        }

        /// <summary>Whether a worn item is a flying item, and which.</summary>
        public bool IsCanFlighting(out uint itemID)
        {
            foreach (uint id in m_Costumes.Keys)
            {
                if (Config_t_activateflying.Singleton.IsFlightItem(id))
                {
                    itemID = id;
                    return true;
                }
            }
            itemID = 0;
            return false;
        }

        #endregion

        /// <summary>The catch is in, or lost: the player plays the clip, holding the rod no more.</summary>
        public void FishingComplete(string actionName, bool isSuccess)
        {
            PlayOnceAnim(actionName);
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
            RideDownVehicle();
            s_Riders.Remove(this);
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
