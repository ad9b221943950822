namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A baby as the server keeps it: its stage (m_nStage, see Stage), growth value, intimacy with
    /// each parent, abilities, the words it has learnt and the actions still locked.
    /// </summary>
    public class BabyInfo
    {
        public enum Stage : byte
        {
            Unknow,
            Baby,
            Child
        }

        public uint m_nID;
        public string m_strName = "";
        public byte m_nSex;
        public byte m_nStage;
        public uint m_nValue;
        public uint m_nTime;
        public uint m_nForgetTime;
        public uint m_nCarrierID;
        public uint modelId;
        public bool isStudy;
        public bool isTravel;
        public int StudyRemainTime;
        public Dictionary<uint, uint> m_mapIntimacy = new Dictionary<uint, uint>();
        public Dictionary<byte, BabyAbility> m_mapAbility = new Dictionary<byte, BabyAbility>();
        public List<uint> languageList = new List<uint>();
        public List<uint> lockedActionList = new List<uint>();

        public Stage EnumStage
        {
            get { return (Stage)m_nStage; }
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            DataOut.PutByte(m_nStage);
            DataOut.PutUInt(m_nValue);
            DataOut.PutUInt(m_nTime);
            DataOut.PutUInt(m_nForgetTime);
            DataOut.PutUInt(m_nCarrierID);
            DataOut.PutUInt(modelId);
            DataOut.PutBool(isStudy);
            DataOut.PutBool(isTravel);
            DataOut.PutInt(StudyRemainTime);
            DataOut.PutUShort((ushort)m_mapIntimacy.Count);
            foreach (KeyValuePair<uint, uint> pair in m_mapIntimacy)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
            DataOut.PutUShort((ushort)m_mapAbility.Count);
            foreach (KeyValuePair<byte, BabyAbility> pair in m_mapAbility)
            {
                DataOut.PutByte(pair.Key);
                pair.Value.doEncode(DataOut);
            }
            PutList(DataOut, languageList);
            PutList(DataOut, lockedActionList);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nStage = DataIn.GetByte();
            m_nValue = DataIn.GetUInt();
            m_nTime = DataIn.GetUInt();
            m_nForgetTime = DataIn.GetUInt();
            m_nCarrierID = DataIn.GetUInt();
            modelId = DataIn.GetUInt();
            isStudy = DataIn.GetBool();
            isTravel = DataIn.GetBool();
            StudyRemainTime = DataIn.GetInt();
            m_mapIntimacy.Clear();
            for (int i = DataIn.GetUShort(); i > 0; --i)
            {
                uint roleID = DataIn.GetUInt();
                m_mapIntimacy[roleID] = DataIn.GetUInt();
            }
            m_mapAbility.Clear();
            for (int i = DataIn.GetUShort(); i > 0; --i)
            {
                byte type = DataIn.GetByte();
                BabyAbility ability = new BabyAbility();
                ability.doDecode(DataIn);
                m_mapAbility[type] = ability;
            }
            GetList(DataIn, languageList);
            GetList(DataIn, lockedActionList);
            return true;
        }

        private static void PutList(NetWriteBuffer DataOut, List<uint> list)
        {
            DataOut.PutUShort((ushort)list.Count);
            foreach (uint value in list)
            {
                DataOut.PutUInt(value);
            }
        }

        private static void GetList(NetReadBuffer DataIn, List<uint> list)
        {
            list.Clear();
            for (int i = DataIn.GetUShort(); i > 0; --i)
            {
                list.Add(DataIn.GetUInt());
            }
        }
    }
}
