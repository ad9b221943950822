// Stand-in for the Unity engine's Camera: it keeps the values set on it; nothing is drawn.
// Camera.main is the first enabled camera tagged "MainCamera", as in the engine. Its projection
// is a perspective one, over the screen or its target texture.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineLoop.FindObjects(typeof(Camera), false))
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>The camera that is drawing now: none, as nothing is drawn.</summary>
        public static Camera current { get { return null; } }

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public RenderTexture targetTexture { get; set; }

        public bool useOcclusionCulling { get; set; } = true;

        public bool allowHDR { get; set; } = true;

        public bool allowMSAA { get; set; } = true;

        int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }

        int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        float aspect { get { return (float)pixelWidth / pixelHeight; } }

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        /// <summary>Draws nothing: there is no renderer.</summary>
        public void Render() { }

        /// <summary>A world point as a viewport point (0..1 across the view, z the distance in front).</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(0.5f + p.x / (halfHeight * aspect) * 0.5f, 0.5f + p.y / halfHeight * 0.5f, p.z);
        }

        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var p = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return transform.position + transform.rotation * p;
        }

        /// <summary>The ray from the camera through a screen point, from the near clip plane.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z); }

        Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
    }
}
