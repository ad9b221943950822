using ClientData;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The courtyard's data, filled from the server's messages as they come off the link.
    /// </summary>
    [Collection("ClientCore")]
    public class HomeTests
    {
        static void Receive(GameMsgBase msg)
        {
            NetWriteBuffer wire = new NetWriteBuffer();
            msg.encodeMessage(wire);
            NetReadBuffer read = new NetReadBuffer();
            System.Buffer.BlockCopy(wire.GetBuffer(), 0, read.GetBuffer(), 0, wire.getPostion());
            read.setMaxDataPostion(wire.getPostion());
            CGameClient.Singleton.msgMap.HandleMsg(read);
            CClientCore.Singleton.Update();
        }

        [Fact]
        public void ComingIntoACourtyardKeepsItsPetsAndTheOwnVisitSettingOnly()
        {
            ClientCourtyard court = CSingleton<ClientCourtyard>.Singleton;
            court.ClearData();
            court.RegisterMessage();
            byte shownPos = 0;
            uint shownPet = 0;
            Callback<byte, uint> onShow = (pos, id) => { shownPos = pos; shownPet = id; };
            Messenger<byte, uint>.AddListener("ChangeHomePetShowRes", onShow);
            try
            {
                GameMsg_S2C_SyncHomeInfo own = new GameMsg_S2C_SyncHomeInfo { m_nState = (byte)eCourtyardRoomState.SelfOutRoom };
                own.m_HomeInfo.m_nRoleID = 5;
                own.m_HomeInfo.m_nVisit = (byte)EHomeVisit.EHomeVisit_Friends;
                own.m_HomeInfo.m_mapPet[3] = new HomePetInfo { m_nTypeID = 3, m_strName = "Mimi" };
                Receive(own);
                Assert.Equal(EHomeVisit.EHomeVisit_Friends, court.mySelfVisitRoot);
                Assert.Equal(5u, court.CurHomeID);
                Assert.Equal("Mimi", court.GetWantChangePetOldName(3));

                Receive(new GameMsg_S2C_ChangeHomePetShowRes { m_nPos = 1, m_nType = 3 });
                Assert.Equal(3u, court.CurHomeInfo.m_mapShowPetType[1]);
                Assert.Equal(1, shownPos);
                Assert.Equal(3u, shownPet);

                GameMsg_S2C_SyncHomeInfo other = new GameMsg_S2C_SyncHomeInfo { m_nState = (byte)eCourtyardRoomState.OtherOutRoom };
                other.m_HomeInfo.m_nRoleID = 9;
                other.m_HomeInfo.m_nVisit = (byte)EHomeVisit.EHomeVisit_None;
                Receive(other);
                Assert.Equal(EHomeVisit.EHomeVisit_Friends, court.mySelfVisitRoot);
                Assert.Equal(9u, court.CurHomeID);
                Assert.Empty(court.GetAllOwnedPetList());
            }
            finally
            {
                Messenger<byte, uint>.RemoveListener("ChangeHomePetShowRes", onShow);
                court.RemoveMessage();
                court.ClearData();
            }
        }

        /// <summary>A baby's update replaces the kept one, which was travelling: it still is.</summary>
        [Fact]
        public void ABabysUpdateKeepsItTravelling()
        {
            ClientBaby babies = CSingleton<ClientBaby>.Singleton;
            typeof(ClientBaby).GetMethod("ClientData.IClentDataProcesser.RegisterMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(babies, null);
            try
            {
                babies.SetBaby(new BabyInfo { m_nID = 7, m_nStage = (byte)BabyInfo.Stage.Baby, isTravel = true });
                Receive(new GameMsg_S2C_UpdateBabyRes { m_baby = new BabyInfo { m_nID = 7, m_nStage = (byte)BabyInfo.Stage.Child } });
                Assert.True(babies.GetBabyByID(7).isTravel);
                Assert.Equal(BabyInfo.Stage.Child, babies.GetBabyByID(7).EnumStage);
            }
            finally
            {
                babies.Babies.Clear();
            }
        }
    }
}
