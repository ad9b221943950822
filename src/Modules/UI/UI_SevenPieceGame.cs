using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The baby house's seven-piece puzzle: today's puzzle (ClientBaby.GameID) shows its outline,
    /// and once the game begins each piece is dragged onto its place; a piece let go near its
    /// place snaps there. When all seven are placed the handler is told.
    /// </summary>
    public class UI_SevenPieceGame : MonoBehaviour
    {
        public interface IHandler
        {
            void OnGameSucceed();
        }

        [SerializeField]
        private UITexture m_textureOutline;
        [SerializeField]
        private Transform[] m_pieces;
        [SerializeField]
        private Transform[] m_targets;
        /// <summary>How near its place, in UI units, a piece snaps.</summary>
        [SerializeField]
        private float m_snapDistance = 30f;

        private IHandler m_handler;
        private bool m_playing;
        private Vector3[] m_startPos;
        private bool[] m_placed;
        private ImageAssetItem m_outlineAsset;

        public int GameID
        {
            get { return CSingleton<ClientBaby>.Singleton.GameID; }
        }

        public void Init(IHandler handler)
        {
            m_handler = handler;
            if (m_startPos == null)
            {
                m_startPos = new Vector3[m_pieces.Length];
                m_placed = new bool[m_pieces.Length];
                for (int i = 0; i < m_pieces.Length; ++i)
                {
                    int index = i;
                    m_startPos[i] = m_pieces[i].localPosition;
                    UIEventListener listener = UIEventListener.Get(m_pieces[i].gameObject);
                    listener.onDrag = (go, delta) => OnDragPiece(index, delta);
                    listener.onDragEnd = go => OnDropPiece(index);
                }
            }
        }

        /// <summary>Puts every piece back and shows today's outline; the game waits for BeginGame.</summary>
        public void Reset()
        {
            m_playing = false;
            for (int i = 0; i < m_pieces.Length; ++i)
            {
                m_pieces[i].localPosition = m_startPos[i];
                m_placed[i] = false;
            }
            if (m_outlineAsset != null)
            {
                m_textureOutline.mainTexture = null;
                m_outlineAsset.Destroy();
            }
            m_outlineAsset = new ImageAssetItem("Baby/", "SevenPiece_" + GameID);
            m_outlineAsset.Load(() =>
            {
                m_textureOutline.mainTexture = m_outlineAsset.TexObject;
            });
        }

        public void BeginGame()
        {
            m_playing = true;
        }

        private void OnDragPiece(int index, Vector2 delta)
        {
            if (m_playing && !m_placed[index])
            {
                m_pieces[index].localPosition += new Vector3(delta.x, delta.y, 0);
            }
        }

        private void OnDropPiece(int index)
        {
            if (!m_playing || m_placed[index])
            {
                return;
            }
            if (Vector3.Distance(m_pieces[index].localPosition, m_targets[index].localPosition) > m_snapDistance)
            {
                return;
            }
            m_pieces[index].localPosition = m_targets[index].localPosition;
            m_placed[index] = true;
            for (int i = 0; i < m_placed.Length; ++i)
            {
                if (!m_placed[i])
                {
                    return;
                }
            }
            m_playing = false;
            if (m_handler != null)
            {
                m_handler.OnGameSucceed();
            }
        }

        private void OnDestroy()
        {
            if (m_outlineAsset != null)
            {
                m_outlineAsset.Destroy();
                m_outlineAsset = null;
            }
        }
    }
}
