using System.Collections.Generic;
using ClientData;
using Common;
using NewPlayer;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A cloth's scene (t_cloth_scene: its scene's path and name), shown over the preview that
    /// opened it; the close button hides it again.
    /// </summary>
    public class UI_ClothSceneWnd : UI_AutoSortDepthWnd
    {
        /// <summary>
        /// What the previews hand over: the model that wears the cloth, the cloth's scene row
        /// and the cloth; the item preview also names its model and the clothes worn.
        /// </summary>
        public class Payload
        {
            public UIPlayer uiPlayer;
            public Item_t_cloth_scene clothSceneItem;
            public ClientItemData clientItemData;
            public uint modelId;
            public List<ClientItemData> currentEquipedCloth;
        }

        [SerializeField]
        private GameObject m_BtnClose;

        private ClothSceneItem m_SceneAsset;
        private GameObject m_Scene;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_clothscene; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ClearScene();
            Payload payload = wndData != null ? wndData.ExData as Payload : null;
            if (payload == null || payload.clothSceneItem == null)
            {
                return;
            }
            m_SceneAsset = new ClothSceneItem(payload.clothSceneItem.f_ScenePath, payload.clothSceneItem.f_SceneName);
            ClothSceneItem asset = m_SceneAsset;
            asset.Load(() =>
            {
                if (asset == m_SceneAsset && asset.Prefab is GameObject)
                {
                    m_Scene = NGUITools.AddChild(gameObject, (GameObject)asset.Prefab);
                }
            });
        }

        public override void OnHideWnd()
        {
            ClearScene();
            base.OnHideWnd();
        }

        private void ClearScene()
        {
            if (m_Scene != null)
            {
                Object.Destroy(m_Scene);
                m_Scene = null;
            }
            if (m_SceneAsset != null)
            {
                m_SceneAsset.Destroy();
                m_SceneAsset = null;
            }
        }
    }
}
