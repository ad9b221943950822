namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request about the fashion puzzles and the deer: m_nOp 0 asks the puzzles, 1 locks on one, 2 lights a piece, 3 asks the deer's day, 4 plays with the deer; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_Jigsaw : GameMsgBase
    {
        public byte m_nOp;
        public byte m_nJigsawID;
        public byte m_nPieceID;

        public GameMsg_C2S_WorldTour_Jigsaw() : base(GameMsgType.MSG_C2S_WorldTour_Jigsaw)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nOp);
            DataOut.PutByte(m_nJigsawID);
            DataOut.PutByte(m_nPieceID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nOp = DataIn.GetByte();
            m_nJigsawID = DataIn.GetByte();
            m_nPieceID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_Jigsaw();
        }
    }
}
