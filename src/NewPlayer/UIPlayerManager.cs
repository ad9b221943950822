using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 界面角色管理: the characters the windows show, each in a slot of its own under one root far
    /// from the stages, with a camera that draws it into a texture for the window. Each gets a
    /// number, by which the window lets it go.
    /// </summary>
    public class UIPlayerManager
    {
        /// <summary>Where the root stands, away from anything a stage camera sees.</summary>
        public static readonly Vector3 RootPosition = new Vector3(0f, -1000f, 0f);
        /// <summary>The layer the characters and their cameras draw on.</summary>
        public const int ModelLayer = 10;

        private static uint s_Counter;

        private GameObject m_Root;
        private Dictionary<uint, UIPlayer> m_Players = new Dictionary<uint, UIPlayer>();

        public Transform Root
        {
            get
            {
                if (m_Root == null)
                {
                    m_Root = new GameObject("UIPlayerManager");
                    m_Root.transform.position = RootPosition;
                }
                return m_Root.transform;
            }
        }

        public Dictionary<uint, UIPlayer> Players
        {
            get { return m_Players; }
        }

        /// <summary>A new slot under the root, ten metres from the last, and its number.</summary>
        public Transform NewSlot(string name, out uint number)
        {
            number = ++s_Counter;
            GameObject slot = new GameObject(name);
            slot.transform.parent = Root;
            slot.transform.localPosition = new Vector3(number * 10f, 0f, 0f);
            return slot.transform;
        }

        /// <summary>
        /// A camera in the slot, at pos, looking at target, drawing the model layer into a
        /// texture on a clear background.
        /// </summary>
        public static Camera CreateCamera(Transform slot, string name, Vector3 pos, Vector3 target, float fieldOfView, out RenderTexture texture)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = slot;
            go.transform.localPosition = pos;
            go.transform.LookAt(slot.TransformPoint(target));
            Camera cam = go.AddComponent<Camera>();
            cam.clearFlags = CameraClearFlags.SolidColor;
            cam.backgroundColor = new Color(0, 0, 0, 0);
            cam.depth = -2;
            cam.cullingMask = 1 << ModelLayer;
            cam.fieldOfView = fieldOfView;
            cam.nearClipPlane = 0.1f;
            cam.farClipPlane = 20f;
            texture = RenderTexture.GetTemporary(512, 512, 24);
            cam.targetTexture = texture;
            return cam;
        }

        public UIPlayer ShowUIPlayer(uint modelID, List<ClientItemData> costumes, Action<UIPlayer> callback, ClientSpiritData leadingSpirit, bool isUseSpiritSkill, bool isPlayEnterAnim, bool isShowAction)
        {
            UIPlayer player = new UIPlayer(this, modelID, leadingSpirit, isUseSpiritSkill, isPlayEnterAnim, isShowAction);
            m_Players[player.number] = player;
            player.BeginLoad(costumes, () =>
            {
                if (callback != null)
                {
                    callback(player);
                }
            });
            return player;
        }

        public void DestroyUICharacter(uint number)
        {
            UIPlayer player;
            if (m_Players.TryGetValue(number, out player))
            {
                m_Players.Remove(number);
                player.Destroy();
            }
        }

        public void Update()
        {
            foreach (UIPlayer player in m_Players.Values)
            {
                player.Update();
            }
        }

        /// <summary>Lets every character and the root go.</summary>
        public void Destroy()
        {
            foreach (UIPlayer player in m_Players.Values)
            {
                player.Destroy();
            }
            m_Players.Clear();
            if (m_Root != null)
            {
                UnityEngine.Object.Destroy(m_Root);
                m_Root = null;
            }
        }
    }
}
