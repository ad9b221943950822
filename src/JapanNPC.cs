using UnityEngine;

/// <summary>
/// 世界之旅NPC: an NPC standing in a world tour city, its model under this object, and the
/// portrait its dialogue shows, drawn by a camera before its face.
/// </summary>
public class JapanNPC : MonoBehaviour
{
    public Item_t_world_npc Config;

    private RenderTexture m_Texture;

    public bool IsSpeaking { get; private set; }

    public RenderTexture Texture
    {
        get
        {
            if (m_Texture == null)
            {
                GameObject go = new GameObject("PortraitCamera");
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(0f, 1.6f, 1f);
                go.transform.LookAt(transform.position + Vector3.up * 1.6f);
                Camera cam = go.AddComponent<Camera>();
                m_Texture = RenderTexture.GetTemporary(256, 256, 24);
                cam.targetTexture = m_Texture;
            }
            return m_Texture;
        }
    }

    public void OnSpeakStart()
    {
        IsSpeaking = true;
    }

    public void OnSpeakFinished()
    {
        IsSpeaking = false;
    }

    private void OnDestroy()
    {
        if (m_Texture != null)
        {
            RenderTexture.ReleaseTemporary(m_Texture);
            m_Texture = null;
        }
    }
}
