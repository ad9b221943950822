using Common;
using Modules.UI;
using UnityEngine;

namespace SelectRole
{
    /// <summary>
    /// 选人模块: shows the role select stage with the create-role window over it, until the
    /// window lets it go.
    /// </summary>
    public class SelectRoleModule : ISelectRoleModule
    {
        private SelectRole m_SelectRole;
        private RenderTexture m_Texture;

        public SelectRole GetSelectRole()
        {
            return m_SelectRole;
        }

        public void StartSelectRole()
        {
            Dispose();
            m_SelectRole = new SelectRole();
            m_SelectRole.Load();
            UIManager.ShowUISync(UIFlag.ui_create_role, UIFlag.none, null, UIFlag.ui_login);
        }

        /// <summary>The select camera draws into a texture of the screen's size.</summary>
        public void CameraRenderTexture()
        {
            if (m_SelectRole == null || m_SelectRole.Stage == null)
            {
                return;
            }
            if (m_Texture == null)
            {
                m_Texture = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
            }
            m_SelectRole.Camera.targetTexture = m_Texture;
        }

        public void Dispose()
        {
            if (m_SelectRole != null)
            {
                m_SelectRole.Destroy();
                m_SelectRole = null;
            }
            if (m_Texture != null)
            {
                RenderTexture.ReleaseTemporary(m_Texture);
                m_Texture = null;
            }
        }

        public void Start()
        {
        }

        public void Update()
        {
            if (m_SelectRole != null)
            {
                m_SelectRole.Update();
            }
        }

        public void LateUpdate()
        {
        }

        public void OnGUI()
        {
        }
    }
}
