namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: wear a ring effect (0 takes it off); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Ring_EquipEffect : GameMsgBase
    {
        public uint m_nEffectID;

        public GameMsg_C2S_Ring_EquipEffect() : base(GameMsgType.MSG_C2S_Ring_EquipEffect)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nEffectID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nEffectID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Ring_EquipEffect();
        }
    }
}
