using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 创建房间的场景列表: a cell under the grid for each stage a room can be made on, showing the
    /// stage's icon (SceneIcon/). CurrSceneId is the stage chosen, the first one at first.
    /// </summary>
    public class CreateRoomContentGrid : MonoBehaviour
    {
        [SerializeField] UIGrid m_Grid;
        [SerializeField] UITexture m_ItemPrefab;
        [SerializeField] UIScrollView m_ScrollView;

        public uint CurrSceneId;

        private List<UITexture> m_Items = new List<UITexture>();
        private List<ImageAssetItem> m_Icons = new List<ImageAssetItem>();

        public int totalSceneCount
        {
            get { return m_Items.Count; }
        }

        /// <summary>
        /// Whether the list is still springing into place.
        /// </summary>
        public bool isMoving
        {
            get
            {
                SpringPanel spring = m_ScrollView == null ? null : m_ScrollView.GetComponent<SpringPanel>();
                return spring != null && spring.enabled;
            }
        }

        public void InitAllItems(List<Item_t_scene> scenes)
        {
            ClearTexture();
            for (int i = 0; i < m_Items.Count; i++)
            {
                Destroy(m_Items[i].gameObject);
            }
            m_Items.Clear();
            for (int i = 0; i < scenes.Count; i++)
            {
                UITexture item = Instantiate(m_ItemPrefab, m_Grid.transform);
                item.gameObject.SetActive(true);
                item.name = scenes[i].f_SceneID.ToString();
                m_Items.Add(item);
                ImageAssetItem icon = new ImageAssetItem("SceneIcon/", scenes[i].f_Icon);
                m_Icons.Add(icon);
                icon.Load(() => item.mainTexture = icon.TexObject);
            }
            CurrSceneId = scenes.Count > 0 ? scenes[0].f_SceneID : 0;
            m_Grid.Reposition();
        }

        /// <summary>
        /// Lets go of the stage icons.
        /// </summary>
        public void ClearTexture()
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                m_Items[i].mainTexture = null;
            }
            for (int i = 0; i < m_Icons.Count; i++)
            {
                m_Icons[i].Destroy();
            }
            m_Icons.Clear();
        }
    }
}
