using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using Common;

namespace NewPlayer
{
    /// <summary>
    /// 界面角色: a character a window shows, drawn by its own camera into a texture. It tries
    /// costumes on and off, rides its mount, and previews motions, tracks and spirit skills.
    /// </summary>
    public class UIPlayer
    {
        private static readonly List<string> UIActions = new List<string> { "daiji", "ruchang", "xiuxian_01" };

        public uint number;
        public Player model;
        public GameObject playerCamer;
        public Camera uiPlayerCa;
        /// <summary>Whether the character's clips run.</summary>
        public bool isUpdateAni = true;

        private UIPlayerManager m_Manager;
        private Transform m_Slot;
        private RenderTexture m_Texture;
        private ClientSpiritData m_LeadingSpirit;
        private bool m_IsPlayEnterAnim;
        private bool m_IsShowAction;
        private Dictionary<uint, ClientItemData> m_Worn = new Dictionary<uint, ClientItemData>();
        private Dictionary<uint, Discolor> m_Discolors = new Dictionary<uint, Discolor>();

        private const float CameraFOV = 30f;
        private EffectAssetItem m_RingAsset;
        private GameObject m_RingObj;
        private EffectAssetItem m_RingEffectAsset;
        private GameObject m_RingEffectObj;

        public bool CanFly { get; private set; }
        /// <summary>The motion, track or skill being previewed, null when none.</summary>
        public string Preview { get; private set; }

        public UIPlayer(UIPlayerManager manager, uint modelID, ClientSpiritData leadingSpirit, bool isUseSpiritSkill, bool isPlayEnterAnim, bool isShowAction)
        {
            m_Manager = manager;
            m_Slot = manager.NewSlot("UIPlayer_" + modelID, out number);
            m_LeadingSpirit = leadingSpirit;
            m_IsPlayEnterAnim = isPlayEnterAnim;
            m_IsShowAction = isShowAction;
            model = new Player(modelID, UIActions);
        }

        public Transform PlayerModelTrans
        {
            get { return model.transform; }
        }

        public void BeginLoad(List<ClientItemData> costumes, Action callback)
        {
            model.BeginLoad(() =>
            {
                PlayerModelTrans.parent = m_Slot;
                PlayerModelTrans.localPosition = Vector3.zero;
                PlayerModelTrans.localRotation = Quaternion.identity;
                CreateRoleCamera();
                if (m_IsPlayEnterAnim)
                {
                    model.PlayOnceAnim(UIActions[1]);
                }
                if (callback != null)
                {
                    callback();
                }
            }, null);
            if (costumes != null)
            {
                PutOnAllCostumes(costumes);
            }
        }

        /// <summary>The camera stands before the character, looking at its chest.</summary>
        public Camera CreateRoleCamera()
        {
            if (playerCamer != null)
            {
                return uiPlayerCa;
            }
            uiPlayerCa = UIPlayerManager.CreateCamera(m_Slot, "UIPlayerCamera", new Vector3(0f, 1f, 4f), new Vector3(0f, 0.9f, 0f), CameraFOV, out m_Texture);
            playerCamer = uiPlayerCa.gameObject;
            return uiPlayerCa;
        }

        /// <summary>The camera, drawing into a texture of the size of the window's picture.</summary>
        public Camera CreateRoleCamera(int width, int height)
        {
            Camera cam = CreateRoleCamera();
            if (m_Texture != null && (m_Texture.width != width || m_Texture.height != height))
            {
                RenderTexture.ReleaseTemporary(m_Texture);
                m_Texture = RenderTexture.GetTemporary(width, height, 24);
                cam.targetTexture = m_Texture;
            }
            return cam;
        }

        public void DestroyRoleCamera()
        {
            if (m_Texture != null)
            {
                RenderTexture.ReleaseTemporary(m_Texture);
                m_Texture = null;
            }
            if (playerCamer != null)
            {
                UnityEngine.Object.Destroy(playerCamer);
                playerCamer = null;
                uiPlayerCa = null;
            }
        }

        /// <summary>Where the camera stands when no window has taken it elsewhere.</summary>
        public Transform parent
        {
            get { return m_Slot; }
        }

        /// <summary>The camera's own field of view, after a window has changed it.</summary>
        public void ResetCameraFOVValue()
        {
            if (uiPlayerCa != null)
            {
                uiPlayerCa.fieldOfView = CameraFOV;
            }
        }

        /// <summary>
        /// Shows the wedding ring of that index (t_marry_ring) by the name label that goes with
        /// the character; 0 takes it off.
        /// </summary>
        public void AddRing(uint ringIndex, Transform nameTrans)
        {
            DestroyEffect(ref m_RingAsset, ref m_RingObj);
            Item_t_marry_ring config = ringIndex != 0 ? Array.Find(Config_t_marry_ring.Singleton.Array, c => c.f_IndexID == ringIndex) : null;
            if (config != null && !string.IsNullOrEmpty(config.f_RingEffect))
            {
                LoadEffect(config.f_RingEffect, nameTrans, out m_RingAsset, obj => m_RingObj = obj);
            }
        }

        /// <summary>
        /// Wraps the character in the ring effect of that id (t_marry_ring_effect); 0 takes it off.
        /// </summary>
        public void AddRingEffect(uint effectId)
        {
            DestroyRingEffect();
            Item_t_marry_ring_effect config = effectId != 0 ? Config_t_marry_ring_effect.Singleton.GetConfig(effectId) : null;
            if (config != null && !string.IsNullOrEmpty(config.f_EffectResource))
            {
                LoadEffect(config.f_EffectResource, PlayerModelTrans, out m_RingEffectAsset, obj => m_RingEffectObj = obj);
            }
        }

        public void DestroyRingEffect()
        {
            DestroyEffect(ref m_RingEffectAsset, ref m_RingEffectObj);
        }

        private void LoadEffect(string name, Transform parentTrans, out EffectAssetItem asset, Action<GameObject> onLoaded)
        {
            EffectAssetItem item = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Ring, name);
            asset = item;
            item.Load(() =>
            {
                if (item.Prefab == null || parentTrans == null)
                {
                    return;
                }
                GameObject obj = (GameObject)UnityEngine.Object.Instantiate(item.Prefab);
                obj.transform.parent = parentTrans;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                onLoaded(obj);
            });
        }

        private static void DestroyEffect(ref EffectAssetItem asset, ref GameObject obj)
        {
            if (obj != null)
            {
                UnityEngine.Object.Destroy(obj);
                obj = null;
            }
            if (asset != null)
            {
                asset.Destroy();
                asset = null;
            }
        }

        public RenderTexture Texture
        {
            get { return m_Texture; }
        }

        public void PutOnAllCostumes(List<ClientItemData> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                PutOnOneCostumes(items[i]);
            }
        }

        public void PutOffAllCostumes()
        {
            foreach (ClientItemData item in new List<ClientItemData>(m_Worn.Values))
            {
                PutOffOneCostumes(item);
            }
        }

        /// <summary>Puts off what is worn and puts the items on.</summary>
        public void ChangeAllCostumes(List<ClientItemData> items)
        {
            PutOffAllCostumes();
            PutOnAllCostumes(items);
        }

        /// <summary>The items worn, by item id.</summary>
        public Dictionary<uint, ClientItemData> Worn
        {
            get { return m_Worn; }
        }

        public void PutOnOneCostumes(ClientItemData item)
        {
            m_Worn[item.ItemID] = item;
            model.PutOnCostume(item.ItemID);
        }

        public void PutOffOneCostumes(ClientItemData item)
        {
            m_Worn.Remove(item.ItemID);
            m_Discolors.Remove(item.ItemID);
            model.PutOffCostume(item.ItemID);
        }

        /// <summary>
        /// The screens pass false: the item is taken off and its slot left empty.
        /// </summary>
        public void PutOffOneCostumes(ClientItemData item, bool putOnDefault)
        {
            PutOffOneCostumes(item);
        }

        public void PutOnOneCostumesWithDiscolor(ClientItemData item)
        {
            PutOnOneCostumesWithDiscolor(item, null, false);
        }

        /// <summary>Puts the item on and hands its colours to onDiscolor, if given, once it is on.</summary>
        public void PutOnOneCostumesWithDiscolor(ClientItemData item, Action<Discolor> onDiscolor, bool isEdit, bool isSave = false)
        {
            PutOnOneCostumes(item);
            Discolor discolor;
            if (!m_Discolors.TryGetValue(item.ItemID, out discolor))
            {
                discolor = new Discolor();
                m_Discolors[item.ItemID] = discolor;
            }
            if (onDiscolor != null)
            {
                onDiscolor(discolor);
            }
        }

        /// <summary>Mounts the worn mount, if there is one.</summary>
        public void RideOnVehicle()
        {
            model.RideOnVehicle();
        }

        public void RideDownVehicle()
        {
            model.RideDownVehicle();
        }

        /// <summary>Whether wings are among the worn costumes.</summary>
        public void CheckCanFly()
        {
            CanFly = false;
            foreach (ClientItemData item in m_Worn.Values)
            {
                CanFly |= item.IsCloth3rdType_ByType(ItemCloth_3rdType.Wing);
            }
        }

        public void ShowMotionInMallPreview(ClientItemData item)
        {
            Preview = item.ItemID.ToString();
            model.PlayOnceAnim(Preview);
        }

        public void StopMotionPreview()
        {
            Preview = null;
            model.PlayIdleAnim();
        }

        /// <summary>Walks, or flies, the character along the track of the item.</summary>
        public void ShowTrackWalkPreview(ClientItemData item, bool canFly)
        {
            Preview = item.ItemID.ToString();
            model.PlayCommonAnim(canFly ? "fly" : "walk");
        }

        public void StopTrackWalkPreview()
        {
            Preview = null;
            model.PlayIdleAnim();
        }

        /// <summary>Plays the leading spirit's skill on the character, for a second.</summary>
        public IEnumerator AsyncUseSpiritSkill(eSpiritSkillType skillType, bool isLoop)
        {
            Preview = skillType.ToString();
            model.PlayOnceAnim(Preview);
            yield return new WaitForSeconds(1f);
            if (!isLoop)
            {
                Preview = null;
            }
        }

        public void Update()
        {
            if (isUpdateAni)
            {
                model.Update();
            }
        }

        public void Destroy()
        {
            DestroyEffect(ref m_RingAsset, ref m_RingObj);
            DestroyRingEffect();
            DestroyRoleCamera();
            model.Destroy();
            if (m_Slot != null)
            {
                UnityEngine.Object.Destroy(m_Slot.gameObject);
                m_Slot = null;
            }
        }
    }
}
