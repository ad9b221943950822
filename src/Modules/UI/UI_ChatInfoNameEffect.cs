using System.Collections;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The changing colour of a chat sender's name (a name-colour card, any id but 0): put on the
    /// name label, it fades the label through six colours until ClearEffect takes it off again.
    /// </summary>
    public class UI_ChatInfoNameEffect : MonoBehaviour
    {
        static readonly Color[] s_Colors =
        {
            new Color(1f, 0.3f, 0.3f), new Color(1f, 1f, 0.3f), new Color(0.3f, 1f, 0.3f),
            new Color(0.3f, 1f, 1f), new Color(0.3f, 0.3f, 1f), new Color(1f, 0.3f, 1f),
        };

        private UILabel m_Label;
        private Color m_OriginColor;
        private Color m_OriginEffectColor;
        private Coroutine m_Effect;

        public void StartNameEffect(uint id)
        {
            if (m_Label == null)
            {
                m_Label = GetComponent<UILabel>();
                m_OriginColor = m_Label.color;
                m_OriginEffectColor = m_Label.effectColor;
            }
            if (m_Effect != null || id == 0)
                return;
            m_Label.effectColor = new Color(50f / 255f, 50f / 255f, 50f / 255f);
            m_Effect = StartCoroutine(NameEffect());
        }

        /// <summary>Stops the colours, gives the label its own back and leaves it.</summary>
        public void ClearEffect()
        {
            if (m_Effect != null)
                StopCoroutine(m_Effect);
            m_Effect = null;
            if (m_Label != null)
            {
                m_Label.color = m_OriginColor;
                m_Label.effectColor = m_OriginEffectColor;
            }
            Destroy(this);
        }

        /// <summary>Each fade goes from 0.1 to 1 in steps of 0.008 a frame, then on to the next colour.</summary>
        IEnumerator NameEffect()
        {
            int index = 0;
            while (true)
            {
                Color from = m_Label.color;
                Color to = s_Colors[index];
                index = (index + 1) % s_Colors.Length;
                for (float step = 0.1f; step < 1f; step += 0.008f)
                {
                    m_Label.color = Color.Lerp(from, to, step);
                    yield return null;
                }
            }
        }
    }
}
