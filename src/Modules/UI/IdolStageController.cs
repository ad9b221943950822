using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 偶像舞台: the idol altar or throne stage, loaded under the UI model root; its chairs
    /// ("Chair_1", "Chair_2", ...) are where the windows place their buttons.
    /// </summary>
    public class IdolStageController
    {
        private ParamIdolStage m_Param;
        private ModelAssetItem m_StageAsset;
        private GameObject m_Stage;

        public bool IsLoadAllModelFinished { get; private set; }

        public IdolStageType StageType
        {
            get { return m_Param.StageType; }
        }

        public GameObject Stage
        {
            get { return m_Stage; }
        }

        public void Start(ParamIdolStage param)
        {
            m_Param = param;
            m_StageAsset = new ModelAssetItem(ModelAssetHelp.SubFolder_Stage, param.StageName);
            m_StageAsset.Load(() =>
            {
                m_Stage = Object.Instantiate(m_StageAsset.Prefab) as GameObject;
                m_Stage.name = param.StageName;
                IsLoadAllModelFinished = true;
            });
        }

        public Camera StageCamera
        {
            get { return m_Stage == null ? null : m_Stage.transform.Find("Camera").GetComponent<Camera>(); }
        }

        /// <summary>Where a chair, counted from 1, shows on the screen through the stage's camera.</summary>
        public Vector3 GetThroneChairScreenPos(int index)
        {
            if (m_Stage == null)
            {
                return Vector3.zero;
            }
            Transform chair = m_Stage.transform.Find("Chair_" + index);
            return StageCamera.WorldToScreenPoint(chair.position);
        }

        public void Destroy()
        {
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
            IsLoadAllModelFinished = false;
        }
    }
}
