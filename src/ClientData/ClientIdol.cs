using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 超粉 (the idol feature): the role's idol info and group, and the one-shot routes that the
    /// world and the loading take into the idol screens.
    /// </summary>
    public partial class ClientIdol : CSingleton<ClientIdol>, IClentDataProcesser
    {
        /// <summary>The role's idol info; isHaveGroup tells whether it is in a group.</summary>
        public ClientIdolBaseInfo roleInfo = new ClientIdolBaseInfo();

        /// <summary>The role's group.</summary>
        public ClientIdolGroupListInfo groupInfo = new ClientIdolGroupListInfo();

        /// <summary>The role's group was dismissed; the world window tells the user once.</summary>
        public bool isGroupDismiss;

        /// <summary>The role was removed from its group; the world window tells the user once.</summary>
        public bool isBeRemovedGroup;

        /// <summary>A dance ended on the way back to the compete or playoff panel.</summary>
        public bool isDanceEndToCompetePanel;

        /// <summary>The loading into the world opens the idol stage (combination window).</summary>
        public bool isOtherSceneToIdolScene;

        /// <summary>The loading into the world opens the idol road window.</summary>
        public bool isOtherSceneToIdolRoad;

        /// <summary>
        /// Once the user has been told that the group is gone: the role is out of it and the
        /// group it was in is forgotten.
        /// </summary>
        public void ClearGroupMessage()
        {
            if (isGroupDismiss || isBeRemovedGroup)
            {
                roleInfo.isHaveGroup = false;
                groupInfo = new ClientIdolGroupListInfo();
            }
            isGroupDismiss = false;
            isBeRemovedGroup = false;
        }

        public void RegisterMessage()
        {
            UnityGMClient.Network.IdolMsgProcesser processer = CSingleton<UnityGMClient.CClientCore>.Singleton.IdolProcesser;
            processer.onRoadRes = OnRoadRes;
            processer.onSyncExchangeInfo = OnSyncExchangeInfo;
            processer.onExchangeItemRes = OnExchangeItemRes;
            processer.onWorshipRes = OnWorshipRes;
            processer.onGetGroupListRes = OnGetGroupListRes;
            processer.onCreateGroupRes = OnCreateGroupRes;
            processer.onGetThroneChampionInfoRes = OnGetThroneChampionInfoRes;
            processer.onGetCompeteRes = OnGetCompeteRes;
            processer.onStartCompeteRes = OnStartCompeteRes;
            processer.onSearchBattleGroupRes = OnSearchBattleGroupRes;
            processer.onSearchGroupRes = OnSearchGroupRes;
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            roleInfo = new ClientIdolBaseInfo();
            groupInfo = new ClientIdolGroupListInfo();
            isGroupDismiss = false;
            isBeRemovedGroup = false;
            isDanceEndToCompetePanel = false;
            isOtherSceneToIdolScene = false;
            isOtherSceneToIdolRoad = false;
            IdolRoadInfo = null;
            IdolExchangeInfo = null;
            competeType = IdolCompeteType.None;
            isEnterCompeteWnd = false;
            isEnterSignUpWnd = false;
            isJoinCompete = false;
            isCanCompete = false;
            cantCompeteHint = "";
            playoffGroupList.Clear();
            competeRankList.Clear();
            playoffCount = 0;
            throneInfo = null;
            OldBaseInfo = new ClientIdolBaseInfo();
            NewBaseInfo = new ClientIdolBaseInfo();
        }

        public void Update()
        {
        }
    }
}
