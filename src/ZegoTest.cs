/*
 * Test screen for Zego voice chat rooms. Init downloads a UI asset bundle, instantiates its Canvas
 * and initializes ZegoManager; Start hides the NGUI camera and subscribes to room-user and
 * room-stream update messages. Each update carries JSON with a "type" and a list of IDs. The
 * handlers pull streams for newly listed IDs and stop removed ones, tracking them in alreadyPull.
 * Button handlers enter or leave the room, push or stop the microphone stream, and drop or restore
 * one random pulled stream; OnDestroy undoes the changes made in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Common.Messenger;

public class ZegoTest :MonoBehaviour
{
    private const string roomId = "0";
    private List<string> alreadyPull=new List<string>();
    private static GameObject nguiCamera;
    private string randomCloseId;
    public static void Init()
    {
        // Download runs as a coroutine, so ZegoManager is initialized before the bundle arrives.
        GameDefine.Mono.StartCoroutine(Download());
        ZegoManager.instance.Init();
    }

    private static IEnumerator Download()
    {
        string root = PackageConfig.Singleton.GetFtpUrl();
        string ftpPath = root + "/Bundles/Android/testzego";
        Debug.Log(ftpPath);
        WWW web = new WWW(ftpPath);
        yield return web;
        AssetBundle ab = web.assetBundle;
        GameObject obj = Instantiate(ab.LoadAsset<GameObject>("Canvas"));
        // Unloading with false frees the bundle but keeps the instantiated Canvas.
        ab.Unload(false);
        nguiCamera= GameObject.Find("UI Root/Camera");
    }
    void Start()
    {
        // Relies on Download having already found the camera; until then nguiCamera is null.
        nguiCamera.SetActive(false);
         Common.AppInterface.BGMModule.GetBGM().SetDataState(false);
         Messenger<string>.AddListener(ZegoManager.Event_Chatroom_onRoomUserUpdate, new Callback<string>(RoomIdChange));
         Messenger<string>.AddListener(ZegoManager.Event_Chatroom_onRoomStreamUpdate, new Callback<string>(StreamIdChange));

    }

    void RoomIdChange(string text)
    {
        Debug.Log("RoomIdChange:" + text);
        JsonData json = JsonMapper.ToObject(text);
        string type = json["type"].ToString();
        List<string> newlist = new List<string>();
        JsonData arr = json["roomList"];
        for (int i = 0; i < arr.Count; i++)
        {
            newlist.Add(arr[i]["userID"].ToString());
        }
        // Type "0" pulls each listed user not yet pulled, and any other type stops each listed
        // user already pulled. Example: with alreadyPull holding a, type "0" listing a and b pulls
        // only b.
        if( type=="0" )
        {
            
            foreach (var item in newlist)
            {
                if(!alreadyPull.Contains(item))
                {
                    ZegoManager.instance.PullStream(item);
                    alreadyPull.Add(item);
                }
            }

        }
        else
        {
            
            foreach (var item in newlist)
            {
                if (alreadyPull.Contains(item))
                {
                    ZegoManager.instance.StopPullStream(item);
                    alreadyPull.Remove(item);
                }
            }
        }
        

    }

    void StreamIdChange(string text)
    {
        Debug.Log("StreamIdChange:" + text);
       
        JsonData json = JsonMapper.ToObject(text);
        string type = json["type"].ToString();
        List<string> newlist = new List<string>();
        JsonData arr = json["streamList"];
        for (int i = 0; i < arr.Count; i++)
        {
            newlist.Add(arr[i]["streamID"].ToString());
        }

     

        // User IDs and stream IDs share alreadyPull, so an ID pulled through either message is not
        // pulled again through the other.
        if (type == "0")
        {

            foreach (var item in newlist)
            {
                if (!alreadyPull.Contains(item))
                {
                    ZegoManager.instance.PullStream(item);
                    alreadyPull.Add(item);
                }
            }

        }
        else
        {

            foreach (var item in newlist)
            {
                if (alreadyPull.Contains(item))
                {
                    ZegoManager.instance.StopPullStream(item);
                    alreadyPull.Remove(item);
                }
            }
        }
    }


    void StreamChange(string list)
    {

    }


    public void OnClickEnterRoom()
    {
     
        ZegoManager.instance.EnterVoiceRoom(roomId);
    }

    public void OnClickExitRoom()
    {
     
        ZegoManager.instance.LogoutRoom(roomId);
    }


    public void OnClickOpenMicrophone()
    {
        ZegoManager.instance.PushStream();
    }

    public void OnClickRandomClose()
    {
      
        // Only one stream is dropped at a time; further clicks do nothing until ResumePull clears
        // randomCloseId. Random.Range with ints excludes its upper bound, so with 3 pulled IDs the
        // index runs from 0 to 2.
        if(alreadyPull.Count>0 && string.IsNullOrEmpty(randomCloseId))
        {
            // The dropped ID stays in alreadyPull, so a later add message does not pull it again
            // before ResumePull.
            randomCloseId = alreadyPull[Random.Range(0, alreadyPull.Count)];
            ZegoManager.instance.StopPullStream(randomCloseId);

           
        }
        
    }

    public void ResumePull()
    {
        if (!string.IsNullOrEmpty(randomCloseId))
        {
            ZegoManager.instance.PullStream(randomCloseId);
            randomCloseId = null;
        }
    }

    public void OnClickCloseMicrophone()
    {
        ZegoManager.instance.StopPushStream();
    }

    private void OnDestroy()
    {
        // Restores the camera and background-music state changed in Start, and removes both
        // message listeners.
        nguiCamera.SetActive(true);
        
        Common.AppInterface.BGMModule.GetBGM().SetDataState(true);
        Messenger<string>.RemoveListener(ZegoManager.Event_Chatroom_onRoomUserUpdate, new Callback<string>(RoomIdChange));
        Messenger<string>.RemoveListener(ZegoManager.Event_Chatroom_onRoomStreamUpdate, new Callback<string>(StreamIdChange));
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }


}
