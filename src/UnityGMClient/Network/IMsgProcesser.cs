namespace UnityGMClient.Network
{
    /// <summary>
    /// A processor registers the replies of its id block in MsgMap and hands each one, once
    /// decoded, to the callback that was set for it.
    /// </summary>
    public interface IMsgProcesser
    {
        void RegMsgConstruct();

        bool ContainsMsgProcesser(ushort msgId);

        void DispatchMsg(GameMsgBase msg);
    }
}
