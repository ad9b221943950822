/*
 * Stage position picker. On show, each child sprite under stageParent is lit and clickable when
 * ClientWorld reports no role on that position, and dimmed with its collider off when one is. Room
 * dance begin and end messages update the same sprites while the window is open. Clicking a free
 * position broadcasts it for the move and hides the window.
 */
using ClientData;
using Common;
using Common.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_StageSetting : UI_PopupWnd
    {
        [SerializeField]
        private Transform stageParent;

        /// <summary>
        /// Replaced by stageParent.childCount on every show.
        /// </summary>
        private int maxStageCount = 15;

        private List<UISprite> stagePosList = new List<UISprite>();

        public static void CreateUI()
        {
            UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_stage_setting);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_stage_setting;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // These listeners must be removed in RemoveMessage with the same message names and
            // handlers.
            Messenger<byte, bool>.AddListener("Str_BeginRoomDance", OnBeginRoomDance);
            Messenger<uint, byte>.AddListener("Str_EndRoomDance", OnEndRoomDance);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte, bool>.RemoveListener("Str_BeginRoomDance", OnBeginRoomDance);
            Messenger<uint, byte>.RemoveListener("Str_EndRoomDance", OnEndRoomDance);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            maxStageCount = stageParent.childCount;
            for (int i = 0; i < maxStageCount; i++)
            {
                UISprite stage = stageParent.GetChild(i).GetComponent<UISprite>();
                // A role ID of 0 means the position is free.
                if (CSingleton<ClientWorld>.Singleton.GetDancePosRoleID((byte)(i)) == 0)
                {
                    stage.spriteName = "stage_light";
                    stage.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    stage.spriteName = "stage_hide";
                    stage.GetComponent<BoxCollider>().enabled = false;
                }
                // The child index is stored in the object name so that OnClickStage can parse it
                // back into the position byte.
                stage.name = i.ToString();
                UIEventListener.Get(stage.cachedGameObject).onClick = OnClickStage;
                stagePosList.Add(stage);
            }
        }

        void OnBeginRoomDance(byte pos, bool isOnHook)
        {
            // Positions outside the list are ignored.
            if (pos < stagePosList.Count)
            {
                stagePosList[pos].spriteName = "stage_hide";
                stagePosList[pos].GetComponent<BoxCollider>().enabled = false;
            }
        }

        void OnEndRoomDance(uint roleId, byte pos)
        {
            if (pos < stagePosList.Count)
            {
                stagePosList[pos].spriteName = "stage_light";
                stagePosList[pos].GetComponent<BoxCollider>().enabled = true;
            }
        }
      
        /// <summary>
        /// The broadcast byte is the child index written into the name during OnShowWnd.
        /// </summary>
        private void OnClickStage(GameObject go)
        {
            byte pos = byte.Parse(go.name);
            Messenger<byte>.Broadcast("str_MoveToStagePos", pos);
            UIManager.HideUIWnd(UIID);
        }
    }
}
