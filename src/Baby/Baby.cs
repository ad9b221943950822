using System;
using System.Collections.Generic;
using ClientData;
using Common;
using NewPlayer;

namespace Baby
{
    /// <summary>
    /// 宝宝模型: a couple's baby, a body of its own folder wearing baby costumes.
    /// </summary>
    public partial class Baby : Player
    {
        private static readonly List<string> BabyActions = new List<string> { "child_daiji" };

        /// <summary>Set for a baby that only stands to be looked at.</summary>
        public bool isStatic;
        public bool IsRiding { get; private set; }

        public Baby(uint modelID) : base(modelID, BabyActions)
        {
        }

        protected override string BodyFolder
        {
            get { return ModelAssetHelp.SubFolder_Baby; }
        }

        protected override string ClothFolder
        {
            get { return ModelAssetHelp.SubFolder_BabyCloth; }
        }

        /// <summary>Costumes still loading.</summary>
        public bool IsLoadingCostumes
        {
            get { return m_Loading > 0; }
        }

        /// <summary>Loads the baby in the costumes; callback gets the baby's model id.</summary>
        public void BeginLoad(List<uint> clothItemIds, Action<uint> callback)
        {
            BeginLoad(() =>
            {
                if (callback != null)
                {
                    callback(m_ModelID);
                }
            }, clothItemIds);
        }

        public void LoadAndPutOnCostume(List<uint> itemIds)
        {
            m_Loading++;
            for (int i = 0; i < itemIds.Count; i++)
            {
                PutOnCostume(itemIds[i]);
            }
            OnPartLoaded();
        }

        public void PutOffAllCostumes()
        {
            List<uint> worn = Costumes;
            for (int i = 0; i < worn.Count; i++)
            {
                PutOffCostume(worn[i]);
            }
        }

        /// <summary>Puts off what is worn and puts the items on.</summary>
        public void ChangeAllCostume(List<uint> itemIds)
        {
            PutOffAllCostumes();
            LoadAndPutOnCostume(itemIds);
        }

        /// <summary>Odd models are boys, even ones girls.</summary>
        public Sex_Type BabySex
        {
            get { return m_ModelID % 2 == 1 ? Sex_Type.Boy : Sex_Type.Girl; }
        }

        /// <summary>Puts off the worn costume of a kind, if any.</summary>
        public void PutOffOneCostume(ItemCloth_3rdType type)
        {
            List<uint> worn = Costumes;
            for (int i = 0; i < worn.Count; i++)
            {
                Item_t_item item = Config_t_item.Singleton.GetConfig(worn[i]);
                if (item != null && item.f_Type2 == (byte)type)
                {
                    PutOffCostume(worn[i]);
                }
            }
        }

        /// <summary>Sits on, or gets off, a parent's mount.</summary>
        public void ChangeRideState(bool isRiding)
        {
            IsRiding = isRiding;
            PlayCommonAnim(isRiding ? "child_qicheng" : BabyActions[0]);
        }

        /// <summary>Plays a clip once when the baby has it; the clips are art, so it always does.</summary>
        public void PlayOnceOptionalAnimState(string name)
        {
            PlayOnceAnim(name);
        }
    }
}
