/*
 * Connects the game to the ZALRANEX SDK through ZALRANEXConector. EnterGame saves the SDK user as
 * login info under channel 33, refreshes the login button and loads the product map. The map is a
 * static dictionary of game product ids to SDK goods ids, fetched as JSON from the package's
 * server. getMGGoodsID and Pay need it loaded, and each starts a new fetch and shows a retry tip
 * while it is empty. Pay uses the level from setroleLevel to choose the payment window.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Common;
using Common.Messenger;
using LitJson;
using UI.UILogic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ZALRANEXManager
{
   public static ZALRANEXManager Singleton {
      get {
         if (singleton == null)
         {
            singleton = new ZALRANEXManager();
         }

         return singleton;
      }
   }
   private string MGchannelId = "33";
   private string MGcallBack = "YOUR_MG_CALLBACK_KEY";
   public static Dictionary<string, string> paymap = new Dictionary<string, string>();
   private static ZALRANEXManager singleton;
   /// <summary>
   /// This stays 0 until setroleLevel is called, so until then any non-negative role level gets the
   /// SDK's native window.
   /// </summary>
   private int mgorwindowpay;// 需要弹出MG窗口的最高等级
   public void setroleLevel(int level)
   {
      mgorwindowpay = level;
   }
   public void Login()
   {
      Debug.Log("-ZALRANEX--Login----");
      ZALRANEXConector._instance.MGLogin();
   }

   public void Logout()
   {
      Debug.Log("-ZALRANEX--Logout----");
      // Logout doesn't call the SDK; it reports user action 0 and then runs the restart logic.
      UnityGMClient.Network.Utility.CSingleton<Antiaddiction>.Singleton.SendUserAction(0);
      UnityGMClient.Network.Utility.CSingleton<ReStartGame>.Singleton.GoBackLogic();
   }
   public void EnterGame(string UserId, string Token,string username)
   {
      Debug.Log("-ZALRANEX--EnterGame----" + UserId);
      ClientData.DraritoSDKLoginRes res = new ClientData.DraritoSDKLoginRes();
      res.cuid = UserId;
      res.token = Token;
      res.cuname = username;
      res.channelid = MGchannelId;
      UnityGMClient.Network.Utility.CSingleton<ClientData.ClientLogin>.Singleton.SaveSDKInfo(res);
       Messenger<bool>.Broadcast("RefreshLoginButtonState", true);
       getPayInfo();
   }
   
   public void getPayInfo()
   {
       string url = PackageConfig.Singleton.GetPackageInfo().TxtFtpServer + "/asset/sdkapi/pcparameter.json";
       
       Debug.Log("Get pay info, url: " + url);

       // The request completes later, so a caller that has just triggered it still sees the old
       // map. On an error or empty text the previous map is kept; otherwise it is replaced whole.
       WebServer.instance.GetDataByUrl(url, (UnityWebRequest data) =>
       {
           if (string.IsNullOrEmpty(data.error))
           {
               Debug.Log("Get pay info succeed, text: " + data.downloadHandler.text);
               
               string text = data.downloadHandler.text;
               if (!string.IsNullOrEmpty(text))
               {
                   paymap = JsonMapper.ToObject<Dictionary<string, string>>(text);
               }
           }
           else
           {
               Debug.LogError("Get update pay info failed, error: " + data.error);
           }
       });
   }

   public string getMGGoodsID(string productId)
   {
      if (paymap.Count<=0)
      {
         getPayInfo();
         UI_SystemMessageBoxWnd.Show(Localization.Get("Tip"), Localization.Get("No product parameters were obtained, trying to obtain again, please try again later!"), null, null);
         // An empty return means the map isn't loaded yet, and the user is asked to try again
         // later.
         return "";
      }
      return paymap[productId];
   }
   public void Pay(string openGooglePay,string openMolPay,string money, string productName, string productId, string orderId, uint accountId, string roleId, string roleName, string roleLevel, string serverId, string serverName, string deviceId,string dgName,string vipLevel,string mGems,string extString)
   {
      Debug.Log("-ZALRANEX--Pay----");
      if (paymap.Count<=0)
      {
         getPayInfo();
         UI_SystemMessageBoxWnd.Show(Localization.Get("Tip"), Localization.Get("No product parameters were obtained, trying to obtain again, please try again later!"), null, null);
         return;
      }
      // Builds the order context by joining fields with underscores. For example, server 1, role
      // r, money 6, order o, device d, account 7 and product p give 1_r_6_o_d_7_p.
      string Extra = serverId + "_" + roleId + "_" + money + "_" + orderId + "_" + deviceId + "_" + accountId + "_" +
                     productId;
      bool isOpenMolPayUI = false;
      // int.Parse throws FormatException if roleLevel isn't an integer.
      int level = int.Parse(roleLevel);
      Debug.Log("-roleLevel--"+level+"-----"+mgorwindowpay);
      // With the limit set to 30, level 29 opens the mobile pay window and level 30 opens the
      // native one.
      if (level < mgorwindowpay)
      {
         //弹出移动支付窗口
         isOpenMolPayUI = true;
      }
      else
      {
         //弹出SDK原生窗口
         isOpenMolPayUI = false;
      }
      if (paymap.ContainsKey(productId))
      {
         Debug.Log("-ZALRANEX--Pay--paymap--" + paymap[productId]+"-----"+Extra);
         ZALRANEXConector._instance.Payment(paymap[productId], "", isOpenMolPayUI, 1, Extra, MGcallBack);
      }
      else
      {
         UI_SystemMessageBoxWnd.Show(Localization.Get("Tip"), Localization.Get("No productid found!"), null, null);
      }
   }

   public void ExitAD()
   {
      Debug.Log("-ZALRANEX--ExitAD--");
      ZALRANEXConector._instance.ExitAD();
   }
   public void Appraise(uint Level)
   {
      // Ratings are requested only at levels 5 through 30 in steps of 5; level 35 or any other
      // value does nothing.
      switch (Level)
      {
         case 5: 
         case 10:
         case 15:
         case 20:
         case 25:
         case 30:
            Debug.Log("-ZALRANEX--Rating--");
            ZALRANEXConector._instance.Rating();
            break;
         default:
            break;
      }
   }
   
   
}
