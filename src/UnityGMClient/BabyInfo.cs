namespace UnityGMClient
{
    using System;
    using System.Collections.Generic;
    using ClientData;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A baby as the server keeps it: its stage (m_nStage, see Stage), growth value, intimacy with
    /// each parent, abilities and clothes. The words it knows, the actions still locked and the
    /// cloth formulas unlocked follow from its abilities and the study tables (the Refresh methods).
    /// </summary>
    public partial class BabyInfo
    {
        public enum Stage : byte
        {
            Unknow,
            Baby,
            Child
        }

        /// <summary>
        /// A baby's sex in the role's terms.
        /// </summary>
        public static class Sex
        {
            public const Sex_Type Male = Sex_Type.Boy;
            public const Sex_Type Female = Sex_Type.Girl;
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
        public List<uint> unlockClothList = new List<uint>();
        public List<long> m_listClothes = new List<long>();
        public List<uint> m_listClothTypes = new List<uint>();
        public byte m_nStudyType;

        public Stage EnumStage
        {
            get { return (Stage)m_nStage; }
        }

        public Sex_Type EnumSex
        {
            get { return (Sex_Type)m_nSex; }
        }

        public EBabyAbilityType studyingType
        {
            get { return (EBabyAbilityType)m_nStudyType; }
        }

        public string ColoredName
        {
            get { return string.Format(EnumSex == Sex.Male ? "[3ba5ff]{0}[-]" : "[ff458b]{0}[-]", m_strName); }
        }

        /// <summary>
        /// The item types it wears, as a list the caller may change.
        /// </summary>
        public List<uint> ClothTypesClone
        {
            get { return new List<uint>(m_listClothTypes); }
        }

        private uint AbilityLevel(EBabyAbilityType type)
        {
            BabyAbility ability;
            return m_mapAbility.TryGetValue((byte)type, out ability) ? ability.m_nLevel : 0;
        }

        private static void AddIDs(List<uint> list, string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return;
            }
            foreach (string id in ids.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(uint.Parse(id));
            }
        }

        /// <summary>
        /// The words it knows: those of every language study level it has reached.
        /// </summary>
        public void RefreshLanguage()
        {
            languageList.Clear();
            if (Config_t_baby_study1.Singleton == null)
            {
                return;
            }
            uint level = AbilityLevel(EBabyAbilityType.EBabyAbilityType_Language);
            foreach (Item_t_baby_study1 row in Config_t_baby_study1.Singleton.Array)
            {
                if (row.f_AbilityLevel <= level)
                {
                    AddIDs(languageList, row.f_LanguageID);
                }
            }
        }

        /// <summary>
        /// The action cards still locked: those of the motion study levels it has not reached.
        /// </summary>
        public void RefreshLockedAction()
        {
            lockedActionList.Clear();
            if (Config_t_baby_study2.Singleton == null)
            {
                return;
            }
            uint level = AbilityLevel(EBabyAbilityType.EBabyAbilityType_Motion);
            foreach (Item_t_baby_study2 row in Config_t_baby_study2.Singleton.Array)
            {
                if (row.f_AbilityLevel > level)
                {
                    AddIDs(lockedActionList, row.f_AnimCardID);
                }
            }
        }

        /// <summary>
        /// The cloth formulas it has unlocked, for its sex, from the handwork study levels reached.
        /// </summary>
        public void RefreshUnlockCloth()
        {
            unlockClothList.Clear();
            if (Config_t_baby_study3.Singleton == null)
            {
                return;
            }
            uint level = AbilityLevel(EBabyAbilityType.EBabyAbilityType_DIY);
            foreach (Item_t_baby_study3 row in Config_t_baby_study3.Singleton.Array)
            {
                if (row.f_AbilityLevel <= level)
                {
                    AddIDs(unlockClothList, EnumSex == Sex.Male ? row.f_FormulaID_M : row.f_FormulaID_F);
                }
            }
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
            DataOut.PutUShort((ushort)m_listClothes.Count);
            foreach (long cloth in m_listClothes)
            {
                DataOut.PutLong(cloth);
            }
            PutList(DataOut, m_listClothTypes);
            DataOut.PutByte(m_nStudyType);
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
            m_listClothes.Clear();
            for (int i = DataIn.GetUShort(); i > 0; --i)
            {
                m_listClothes.Add(DataIn.GetLong());
            }
            GetList(DataIn, m_listClothTypes);
            m_nStudyType = DataIn.GetByte();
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
