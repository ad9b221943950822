/*
 * Receives string results from the Drarito SDK and routes them into game systems. Login results
 * are parsed into login info, saved in ClientLogin and used to start Antiaddiction tracking, and a
 * logout success report runs the restart logic. Permission, share and video-ad results are passed
 * to DraritoSDKManager listeners. Each callback compares its string with fixed markers or values,
 * and some unrecognized results fall through with no further action. Awake gives the object a
 * fixed name and keeps it across scene loads only when GameConfig.OpenDraritoSDK is set.
 */
using System;
using ClientData;
using Common.Messenger;
using UI.UILogic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UYooAsset;

public class DraritoSDK : MonoBehaviour
{
    private string SDKObjName = "DraritoSDK";
    
    private void Awake()
    {
        // When the flag is off, the object keeps its scene name and is destroyed on the next scene
        // load.
        if (GameConfig.OpenDraritoSDK)
        {
            gameObject.name = SDKObjName;
            DontDestroyOnLoad(gameObject);
        }
    }

    // 登录回调
    public void LoginCallback(string res)
    {
        // With the SDK switched off, login results are ignored entirely; the logout callback has
        // no such check.
        if(!GameConfig.OpenDraritoSDK)
        {
            return;
        }

        if (res != null)
        {
            // A result that contains the failure marker is only logged, so nothing is parsed or
            // saved.
            if (res.Contains(GameConfig.Res_SDKLoginFailed))
            {
                Debug.Log(res);

                return;
            }

            DraritoSDKLoginRes userInfo = JsonUtility.FromJson<DraritoSDKLoginRes>(res);
            if(userInfo != null)
            {                   
                UnityGMClient.Network.Utility.CSingleton<ClientLogin>.Singleton.SaveSDKInfo(userInfo);
            }

            if (userInfo == null)
            {
                return;
            }

            // The state is 0 for a normal account and 2 when the parsed info reports a visitor.
            // Init receives this state with the device id and pi, and then action 1 is sent.
            int loginState = 0;
            if (userInfo.IsVisitor())
            {
                loginState = 2;
            }
            
            CSingleton<Antiaddiction>.Singleton.Init(loginState, userInfo.deviceId, userInfo.pi);
            CSingleton<Antiaddiction>.Singleton.SendUserAction(1);

            // 通知登录按钮状态
            Messenger<bool>.Broadcast("RefreshLoginButtonState", true);
        }
    }

    // 登出回调
    public void LogoutCallback(string res)
    {
        if (res == null)
        {
            return;
        }
        // The failure marker is checked first, so a string that contains both markers counts as a
        // failure, and one that contains neither does nothing.
        if (res.Contains(GameConfig.Res_SDKLogoutFailed))
        {
            return;
        }
        if (res.Contains(GameConfig.Res_SDKLogoutSucc))
        {   

            CSingleton<Antiaddiction>.Singleton.SendUserAction(0); 
                    
            CSingleton<ReStartGame>.Singleton.GoBackLogic();
        }
    }

    private void sdkGetADID(string res)
    {
        if (res != null)
        {
            Debug.Log("sdkGetADID-->" + res);
            CSingleton<ClientLogin>.Singleton.adid = res;
        }
    }

    private void checkPermissionCallBack(string res)
    {
        Debug.Log("dbg----checkPermissionCallBack " + res);

        // Only the exact lowercase string true counts as granted. Anything else, null included,
        // goes on to request the permission through GetPermissionToAndroid.
        if (res != null && "true".Equals(res))
        {
            DraritoSDKManager.Singleton.BroadcastPermissionListener();
        }
        else
        {
            DraritoSDKManager.Singleton.GetPermissionToAndroid();
        }
    }

    private void getPermissionCallBack(string res)
    {
        Debug.Log("dbg----getPermissionCallBack " + res);
        // A refusal here removes the waiting listener instead of asking again, which ends the
        // check-then-request chain.
        if (res != null && "true".Equals(res))
        {
            DraritoSDKManager.Singleton.BroadcastPermissionListener();
        }
        else
        {
            UIMessageMgr.ShowMessageTipsById("权限获取失败，请重试");
            DraritoSDKManager.Singleton.RemovePermissionListener();
        }
    }

    private void SharedCallback(string res)
    {
        Debug.Log("dbg---SharedCallback " + res);
        // Only the exact string success counts: the share quest action is sent before listeners
        // are notified. Any other result shows a tip and drops the share listener.
        if (res != null && "success".Equals(res))
        {
            // 完成每日小任务：转发
            CSingleton<ClientData.ClientTask>.Singleton.SendMsgGetQuestAction(UnityGMClient.EQuestAction.EQuestAction_Share, 0);

            DraritoSDKManager.Singleton.BroadcastShareListener();
        }
        else
        {
            UIMessageMgr.ShowMessageTipsById("分享失败，请重试");
            DraritoSDKManager.Singleton.RemoveShareListener();
        }
    }

    private void RepairingTheclient()
    {
        UIMessageMgr.ShowMessageBoxOKCancel(
            Localization.Get("确定要修复客户端吗？"),
            delegate
            {
                // The game quits only from ClearAllCache's completion callback, after the cache is
                // cleared; choosing cancel starts login again instead.
                CSingleton<YooAssetMgr>.Singleton.ClearAllCache(delegate
                {
                    Debug.Log("ClearAllCache finished");
                    Application.Quit();
                });
            },
            delegate { DraritoSDKManager.Singleton.Login(); },
            null);
    }

    private void VideoAdsCallback(string code)
    {
        Debug.Log("dbg---VideoAdsCallback " + code);
        DraritoSDKManager.Singleton.VideoShowCallBack(code);
    }
    
    // 拍照/相册 回传信息
    private void AfterCameraResult(string result)
    {
        // Results are only logged, and values other than these three are ignored.
        if (result.Equals("eResult_Success"))
        {
            Debug.Log("成功");
        }
        else if (result.Equals("eResult_Cancel"))
        {
            Debug.Log("取消");
        }
        else if (result.Equals("eResult_Failed"))
        {
            Debug.Log("失败");
        }
    }
}
