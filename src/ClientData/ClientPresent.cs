using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The gifts the player has been given, by kind, as the server last sent them; each update is
    /// broadcast as "OnRefreshPresentInfo".
    /// </summary>
    public class ClientPresent : CSingleton<ClientPresent>, IClentDataProcesser
    {
        public CRolePresentInfo Info { get; private set; }

        private void OnPushPresentInfo(GameMSG_S2C_PushPresentInfo msg)
        {
            Info = msg.InfoRolePresent;
            Messenger<GameMSG_S2C_PushPresentInfo>.Broadcast("OnRefreshPresentInfo", msg);
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgPresentInfo(OnPushPresentInfo);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RemovePresentRegisterMsg();
        }

        public void ClearData()
        {
            Info = null;
        }

        public void Update()
        {
        }
    }
}
