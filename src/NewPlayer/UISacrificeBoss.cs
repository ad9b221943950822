using System.Collections.Generic;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 献祭Boss: a god a window shows, its model named by its table row, in a slot of the UI
    /// model root, drawn by its own camera.
    /// </summary>
    public class UISacrificeBoss
    {
        public uint number;
        public uint BossID;
        public GameObject bossCamera;
        public Player model;

        private Transform m_Slot;
        private RenderTexture m_Texture;

        public UISacrificeBoss(UIPlayerManager manager, uint bossId)
        {
            BossID = bossId;
            m_Slot = manager.NewSlot("UISacrificeBoss_" + bossId, out number);
            model = new Player(Config_t_god.Singleton.GetConfig(bossId).f_ModeResource, 0, new List<string>());
        }

        public void BeginLoad(System.Action callback)
        {
            model.BeginLoad(() =>
            {
                model.transform.parent = m_Slot;
                model.transform.localPosition = Vector3.zero;
                bossCamera = UIPlayerManager.CreateCamera(m_Slot, "UIBossCamera", new Vector3(0f, 1.5f, 6f), new Vector3(0f, 1.5f, 0f), 30f, out m_Texture).gameObject;
                if (callback != null)
                {
                    callback();
                }
            }, null);
        }

        public void Destroy()
        {
            if (m_Texture != null)
            {
                RenderTexture.ReleaseTemporary(m_Texture);
                m_Texture = null;
            }
            model.Destroy();
            if (m_Slot != null)
            {
                Object.Destroy(m_Slot.gameObject);
                m_Slot = null;
            }
        }
    }
}
