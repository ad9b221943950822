using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's own settings on this device (the settings window's switches, the note timing
    /// offset, which tips to show again), kept in PlayerPrefs.
    /// </summary>
    public class ClientSetting : CSingleton<ClientSetting>
    {
        private const string Key_BubbleOffsetTime = "Setting_BubbleOffsetTime";
        private const string Key_ClothOptimize = "Setting_ClothOptimize";
        private const string Key_AcceptInvitation = "Setting_AcceptInvitation";
        private const string Key_AutoPrepare = "Setting_AutoPrepare";
        private const string Key_LoveLetter = "Setting_LoveLetter";
        private const string Key_LoverInfo = "Setting_LoverInfo";
        private const string Key_TopUIOnoff = "Setting_TopUIOnoff";
        private const string Key_OpenCheckIn = "Setting_OpenCheckIn";
        private const string Key_OpenNewFlash = "Setting_OpenNewFlash";
        private const string Key_OpenFirstRecharge = "Setting_OpenFirstRecharge";
        private const string Key_OpenPtToGemTips = "Setting_OpenPtToGemTips";
        private const string Key_OpenLoverDiaryTips = "Setting_OpenLoverDiaryTips";
        private const string Key_BusinessShopNewItem = "Setting_BusinessShopNewItem";
        private const string Key_MotionType = "Setting_MotionType";
        private const string Key_VOSNoteSkin = "Setting_VOSNoteSkin";
        private const string Key_NewAchievement = "Setting_NewAchievement_";

        /// <summary>
        /// How much earlier (negative) or later the notes are judged, in milliseconds.
        /// </summary>
        public int BubbleOffsetTime
        {
            get { return PlayerPrefs.GetInt(Key_BubbleOffsetTime, 0); }
            set { PlayerPrefs.SetInt(Key_BubbleOffsetTime, value); }
        }

        public bool IsOpenClothOptimize
        {
            get { return GetBool(Key_ClothOptimize, false); }
            set { SetBool(Key_ClothOptimize, value); }
        }

        public int VOSNoteSkin
        {
            get { return PlayerPrefs.GetInt(Key_VOSNoteSkin, 1); }
        }

        public bool GetAcceptInvitation() { return GetBool(Key_AcceptInvitation, true); }
        public void SetAcceptInvitation(bool value) { SetBool(Key_AcceptInvitation, value); }

        public bool GetAutoPrepare() { return GetBool(Key_AutoPrepare, false); }
        public void SetAutoPrepare(bool value) { SetBool(Key_AutoPrepare, value); }

        public bool GetLoveLetter() { return GetBool(Key_LoveLetter, true); }
        public void SetLoveLetter(bool value) { SetBool(Key_LoveLetter, value); }

        public bool GetLoverInfo() { return GetBool(Key_LoverInfo, true); }
        public void SetLoverInfo(bool value) { SetBool(Key_LoverInfo, value); }

        public bool GetTopUIOnoff() { return GetBool(Key_TopUIOnoff, true); }
        public void SetTopUIOnoff(bool value) { SetBool(Key_TopUIOnoff, value); }

        // The windows that open by themselves on entering the world, until the player says not to;
        // the check-in's once a day for each role.
        public bool IsOpenCheckIn() { return GetBool(OpenCheckInKey, true); }
        public void SetOpenCheckInStatus(bool value) { SetBool(OpenCheckInKey, value); }

        private static string OpenCheckInKey
        {
            get { return Key_OpenCheckIn + "_" + ClientPlayer.Singleton.RoleInfo.RoleID + "_" + ClientPlayer.Singleton.CurDtServerTime.ToString("yyyyMMdd"); }
        }

        public bool IsOpenNewFlash() { return GetBool(Key_OpenNewFlash, true); }
        public void SetOpenNewFlashStatus(bool value) { SetBool(Key_OpenNewFlash, value); }

        public bool IsOpenFirstRecharge() { return GetBool(Key_OpenFirstRecharge, true); }
        public void SetOpenFirstRechargeState(bool value) { SetBool(Key_OpenFirstRecharge, value); }

        public bool IsOpenPtToGemTips() { return GetBool(Key_OpenPtToGemTips, true); }
        public void SetOpenPtToGemState(bool value) { SetBool(Key_OpenPtToGemTips, value); }

        public bool IsOpenLoverDiaryTips() { return GetBool(Key_OpenLoverDiaryTips, true); }

        public void SetBusinessShopHaveNewItem() { SetBool(Key_BusinessShopNewItem, true); }

        public void SetMotionType(int motionType) { PlayerPrefs.SetInt(Key_MotionType, motionType); }

        /// <summary>
        /// An achievement stays marked new until its cell has been seen.
        /// </summary>
        public bool CheckIsNewAchievement(uint achieveEvent)
        {
            return GetBool(Key_NewAchievement + achieveEvent, false);
        }

        public void DeleteAchievementStatus(uint achieveEvent)
        {
            PlayerPrefs.DeleteKey(Key_NewAchievement + achieveEvent);
        }

        private static bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        private static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
