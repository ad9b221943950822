using UnityEngine;

namespace Common
{
    /// <summary>One photo of a player: a slot of their album, or their head photo.</summary>
    public class PhotoItem
    {
        public uint serverID;
        public uint playerID;
        public int index;
        public bool isHeadIcon;
        public Texture2D texture;
    }
}
