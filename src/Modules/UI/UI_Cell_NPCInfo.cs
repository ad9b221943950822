/*
 * Shows one entry of a world NPC or guide list and reacts to clicks on it. Reset with an NPC
 * config fills the icon, name and description, and registers puzzle NPCs with
 * LittleRedPointManager. Reset with a guide config picks a task, NPC or timed-task layout by
 * f_type, and type 1 reuses the NPC path. In a world room, a click first makes a seated player
 * stand up. Otherwise it talks to the NPC or walks to a position taken from the guide config.
 */
using System;
using System.Collections.Generic;
using ClientData;
using ClientData.World;
using Room;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_NPCInfo : UI_BaseWidget, ILittleRedPointable
    {
        [SerializeField]
        private UISprite m_BtnGo;
        [SerializeField]
        private UISprite m_spriteIcon;
        [SerializeField] private UILabel m_labelName;
        [SerializeField] private UILabel m_labelDescription;
        [SerializeField] private GameObject m_ObjNpc;
        [SerializeField] private GameObject m_ObjTask;
        [SerializeField] private GameObject m_ObjTimeTask;
        [SerializeField] private UILabel m_labelTaskName;
        [SerializeField] private UILabel m_labelTimeTaskName;
        [SerializeField] private UILabel m_labelTimeTaskDes;
        private Item_t_world_npc m_npcConfig;
        private Item_t_world_guide m_guideConfig;
        /// <summary>
        /// The icon sprite when present, otherwise the go button; it serves as both the click
        /// target and the red-point anchor.
        /// </summary>
        UIWidget m_Widget => m_spriteIcon != null? m_spriteIcon: m_BtnGo;
        private void Start()
        {
            UIEventListener.Get(m_Widget.gameObject).onClick = OnClickSelf;
        }

        private void OnClickSelf(GameObject go)
        {
            RoomBase room = Common.AppInterface.RoomModule.GetRoom();
            if (room == null)
            {
                return;
            }
            IWorldWideRoom worldRoom = room as IWorldWideRoom;
            if (worldRoom != null)
            {
                // A seated player is only made to stand; a second click is needed to act.
                if (room.LocalPlayer.IsSitDownIng)
                {
                    room.LocalPlayer.SendMsgStandUp();
                    return;
                }
                // With no guide config, or an NPC guide, the click talks to the NPC; other guide
                // types move only when they have a position.
                if (m_guideConfig == null || (m_guideConfig != null && m_guideConfig.f_type == 1))
                {
                    worldRoom.TrySpeakToNPC(m_npcConfig);
                }
                else if(m_guideConfig !=null && !string.IsNullOrEmpty(m_guideConfig.f_position))
                {
                    // f_position holds three comma-separated numbers parsed with the invariant
                    // culture; for example, "1.5,0,-3" gives (1.5, 0, -3).
                    string[] parentsNames = m_guideConfig.f_position.Split(',');
                    float x = float.Parse(parentsNames[0], System.Globalization.CultureInfo.InvariantCulture);
                    float y = float.Parse(parentsNames[1], System.Globalization.CultureInfo.InvariantCulture);
                    float z = float.Parse(parentsNames[2], System.Globalization.CultureInfo.InvariantCulture);

                    Vector3 jumpPos = new Vector3(x, y, z);
                    worldRoom.TryMoveToPos(jumpPos, null);

                }
                

            }
            else
            {
                Debug.Log("This is not a japan room.");
            }
        }

        public void Reset(Item_t_world_npc config)
        {
            m_npcConfig = config;
            // Uses one color for f_NpcSex 0 and another for any other value.
            UnityEngine.Color32 nameColor = config.f_NpcSex == 0
                ? new UnityEngine.Color32(31, 159, 242, 255)
                : new UnityEngine.Color32(255,88,207,255);
            if(m_spriteIcon!=null)
            m_spriteIcon.spriteName = config.f_Npclist_Icon;
            // Set when this call came through the guide Reset; the list description then becomes a
            // white title, and the description line is emptied.
            if(m_guideConfig!=null)
            {
                m_labelName.text = config.f_Npclist_Desc;
                m_labelName.color = new UnityEngine.Color32(255, 255, 255, 255);
                m_labelDescription.text = "";
            }
            else
            {
                m_labelName.text = config.f_NpcName;
                m_labelName.color = nameColor;
                m_labelDescription.text = config.f_Npclist_Desc;
            }
            
            if (IsPuzzle())
            {
                LittleRedPointManager.Singleton.Register(this);
            }
        }

        public void Reset(Item_t_world_guide config, bool isInFireworkTime)
        {
            m_guideConfig = config;
            // Handles types 0, 1 and 2; any other value leaves all three layouts inactive below.
            switch (config.f_type)
            {
                case 0:
                    m_labelTaskName.text = config.f_EventDes;
                    RefreshTimeTaskButton(true);
                    break;
                case 1:
                    // f_index must be a plain unsigned NPC ID; m_guideConfig is already set, so
                    // the NPC Reset uses the guide layout.
                    UInt32 npcID = UInt32.Parse(config.f_index);
                    Reset(Config_t_world_npc.Singleton.GetWorldNpc(npcID));
                    RefreshTimeTaskButton(true);

                    break;

                case 2:
                    m_labelTimeTaskName.text = config.f_EventDes;
                    m_labelTimeTaskDes.text =   Localization.Get("暂未开始");
                    // The timed task's go button shows only during firework time; otherwise its
                    // description label shows.
                    RefreshTimeTaskButton(isInFireworkTime);
                    break;
            }

            m_ObjNpc.SetActive(config.f_type == 1);
            m_ObjTask.SetActive(config.f_type == 0);
            m_ObjTimeTask.SetActive(config.f_type == 2);
        }

        public void RefreshTimeTaskButton(bool show)
        {
            if(m_BtnGo!=null)
            {
                m_BtnGo.gameObject.SetActive(show);
                // The button and the timed-task description are never visible together; nothing
                // changes when there is no button.
                m_labelTimeTaskDes.gameObject.SetActive(!show);
            }
        }
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            if (IsPuzzle())
            {
                // Yields one red point, offset (25, 25) on m_Widget, lit according to
                // UI_FashionPuzzleWnd.CanLightSomeCell.
                yield return new LittleRedPoint(
                    eFuncOpenKey.None,
                    m_Widget,
                    new Vector3(25f, 25f),
                    UI_FashionPuzzleWnd.CanLightSomeCell
                );
            }
        }

        public bool IsPuzzle()
        {
            // Splits f_NpcFunction on '|' and drops empty entries, so "3||7" gives ["3", "7"],
            // then looks for the puzzle type's text among them; this needs an NPC config from
            // Reset.
            int index = Array.FindIndex(m_npcConfig.f_NpcFunction.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries),
                (s) => s == UI_NPCDialogWnd.PuzzleType.ToString());
            return index > -1;
        }
    }
}
