/*
 * Shows one entry of the aquarium log. InitData loads the background texture and sets the heading,
 * and InitEvent builds the event text from an action code, a count and an optional item id. When
 * the event came from another player, InitEvent subscribes to GetOtherRoleInfo and requests that
 * player's info, and GetOtherInfo later adds the name to the label. isSetLabel is shared by both
 * paths, so the name and the event text can arrive in either order and are still joined with color
 * markup.
 */
using System;
using UnityEngine;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Aquarium_DataItem : MonoBehaviour
    {
        [SerializeField] private UILabel m_Label_Head;
        [SerializeField] private UILabel m_Label_Event;
        [SerializeField] private UITexture m_BG;
        private Common.ImageAssetItem bgAsset = null;
        private uint playerID;
        /// <summary>
        /// Set once the event label holds text; after that, later writes combine with the existing
        /// text instead of replacing it.
        /// </summary>
        private bool isSetLabel = false;

        public void InitData(string arg1)
        {
            bgAsset = new Common.ImageAssetItem("UI_BG/", "bg_aquarium_data");
            bgAsset.Load(() =>
            {
                // The texture is assigned only in the load callback, so m_BG stays blank until the
                // asset has loaded.
                m_BG.mainTexture = bgAsset.TexObject;
            });
            m_Label_Head.text = arg1;
        }

        public void InitEvent(uint id, byte action, uint count,uint itemID = 0)
        {
            playerID = id;
            var itemName = "";
            var text = "";
            // The name lookup runs only for a nonzero id that is not the local player's own role
            // id.
            if(id!=0&&id!=CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                // The listener is registered before the request is sent, so it is in place when
                // the reply is broadcast.
                Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", GetOtherInfo);
                CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(playerID);
            }    
            // Action 1 formats a collected item with its colored name, 2 a number of feedings, and
            // 3 a number of deaths. Any other action leaves text empty.
            if(action==1)
            {
                if (itemID != 0)
                    itemName = Config_t_item.Singleton.GetConfig(itemID).f_Name;
                // The config's f_NameColor with '#' removed becomes an inline color tag around the
                // item name.
                text = string.Format(Localization.Get("拜访了我的水族馆,共收集[{0}]{1}[-]X{2}"), Config_t_item.Singleton.GetConfig(itemID).f_NameColor.Replace("#", ""), itemName, count);
            }
            else if (action == 2)
            {
                text = string.Format(Localization.Get("拜访了我的水族馆,共投食{0}次"),  count);
            }
            else if (action == 3)
            {
                if (itemID != 0)
                    head = Config_t_item.Singleton.GetConfig(itemID).f_Name;
                // Here head holds the item's name when itemID is nonzero, and an empty string
                // otherwise.
                text = string.Format(Localization.Get("{0}饿死了{1}条"), head, count);
            }
            // The first write sets the text as it is. A later write joins the old text and the new
            // text, each in its own color tag, separated by two spaces.
            if (!isSetLabel)
            {
                m_Label_Event.text = text;
                isSetLabel = true;
            }
            else
                m_Label_Event.text = string.Format("[{0}]{1}[-]  [{2}]{3}[-]", "0E02E8FF", m_Label_Event.text, "000000FF", text);
            
        }
        private string head = "";
        private void GetOtherInfo(OtherPlayerInfo info)
        {
            // Every item with a listener gets each broadcast. Only the reply whose RoleID matches
            // this entry is applied, and the listener is removed only after that match.
            if (info.RoleID == playerID)
            {
                head = info.Name;
                if (isSetLabel)
                {
                    m_Label_Event.text = string.Format("[{0}]{1}[-]  [{2}]{3}[-]", "0E02E8FF", head, "000000FF", m_Label_Event.text);
                }
                else
                {
                    m_Label_Event.text = head;
                    isSetLabel = true;
                }
                Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", GetOtherInfo);
            }
        }

        /// <summary>
        /// Releases the asset loaded in InitData and drops the texture reference it set.
        /// </summary>
        private void OnDestroy()
        {
            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                m_BG.mainTexture = null;
            }
        }
    }
}
