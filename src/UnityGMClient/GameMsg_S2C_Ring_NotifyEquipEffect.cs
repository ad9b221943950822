namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the partner wore a ring effect for the couple; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Ring_NotifyEquipEffect : GameMsgBase
    {
        public uint m_nEffectID;

        public GameMsg_S2C_Ring_NotifyEquipEffect() : base(GameMsgType.MSG_S2C_Ring_NotifyEquipEffect)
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
            return new GameMsg_S2C_Ring_NotifyEquipEffect();
        }
    }
}
