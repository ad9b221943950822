/*
 * Shows a baby render texture in a UI texture widget and turns horizontal drags into model
 * rotation. The widget owns its renderer: Awake creates it with the serialized type, and
 * destroying the widget destroys the renderer.
 */
using UnityEngine;

namespace Modules.UI
{
    [RequireComponent(typeof(UITexture))]
    public class UI_BabyTexture : UI_BaseWidget
    {
        /// <summary>
        /// Degrees of yaw per unit of horizontal drag.
        /// </summary>
        public static float RotateSpeedRate = 0.5f;
        [SerializeField]
        public BabyTextureType type;

        UITexture m_textureBaby;

        UIBabyImageRenderer m_babyRenderer;
        public UIBabyImageRenderer BabyRenderer { get { return m_babyRenderer; } }
        public UITexture UITextureObj { get { return m_textureBaby; } }

        /// <summary>
        /// The serialized type must already be set when Awake creates the renderer, because the
        /// texture size is chosen from it at creation.
        /// </summary>
        void Awake()
        {
            CreateBabyRenderer();
            UIEventListener.Get(gameObject).onDrag = OnDragSelf;
        }

        public void CreateBabyRenderer()
        {
            // Guarded, so repeated calls keep the first renderer and texture.
            if (m_babyRenderer == null)
            {
                m_babyRenderer = UIBabyImageRenderer.Create(type);
                m_textureBaby = this.GetComponent<UITexture>();
                m_textureBaby.mainTexture = m_babyRenderer.BabyImage;
            }
        }

        void OnDragSelf(GameObject go, Vector2 delta)
        {
            // For example, a drag of 20 gives 10 degrees, which RotateBaby subtracts from the
            // shown baby's yaw.
            m_babyRenderer.RotateBaby(delta.x * RotateSpeedRate);
        }

        void OnDestroy()
        {
            Clean();
        }

        /// <summary>
        /// Nulling the field lets CreateBabyRenderer make a fresh renderer after a manual Clean.
        /// </summary>
        public void Clean()
        {
            if (m_babyRenderer != null)
            {
                m_babyRenderer.Destroy();
                m_babyRenderer = null;
            }
        }
    }
}
