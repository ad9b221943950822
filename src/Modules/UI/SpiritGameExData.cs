using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// What a spirit point's mini-game window is opened with: which game, the point and area the
    /// catch request names, and the spirit that is caught.
    /// </summary>
    public class SpiritGameExData
    {
        public eSpiritCatchType gameModel;
        public ushort spiritPoint;
        public byte area;
        public uint spiritID;
    }
}
