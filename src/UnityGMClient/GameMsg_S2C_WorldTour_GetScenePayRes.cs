namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: for each paid scene, its
    /// id, the end of its entry ticket, the end of its invitation and the roles invited.
    /// </summary>
    public class GameMsg_S2C_WorldTour_GetScenePayRes : GameMsgBase
    {
        public List<ClientData.ClientPaySceneData> m_listScene = new List<ClientData.ClientPaySceneData>();

        public GameMsg_S2C_WorldTour_GetScenePayRes() : base(GameMsgType.MSG_S2C_WorldTour_GetScenePayRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listScene.Count);
            foreach (ClientData.ClientPaySceneData item in m_listScene)
            {
                DataOut.PutUInt(item.sceneID);
                DataOut.PutUInt(item.enterTime);
                DataOut.PutUInt(item.invitedTime);
                DataOut.PutUShort((ushort)item.inviteRoleList.Count);
                foreach (uint roleID in item.inviteRoleList)
                {
                    DataOut.PutUInt(roleID);
                }
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listScene.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                ClientData.ClientPaySceneData item1 = new ClientData.ClientPaySceneData();
                item1.sceneID = DataIn.GetUInt();
                item1.enterTime = DataIn.GetUInt();
                item1.invitedTime = DataIn.GetUInt();
                ushort cnt2 = DataIn.GetUShort();
                for (int i2 = 0; i2 < cnt2; ++i2)
                {
                    item1.inviteRoleList.Add(DataIn.GetUInt());
                }
                m_listScene.Add(item1);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_GetScenePayRes();
        }
    }
}
