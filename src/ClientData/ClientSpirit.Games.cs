using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The spirit point games: the catch that starts them, the ordeal dance and its paid retries,
    /// the lottery, the sports meeting, the wheel of fortune and the boxes. Each reply is handed
    /// on to the game's window under the name it listens for.
    /// </summary>
    public partial class ClientSpirit
    {
        public const string str_OnSpiritCatchRes = "str_OnSpiritCatchRes";

        /// <summary>The ordeal's targets, as the last successful catch set them.</summary>
        public int TargetOrdealPerfect { get; private set; }
        public int TargetOrdealScore { get; private set; }
        public int TargetOrdealCombo { get; private set; }

        /// <summary>The paid retries of the ordeal still open.</summary>
        public int LeftOrdealCount { get; private set; }

        /// <summary>The ordeal's tries so far, the first one included.</summary>
        public int DoTestCount { get; private set; }

        /// <summary>Whether the item is one of the spirits' chips.</summary>
        public bool IsChip(uint itemID)
        {
            foreach (Item_t_spirit config in Config_t_spirit.Singleton.Array)
            {
                if (config.f_SpiritChipID != 0 && config.f_SpiritChipID == itemID)
                {
                    return true;
                }
            }
            return false;
        }

        public void SendMsgSpiritCatch(ushort spiritPoint, byte area)
        {
            GameMsg_C2S_Sprite_Catch msg = new GameMsg_C2S_Sprite_Catch();
            msg.m_nSpritePoint = spiritPoint;
            msg.m_nArea = area;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgDoTest()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_DoTest());
        }

        public void SendMsgDoSlotMachine()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_DoSlotMachine());
        }

        public void SendMsgSportsBetting(byte times)
        {
            GameMsg_C2S_Sprite_SportsBetting msg = new GameMsg_C2S_Sprite_SportsBetting();
            msg.m_nTimes = times;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgDoSportsMeeting()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_DoSportsMeeting());
        }

        public void SendMsgDestinyRandom()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_DestinyRandom());
        }

        public void SendMsgOpenDestinyBox()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_DestinyOpenBox());
        }

        public void SendMsgDoNewTestOpenBox(ECatchSpriteNewDoTestType type)
        {
            GameMsg_C2S_Sprite_NewDoTestOpenBox msg = new GameMsg_C2S_Sprite_NewDoTestOpenBox();
            msg.m_nType = (byte)type;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        private void RegisterGameMessage(UnityGMClient.Network.SpriteMsgProgresser processer)
        {
            processer.onSpriteCatchResCallback = OnCatchRes;
            processer.onSpriteDoTestCallback = OnDoTestRes;
            processer.onSpriteDoSlotMachineCallback = msg => Messenger<GameMsg_S2C_Sprite_DoSlotMachineRes>.Broadcast("DoSlotMachineRes", msg);
            processer.onSpriteDoSportsMeetingCallback = msg => Messenger<GameMsg_S2C_Sprite_DoSportsMeetingRes>.Broadcast("DoSportsMeetingRes", msg);
            processer.onSpriteSportsBettingCallback = msg => Messenger<GameMsg_S2C_Sprite_SportsBettingRes>.Broadcast("SpiritSportsBettingRes", msg);
            processer.onSpriteDestinyRandomCallback = msg => Messenger<GameMsg_S2C_Sprite_DestinyRandomRes>.Broadcast("DoDestinyRandomRes", msg);
            processer.onSpriteDestinyOpenBoxCallback = msg => Messenger<GameMsg_S2C_Sprite_DestinyOpenBoxRes>.Broadcast("OpenDestinyBoxRes", msg);
            processer.onDoNewTestOpenBoxCallback = msg => Messenger<GameMsg_S2C_Sprite_NewDoTestOpenBoxRes>.Broadcast("Str_DoNewTestOpenBox", msg);
        }

        /// <summary>A successful catch sets the ordeal's targets and its retries afresh.</summary>
        private void OnCatchRes(GameMsg_S2C_Sprite_CatchRes msg)
        {
            if (msg.m_nRes == 0)
            {
                TargetOrdealPerfect = msg.m_nTargetPerfect;
                TargetOrdealScore = msg.m_nTargetScore;
                TargetOrdealCombo = msg.m_nTargetCombo;
                LeftOrdealCount = msg.m_nLeftTestCount;
                DoTestCount = 1;
            }
            Messenger<uint>.Broadcast(str_OnSpiritCatchRes, msg.m_nRes);
        }

        /// <summary>A paid retry granted uses one of those left.</summary>
        private void OnDoTestRes(GameMsg_S2C_Sprite_DoTestRes msg)
        {
            if (msg.m_nRes == 0)
            {
                DoTestCount++;
                if (LeftOrdealCount > 0)
                {
                    LeftOrdealCount--;
                }
            }
            Messenger<GameMsg_S2C_Sprite_DoTestRes>.Broadcast("DoTestRes", msg);
        }
    }
}
