/*
 * Tags a message with a GameMsgType, and the Type setter keeps the base ushort m_msgId equal to
 * that type's numeric value.
 */
namespace UnityGMClient.Network
{
public class GameMsgBase : XLuaGameMsgBase
{
    public GameMsgType Type
    {
        get
        {
            return m_nMsgType;
        }

        set
        {
            m_nMsgType = value;
            m_msgId = (ushort)value;
        }
    }

    public GameMsgBase(GameMsgType MsgType) : base((ushort)MsgType)
    {
        Type = MsgType;
    }

    private GameMsgType m_nMsgType;
}
}
