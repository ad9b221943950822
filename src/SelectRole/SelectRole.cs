using System.Collections.Generic;
using Common;
using Common.Messenger;
using NewPlayer;
using UnityEngine;

namespace SelectRole
{
    /// <summary>
    /// 选角色场景: the four roles a new player chooses from, standing on the select stage. A click
    /// on a role chooses it and turns the camera to it; going back un-chooses. The create-role
    /// window reads the chosen role, 1 to 4, 0 while none is.
    /// </summary>
    public class SelectRole
    {
        public const int RoleCount = 4;
        public const string StageName = "SelectRole";

        public static uint currSelectRoleIndex;

        private static readonly List<string> RoleActions = new List<string> { "daiji", "xuanze" };

        private StageAssetItem m_StageAsset;
        private GameObject m_Stage;
        private List<Player> m_Roles = new List<Player>();
        private Vector3 m_CameraHome;

        public GameObject Stage
        {
            get { return m_Stage; }
        }

        public Camera Camera
        {
            get { return m_Stage == null ? null : m_Stage.transform.Find("Camera").GetComponent<Camera>(); }
        }

        public List<Player> Roles
        {
            get { return m_Roles; }
        }

        /// <summary>Loads the stage and the roles on it, the first at the left, two metres apart.</summary>
        public void Load()
        {
            currSelectRoleIndex = 0;
            Messenger.AddListener("SelectRole_SkipAni", OnSkipAni);
            Messenger.AddListener("SelectzRole_CameraGoback", OnCameraGoback);
            m_StageAsset = new StageAssetItem(ModelAssetHelp.SubFolder_Stage, StageName);
            m_StageAsset.Load(() =>
            {
                m_Stage = Object.Instantiate(m_StageAsset.Prefab) as GameObject;
                m_Stage.name = StageName;
                m_CameraHome = Camera.transform.localPosition;
                for (int i = 0; i < RoleCount; i++)
                {
                    uint index = (uint)(i + 1);
                    Player role = new Player(index, RoleActions);
                    m_Roles.Add(role);
                    role.BeginLoad(() =>
                    {
                        role.gameObject.name = "Role_" + index;
                        role.transform.parent = m_Stage.transform;
                        role.transform.localPosition = new Vector3((index - 2.5f) * 2f, 0f, 0f);
                        UIEventListener.Get(role.gameObject).onClick = go => Select(index);
                    }, null);
                }
            });
        }

        /// <summary>Chooses a role: it plays its choosing clip and the camera comes before it.</summary>
        public void Select(uint index)
        {
            currSelectRoleIndex = index;
            Player role = m_Roles[(int)index - 1];
            role.PlayOnceAnim(RoleActions[1]);
            Camera.transform.localPosition = role.transform.localPosition + new Vector3(0f, 1.2f, 3f);
            Messenger<bool>.Broadcast("SelectRole_RefershCancelBtnState", true);
        }

        /// <summary>The opening is skipped: the roles stand as they do after it.</summary>
        private void OnSkipAni()
        {
            for (int i = 0; i < m_Roles.Count; i++)
            {
                m_Roles[i].PlayCommonAnim(RoleActions[0]);
            }
        }

        private void OnCameraGoback()
        {
            currSelectRoleIndex = 0;
            if (m_Stage != null)
            {
                Camera.transform.localPosition = m_CameraHome;
            }
            Messenger<bool>.Broadcast("SelectRole_RefershCancelBtnState", false);
        }

        public void Update()
        {
            for (int i = 0; i < m_Roles.Count; i++)
            {
                m_Roles[i].Update();
            }
        }

        public void Destroy()
        {
            Messenger.RemoveListener("SelectRole_SkipAni", OnSkipAni);
            Messenger.RemoveListener("SelectzRole_CameraGoback", OnCameraGoback);
            for (int i = 0; i < m_Roles.Count; i++)
            {
                m_Roles[i].Destroy();
            }
            m_Roles.Clear();
            if (m_Stage != null)
            {
                Object.Destroy(m_Stage);
                m_Stage = null;
            }
            if (m_StageAsset != null)
            {
                m_StageAsset.Destroy();
                m_StageAsset = null;
            }
        }
    }
}
