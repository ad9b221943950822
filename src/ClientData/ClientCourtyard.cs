using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The courtyard: where the player is (in or out of their own courtyard, or in another's).
    /// </summary>
    public class ClientCourtyard : CSingleton<ClientCourtyard>, IClentDataProcesser
    {
        public eCourtyardRoomState selfState = eCourtyardRoomState.SelfOutRoom;

        public void RegisterMessage()
        {
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            selfState = eCourtyardRoomState.SelfOutRoom;
        }

        public void Update()
        {
        }
    }
}
