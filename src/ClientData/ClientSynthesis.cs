using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The synthesis recipes (t_synthetise), filtered as the bag filters its items: by the kind of
    /// the item a recipe makes, its sex and whether it is the player's or the baby's; and the
    /// request that synthesises.
    /// </summary>
    public class ClientSynthesis : CSingleton<ClientSynthesis>, IClentDataProcesser
    {
        /// <summary>
        /// The sex the baby's recipes are shown for.
        /// </summary>
        public Sex_Type sex;

        private List<ClientFormulaData> m_Formulas;

        private List<ClientFormulaData> Formulas
        {
            get
            {
                if (m_Formulas == null)
                {
                    m_Formulas = new List<ClientFormulaData>();
                    foreach (Item_t_synthetise config in Config_t_synthetise.Singleton.configDic.Values)
                    {
                        ClientFormulaData data = new ClientFormulaData(config);
                        if (data.SynthesisItem != null && data.SynthesisItem.IsValid())
                        {
                            m_Formulas.Add(data);
                        }
                    }
                }
                return m_Formulas;
            }
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SynthetiseItemRes>(GameMsgType.MSG_S2C_SynthetiseItemRes, GameMsg_S2C_SynthetiseItemRes.CreateMsg, OnSynthetiseItemRes);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SynthetiseItemRes>(GameMsgType.MSG_S2C_SynthetiseItemRes, null);
        }

        public void ClearData()
        {
            m_Formulas = null;
        }

        public void Update()
        {
        }

        public void SendMsgSynthetiseItem(uint formulaID, ushort count)
        {
            GameMsg_C2S_SynthetiseItem msg = new GameMsg_C2S_SynthetiseItem();
            msg.m_nFormulaID = formulaID;
            msg.m_nCount = count;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Result 0 is success; another is the text's key.
        /// </summary>
        private void OnSynthetiseItemRes(GameMsg_S2C_SynthetiseItemRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
            }
            Messenger<bool>.Broadcast("OnSynthetiseRes", msg.m_nResult == 0);
        }

        public void GetFilteredItemOfClothing(ItemBagFilter_Clothing type, ref List<ClientFormulaData> list, Sex_Type sexType, FormulaType formulaType)
        {
            Filter(list, sexType, formulaType, item => IsClothing(item, type));
        }

        public void GetFilteredItemOfJewelry(ItemBagFilter_Jewelry type, ref List<ClientFormulaData> list, Sex_Type sexType, FormulaType formulaType)
        {
            Filter(list, sexType, formulaType, item => IsJewelry(item, type));
        }

        public void GetFilteredItemOfExpendable(ItemBagFilter_Props type, ref List<ClientFormulaData> list, Sex_Type sexType, FormulaType formulaType)
        {
            Filter(list, sexType, formulaType, item => IsProps(item, type));
        }

        public void GetFilteredItemOfSpecial(ItemBagFilter_Special type, ref List<ClientFormulaData> list, Sex_Type sexType, FormulaType formulaType)
        {
            Filter(list, sexType, formulaType, item => IsSpecial(item, type));
        }

        /// <summary>
        /// Whether a recipe of the bag's kind can be made now: its materials are there and it is
        /// not locked.
        /// </summary>
        public bool HasItemToSynthetise(ItemBagFilter_Main type, FormulaType formulaType = FormulaType.Player, BabyInfo babyInfo = null)
        {
            switch (type)
            {
                case ItemBagFilter_Main.Clothing:
                    return HasItemToSynthetise(ItemBagFilter_Clothing.All, formulaType, babyInfo);
                case ItemBagFilter_Main.Jewelry:
                    return HasItemToSynthetise(ItemBagFilter_Jewelry.All, formulaType, babyInfo);
                case ItemBagFilter_Main.Item:
                    return HasItemToSynthetise(ItemBagFilter_Props.All, formulaType, babyInfo);
                case ItemBagFilter_Main.Special:
                    return HasItemToSynthetise(ItemBagFilter_Special.All, formulaType, babyInfo);
            }
            return false;
        }

        public bool HasItemToSynthetise(ItemBagFilter_Clothing type, FormulaType formulaType = FormulaType.Player, BabyInfo babyInfo = null)
        {
            return CanMakeAny(formulaType, babyInfo, item => IsClothing(item, type));
        }

        public bool HasItemToSynthetise(ItemBagFilter_Jewelry type, FormulaType formulaType = FormulaType.Player, BabyInfo babyInfo = null)
        {
            return CanMakeAny(formulaType, babyInfo, item => IsJewelry(item, type));
        }

        public bool HasItemToSynthetise(ItemBagFilter_Props type, FormulaType formulaType = FormulaType.Player, BabyInfo babyInfo = null)
        {
            return CanMakeAny(formulaType, babyInfo, item => IsProps(item, type));
        }

        public bool HasItemToSynthetise(ItemBagFilter_Special type, FormulaType formulaType = FormulaType.Player, BabyInfo babyInfo = null)
        {
            return CanMakeAny(formulaType, babyInfo, item => IsSpecial(item, type));
        }

        /// <summary>
        /// The player's recipes that make courtyard furniture of the kind.
        /// </summary>
        public void GetFilteredItemOfFurniture(Room.ItemBagFilter_Furniture type, ref List<ClientFormulaData> list)
        {
            Filter(list, PlayerSex, FormulaType.Player, item => Config_t_home_furniture.Singleton.IsFilteredItemOfFurniture(type, item));
        }

        public bool HasFurnitureToSynthetise(Room.ItemBagFilter_Furniture type)
        {
            return CanMakeAny(FormulaType.Player, null, item => Config_t_home_furniture.Singleton.IsFilteredItemOfFurniture(type, item));
        }

        /// <summary>
        /// Whether a baby's recipe of any kind can be made now.
        /// </summary>
        public bool HasItemToSynthetiseByBaby()
        {
            return CanMakeAny(FormulaType.Baby, null, item => true);
        }

        private static Sex_Type PlayerSex
        {
            get { return CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex; }
        }

        private bool IsFor(Item_t_synthetise config, Sex_Type sexType, FormulaType formulaType)
        {
            return config.f_FormulaType == (uint)formulaType
                && (config.f_FormulaSex == (uint)Sex_Type.Both || config.f_FormulaSex == (uint)sexType);
        }

        private void Filter(List<ClientFormulaData> list, Sex_Type sexType, FormulaType formulaType, System.Predicate<ClientItemData> kind)
        {
            list.Clear();
            foreach (ClientFormulaData data in Formulas)
            {
                if (IsFor(Config_t_synthetise.Singleton.configDic[data.FormulaID], sexType, formulaType) && kind(data.SynthesisItem))
                {
                    list.Add(data);
                }
            }
        }

        private bool CanMakeAny(FormulaType formulaType, BabyInfo babyInfo, System.Predicate<ClientItemData> kind)
        {
            Sex_Type sexType = formulaType == FormulaType.Baby ? sex : PlayerSex;
            foreach (ClientFormulaData data in Formulas)
            {
                if (IsFor(Config_t_synthetise.Singleton.configDic[data.FormulaID], sexType, formulaType) && kind(data.SynthesisItem)
                    && data.CanSynthesis && !data.isLocked(babyInfo))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsAnyOf(ClientItemData item, params ItemCloth_3rdType[] types)
        {
            foreach (ItemCloth_3rdType type in types)
            {
                if (item.IsCloth3rdType_ByType(type))
                {
                    return true;
                }
            }
            return false;
        }

        // The kinds as the bag (ClientItem.GetFilteredBagOf...) sorts its items.
        private static bool IsClothing(ClientItemData item, ItemBagFilter_Clothing type)
        {
            if (!item.IsEquip())
            {
                return false;
            }
            switch (type)
            {
                case ItemBagFilter_Clothing.All: return item.IsClothByBag();
                case ItemBagFilter_Clothing.Hair: return IsAnyOf(item, ItemCloth_3rdType.Hair);
                case ItemBagFilter_Clothing.Coat: return IsAnyOf(item, ItemCloth_3rdType.Coat);
                case ItemBagFilter_Clothing.Pants: return IsAnyOf(item, ItemCloth_3rdType.Pants);
                case ItemBagFilter_Clothing.AllBody: return IsAnyOf(item, ItemCloth_3rdType.AllBody, ItemCloth_3rdType.UpBody, ItemCloth_3rdType.All);
                case ItemBagFilter_Clothing.Shoes: return IsAnyOf(item, ItemCloth_3rdType.Shoes, ItemCloth_3rdType.Socks);
            }
            return false;
        }

        private static bool IsJewelry(ClientItemData item, ItemBagFilter_Jewelry type)
        {
            if (!item.IsEquip())
            {
                return false;
            }
            switch (type)
            {
                case ItemBagFilter_Jewelry.All: return item.IsJewelryByBag();
                case ItemBagFilter_Jewelry.Top:
                    return IsAnyOf(item, ItemCloth_3rdType.Top, ItemCloth_3rdType.LeftShoulder, ItemCloth_3rdType.RightShoulder,
                        ItemCloth_3rdType.Necklace, ItemCloth_3rdType.Finish, ItemCloth_3rdType.Face);
                case ItemBagFilter_Jewelry.Body:
                    return IsAnyOf(item, ItemCloth_3rdType.Tail, ItemCloth_3rdType.LeftBangle, ItemCloth_3rdType.RightBangle,
                        ItemCloth_3rdType.LeftHand, ItemCloth_3rdType.RightHand, ItemCloth_3rdType.Sp_LeftHand, ItemCloth_3rdType.Sp_RightHand,
                        ItemCloth_3rdType.Gloves, ItemCloth_3rdType.Leglet, ItemCloth_3rdType.Skin);
                case ItemBagFilter_Jewelry.Back: return IsAnyOf(item, ItemCloth_3rdType.Tail, ItemCloth_3rdType.Wing);
                case ItemBagFilter_Jewelry.Vehicle: return IsAnyOf(item, ItemCloth_3rdType.Vehicle);
            }
            return false;
        }

        private static bool IsProps(ClientItemData item, ItemBagFilter_Props type)
        {
            if (!item.IsExpandable() || item.IsHideExpandable() || item.IsBabyTravelByBag() || item.IsBabyNativeByBag())
            {
                return false;
            }
            switch (type)
            {
                case ItemBagFilter_Props.All: return true;
                case ItemBagFilter_Props.GiftBag:
                    return item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet) || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGift);
                case ItemBagFilter_Props.Materials: return item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Material);
                case ItemBagFilter_Props.Sprite:
                    return item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritExp) || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritFood)
                        || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritChip);
                case ItemBagFilter_Props.Social:
                    return item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Social) || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Present);
                case ItemBagFilter_Props.Other:
                    return item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyCommon) || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyOther)
                        || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Other);
            }
            return false;
        }

        private static bool IsSpecial(ClientItemData item, ItemBagFilter_Special type)
        {
            if (!item.IsEquip())
            {
                return false;
            }
            switch (type)
            {
                case ItemBagFilter_Special.All: return item.IsSpecialByBag();
                case ItemBagFilter_Special.Ring: return IsAnyOf(item, ItemCloth_3rdType.Ring);
                case ItemBagFilter_Special.Badge: return IsAnyOf(item, ItemCloth_3rdType.Badge);
                case ItemBagFilter_Special.Track: return IsAnyOf(item, ItemCloth_3rdType.Track);
                case ItemBagFilter_Special.Motion_Walk: return IsAnyOf(item, ItemCloth_3rdType.Motion_Walk);
                case ItemBagFilter_Special.Motion_Run: return IsAnyOf(item, ItemCloth_3rdType.Motion_Run);
                case ItemBagFilter_Special.Motion_Fly: return IsAnyOf(item, ItemCloth_3rdType.Motion_Fly);
            }
            return false;
        }
    }
}
