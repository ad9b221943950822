using System;
using System.Diagnostics;
using System.Threading;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The client handle against the server stand-in, through a real socket on 127.0.0.1.
    /// </summary>
    [Collection("ClientCore")]
    public class NetworkTests : IDisposable
    {
        private readonly GameServer.GameServer m_Server = new GameServer.GameServer(0);
        private readonly CClientCore m_Client = CClientCore.Singleton;

        public NetworkTests()
        {
            // As in a fresh process: no mall goods are left from another test's login.
            ClientData.ClientMall.Singleton.ClearData();
            m_Server.Start();
            GameMsg_Connect connected = null;
            m_Client.Connect("127.0.0.1", m_Server.Port, msg => connected = msg, null);
            Pump(() => connected != null);
            Assert.True(connected.m_bSucceed);
        }

        public void Dispose()
        {
            m_Client.DisConnect();
            m_Server.Stop();
        }

        /// <summary>
        /// Runs the client's frames until done() holds, as the game's loop does.
        /// </summary>
        private void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "no answer from the server");
                m_Client.Update();
                Thread.Sleep(5);
            }
        }

        private uint CreateAccount(string name, string password)
        {
            GameMsg_S2C_CreateAccountResult res = null;
            GameMsg_C2S_CreateAccount msg = new GameMsg_C2S_CreateAccount();
            msg.m_strAccount = name;
            msg.m_arPwd = XQMD5.getMd5Hash(password);
            m_Client.SendMsgLoginSystemCreateAccount(msg, r => res = r);
            Pump(() => res != null);
            return res.m_nMsgCode;
        }

        private uint Login(string name, string password)
        {
            GameMsg_S2C_LoginResult res = null;
            GameMsg_C2S_Login msg = new GameMsg_C2S_Login();
            msg.m_strAccountName = name;
            msg.m_arPwd = XQMD5.getMd5Hash(password);
            m_Client.SendMsgLoginSystemReqLogin(msg, r => res = r);
            Pump(() => res != null);
            return res.m_nMsgCode;
        }

        [Fact]
        public void AccountLoginAndRoleCreationRunThroughTheServer()
        {
            GameMsg_S2C_RequireCreateRole require = null;
            GameMsg_S2C_RoleInfo role = null;
            m_Client.RegPushMsgRequireCreateRole(r => require = r);
            m_Client.RegPushMsgRoleInfo(r => role = r);

            Assert.Equal(GameServer.GameServer.Code_OK, CreateAccount("dancer01", "secret1"));
            Assert.NotEqual(GameServer.GameServer.Code_OK, CreateAccount("dancer01", "other22"));
            Assert.Equal(GameServer.GameServer.Code_OK, Login("dancer01", "secret1"));
            Pump(() => require != null);

            GameMsg_S2C_CreateRoleResult created = null;
            GameMsg_C2S_CreateRole msg = new GameMsg_C2S_CreateRole();
            msg.m_strRoleName = "Star";
            msg.m_nModelID = 2;
            m_Client.SendMsgLoginSystemCreateRole(msg, r => created = r);
            Pump(() => created != null && role != null);
            Assert.Equal(GameServer.GameServer.Code_OK, created.m_nMsgCode);
            Assert.Equal("Star", role.m_strRoleName);
            Assert.Equal(2, role.m_nModelID);
            m_Client.RemoveAllLoginRegisterMsg();
        }

        [Fact]
        public void LoginIsRefusedForAWrongPasswordOrAnUnknownAccount()
        {
            Assert.Equal(GameServer.GameServer.Code_OK, CreateAccount("dancer02", "secret2"));
            Assert.NotEqual(GameServer.GameServer.Code_OK, Login("dancer02", "wrong22"));
            Assert.NotEqual(GameServer.GameServer.Code_OK, Login("nobody99", "secret2"));
            Assert.Equal(GameServer.GameServer.Code_OK, Login("dancer02", "secret2"));
        }
    }

    /// <summary>
    /// The client's framing: frames split across receives wait for their rest.
    /// </summary>
    [Collection("ClientCore")]
    public class MsgMapTests
    {
        [Fact]
        public void AFrameSplitAcrossReceivesIsDecodedOnceComplete()
        {
            GameMsg_S2C_LoginResult login = new GameMsg_S2C_LoginResult();
            login.m_nMsgCode = 7;
            NetWriteBuffer wire = new NetWriteBuffer();
            login.encodeMessage(wire);
            new GameMsg_HeartBeatRequest { m_nServerTime = 99 }.encodeMessage(wire);
            int split = wire.getPostion() - 3;

            MsgMap map = new MsgMap();
            map.AddMsgConstructer(GameMsgType.MSG_S2C_LoginResult, GameMsg_S2C_LoginResult.CreateMsg);
            map.AddMsgConstructer(GameMsgType.MSG_S2C_HeartBeatRequest, GameMsg_HeartBeatRequest.CreateMsg);
            NetReadBuffer read = new NetReadBuffer();
            XLuaGameMsgBase old;
            while (CGameClient.Singleton.msgQueue.TryDequeue(out old)) { }

            System.Buffer.BlockCopy(wire.GetBuffer(), 0, read.GetBuffer(), 0, split);
            read.setMaxDataPostion(split);
            map.HandleMsg(read);
            read.Settle();
            Assert.Single(CGameClient.Singleton.msgQueue);

            System.Buffer.BlockCopy(wire.GetBuffer(), split, read.GetBuffer(), read.getMaxDataPostion(), 3);
            read.setMaxDataPostion(read.getMaxDataPostion() + 3);
            map.HandleMsg(read);
            XLuaGameMsgBase first, second;
            Assert.True(CGameClient.Singleton.msgQueue.TryDequeue(out first));
            Assert.True(CGameClient.Singleton.msgQueue.TryDequeue(out second));
            Assert.Equal(7u, ((GameMsg_S2C_LoginResult)first).m_nMsgCode);
            Assert.Equal(99, ((GameMsg_HeartBeatRequest)second).m_nServerTime);
        }

        [Fact]
        public void AFrameLongerThanItsDecoderReadsLeavesTheNextFrameWhole()
        {
            // A reply two bytes longer than its decoder reads, then a heartbeat, in one receive.
            NetWriteBuffer wire = new NetWriteBuffer();
            new GameMsg_S2C_LoginResult { m_nMsgCode = 7 }.encodeMessage(wire);
            wire.PutUShort(0);
            wire.PutUShort(0, (ushort)wire.getPostion());
            new GameMsg_HeartBeatRequest { m_nServerTime = 99 }.encodeMessage(wire);

            MsgMap map = new MsgMap();
            map.AddMsgConstructer(GameMsgType.MSG_S2C_LoginResult, GameMsg_S2C_LoginResult.CreateMsg);
            map.AddMsgConstructer(GameMsgType.MSG_S2C_HeartBeatRequest, GameMsg_HeartBeatRequest.CreateMsg);
            NetReadBuffer read = new NetReadBuffer();
            XLuaGameMsgBase msg;
            while (CGameClient.Singleton.msgQueue.TryDequeue(out msg)) { }

            System.Buffer.BlockCopy(wire.GetBuffer(), 0, read.GetBuffer(), 0, wire.getPostion());
            read.setMaxDataPostion(wire.getPostion());
            map.HandleMsg(read);
            Assert.True(CGameClient.Singleton.msgQueue.TryDequeue(out msg));
            Assert.Equal(99, ((GameMsg_HeartBeatRequest)msg).m_nServerTime);
        }
    }
}
