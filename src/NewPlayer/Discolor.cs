using System.Collections.Generic;
using UnityEngine;

namespace NewPlayer
{
    /// <summary>
    /// 服装变色: the colours a dyed costume wears, one for each colour channel of each of its
    /// materials; a channel not dyed keeps its own colour, white.
    /// </summary>
    public class Discolor
    {
        private Dictionary<long, Color> m_Colors = new Dictionary<long, Color>();

        private static long Key(int materialId, int channelId)
        {
            return ((long)materialId << 32) | (uint)channelId;
        }

        public Color GetColor(int materialId, int channelId)
        {
            Color color;
            return m_Colors.TryGetValue(Key(materialId, channelId), out color) ? color : Color.white;
        }

        public void SetDiscolor(int materialId, int channelId, Color color)
        {
            m_Colors[Key(materialId, channelId)] = color;
        }
    }
}
