using System;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    public partial class ClientCourtyard
    {
        /// <summary>
        /// Moves the player to another line of the server (as an invitation to another line
        /// needs); onRes tells whether it worked.
        /// </summary>
        public void SendChangeLine(int line, Action<bool> onRes)
        {
            CSingleton<ClientLogin>.Singleton.SwitchLine(line, (SwitchLineResult result) =>
            {
                bool success = result == SwitchLineResult.Success;
                if (success)
                {
                    Messenger.Broadcast("SwitchLineSuccess");
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(result.ToString());
                }
                if (onRes != null)
                {
                    onRes(success);
                }
            });
        }
    }
}
