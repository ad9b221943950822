namespace ClientData
{
    /// <summary>
    /// An action card played in the room: who plays it, on whom (0 for a card played alone) and
    /// which card.
    /// </summary>
    public class RoomPlayerAniCardInfo
    {
        public uint SendID;
        public uint RecvID;
        public uint CardID;
    }
}
