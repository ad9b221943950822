namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message whose only payload is one bool, isCustomDef, written by PutBool.
    /// The field defaults to false, so an unset message sends false.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_ChangedPhoto : GameMsgBase
    {
        public bool isCustomDef;

        public GameMsg_C2S_DanceGroup_ChangedPhoto() : base(GameMsgType.MSG_C2S_DanceGroup_ChangedPhoto)
        {
            
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(isCustomDef);
            return true;
        }
    }
}
