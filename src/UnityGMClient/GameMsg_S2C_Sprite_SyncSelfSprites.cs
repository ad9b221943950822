namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: every spirit the role owns.
    /// </summary>
    public class GameMsg_S2C_Sprite_SyncSelfSprites : GameMsgBase
    {
        public List<SpriteInfo> m_listSprites = new List<SpriteInfo>();

        public GameMsg_S2C_Sprite_SyncSelfSprites() : base(GameMsgType.MSG_S2C_Sprite_SyncSelfSprites)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listSprites.Count);
            foreach (SpriteInfo item in m_listSprites)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listSprites.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                SpriteInfo item = new SpriteInfo();
                item.doDecode(DataIn);
                m_listSprites.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_SyncSelfSprites();
        }
    }
}
