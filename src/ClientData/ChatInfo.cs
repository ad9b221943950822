using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// One chat line as the chat lists show it: the channel, who sent it and how they look, and
    /// what was said (text or voice, with the clothes a share shows).
    /// </summary>
    public class ChatInfo
    {
        public eChatChannel Channel;
        public byte HornType;
        public string OriginContent = "";
        public bool IsVoice;
        public bool isShowBubble = true;
        public uint chatBubbleID;

        public uint SenderRoleID;
        public string SenderRoleName = "";
        public Sex_Type SenderRoleSex;
        public bool IsSenderSelf;
        public byte modelID;
        public ushort FrameID;
        public uint NameColor;
        public uint TitleId;
        public ushort VIPLevel;
        public bool IsVIP;
        public bool bHideVIP;
        public bool isOffline;
        public uint offlineTime;

        public uint danceGroupId;
        public uint masterId;
        public List<ClientItemData> shareClothes = new List<ClientItemData>();
    }
}
