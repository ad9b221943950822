using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The outfits as the server sends them, and the requests that change, pick, unlock and
    /// name them; each answer is broadcast for the windows.
    /// </summary>
    public partial class ClientClothGroups
    {
        partial void RegisterRequestMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgSyncClothGroup(OnPushMsgSyncClothGroup);
        }

        partial void RemoveRequestMessage()
        {
            Common.AppInterface.ClientHandle.RemoveClothGroupRegisterMsg();
        }

        private void OnPushMsgSyncClothGroup(GameMsg_S2C_SyncClothGroup msg)
        {
            CurGroupID = msg.m_nCurGroupID;
            m_MaxGroupID = msg.m_nMaxGroupID;
            for (int i = 0; i < msg.m_listGroup.Count; i++)
            {
                ClothGroupInfo info = msg.m_listGroup[i];
                SetGroup(info.m_nGroupID, info.m_strName, ToCloths(info.m_mapCloths));
                m_ClothGroups[info.m_nGroupID].openVipLevel = info.m_nOpenVipLevel;
            }
        }

        private static Dictionary<ItemCloth_3rdType, long> ToCloths(Dictionary<byte, long> map)
        {
            Dictionary<ItemCloth_3rdType, long> cloths = new Dictionary<ItemCloth_3rdType, long>();
            foreach (KeyValuePair<byte, long> kv in map)
            {
                cloths[(ItemCloth_3rdType)kv.Key] = kv.Value;
            }
            return cloths;
        }

        /// <summary>
        /// Saves an outfit (CurrentGroup: the one worn). The answer is broadcast as
        /// "UpdateCurrentClothGroupRes" for the worn outfit, else as "UpdateClothGroupByIDRes".
        /// </summary>
        public void UpdateClothGroup(Dictionary<ItemCloth_3rdType, long> cloths, byte groupID = CurrentGroup, Action onRet = null)
        {
            byte id = groupID == CurrentGroup ? CurGroupID : groupID;
            Dictionary<byte, long> map = new Dictionary<byte, long>();
            foreach (KeyValuePair<ItemCloth_3rdType, long> kv in cloths)
            {
                map[(byte)kv.Key] = kv.Value;
            }
            Common.AppInterface.ClientHandle.SendMsgUpdateClothGroup(id, map, (GameMsg_S2C_UpdateClothGroupRes r) =>
            {
                bool success = r.m_nResult == 0;
                if (success)
                {
                    SetGroup(id, null, cloths);
                }
                if (id == CurGroupID)
                {
                    Messenger<bool>.Broadcast("UpdateCurrentClothGroupRes", success);
                }
                else if (success)
                {
                    Messenger<byte>.Broadcast("UpdateClothGroupByIDRes", id);
                }
                if (onRet != null)
                    onRet();
            });
        }

        public void SelectClothGroup(byte groupID)
        {
            Common.AppInterface.ClientHandle.SendMsgSelectClothGroup(groupID, (GameMsg_S2C_SelectClothGroupRes r) =>
            {
                bool success = r.m_nResult == 0;
                if (success)
                {
                    CurGroupID = groupID;
                }
                Messenger<bool, List<uint>>.Broadcast("SelectClothGroupRes", success, null);
            });
        }

        public void UnlockClothGroup(byte groupID)
        {
            Common.AppInterface.ClientHandle.SendMsgUnlockClothGroup(groupID, (GameMsg_S2C_UnlockClothGroupRes r) =>
            {
                bool success = r.m_nResult == 0;
                if (success && groupID > m_MaxGroupID)
                {
                    m_MaxGroupID = groupID;
                }
                Messenger<bool>.Broadcast("UnLockClothGroupRes", success);
            });
        }

        public void UpDateClothGroupName(string name, byte groupID)
        {
            Common.AppInterface.ClientHandle.SendMsgRenameClothGroup(groupID, name, (GameMsg_S2C_RenameClothGroupRes r) =>
            {
                ClientClothGroupData data;
                if (r.m_nResult == 0 && m_ClothGroups.TryGetValue(groupID, out data))
                {
                    data.groupName = name;
                }
                Messenger<byte, string>.Broadcast("UpdateClothNameRes", groupID, name);
            });
        }
    }
}
