using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The client data the spirit screens rest on, fed as the server's replies reach it.
    /// </summary>
    public class SpiritTests
    {
        private static SpriteInfo Spirit(string id, eSpiritState state)
        {
            return new SpriteInfo { m_strSingleID = id, m_nConfigID = 1, m_nLevel = 1, m_nStarLevel = 1, m_nState = (byte)state };
        }

        [Fact]
        public void OnlyTheSpiritNamedInACarryReplyLeadsAndARefusalChangesNothing()
        {
            ClientSpirit spirits = new ClientSpirit();
            spirits.RegisterMessage();
            UnityGMClient.Network.SpriteMsgProgresser processer = CSingleton<CClientCore>.Singleton.SpriteProcesser;

            GameMsg_S2C_Sprite_SyncSelfSprites sync = new GameMsg_S2C_Sprite_SyncSelfSprites();
            sync.m_listSprites.Add(Spirit("a", eSpiritState.Leading));
            sync.m_listSprites.Add(Spirit("b", eSpiritState.None));
            processer.DispatchMsg(sync);
            Assert.Equal("a", spirits.LeadingSpirit.SingleID);

            uint failCode = 0;
            Callback<uint> onFail = code => failCode = code;
            Messenger<uint>.AddListener("OnSpiritChangeCarriedFail", onFail);
            try
            {
                processer.DispatchMsg(new GameMsg_S2C_Sprite_ChangeCarriedRes { m_nResult = 7, m_strSingleID = "b" });
                Assert.Equal(7u, failCode);
                Assert.Equal("a", spirits.LeadingSpirit.SingleID);

                processer.DispatchMsg(new GameMsg_S2C_Sprite_ChangeCarriedRes { m_strSingleID = "b" });
                Assert.Equal("b", spirits.LeadingSpirit.SingleID);
                Assert.Equal(eSpiritState.None, spirits.GetOwnedSpiritData("a").CurrentState);

                // An empty id carries none.
                processer.DispatchMsg(new GameMsg_S2C_Sprite_ChangeCarriedRes { m_strSingleID = "" });
                Assert.Null(spirits.LeadingSpirit);
            }
            finally
            {
                Messenger<uint>.RemoveListener("OnSpiritChangeCarriedFail", onFail);
            }
        }
    }
}
