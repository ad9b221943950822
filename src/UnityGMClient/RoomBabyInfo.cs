namespace UnityGMClient
{
    using System.Collections.Generic;

    /// <summary>
    /// The baby a room player brings: its model, the clothes it wears, and whether the player is
    /// carrying it.
    /// </summary>
    public class RoomBabyInfo
    {
        public uint m_nModelID;
        public List<uint> m_listCothType = new List<uint>();
        public bool IsCarried;
    }
}
