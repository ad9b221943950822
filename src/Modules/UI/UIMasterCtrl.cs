/*
 * Fills the master panel once, in Start, from the ClientMaster singleton's MasterInfo. It sets the
 * name, level, description and the master's like count, then adds one UI_Cell_MasterPlayer per
 * entry of m_mapPlayer under the grid. The master's cell comes first and is marked as leader. The
 * enter button opens the master info window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;

namespace Modules.UI
{
    public class UIMasterCtrl : MonoBehaviour
    {
        [SerializeField]
        private UILabel labelMasterName;
        [SerializeField]
        private UILabel labelMasterLevel;
        [SerializeField]
        private UILabel labelMasterPrise;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UILabel labelConent;
        [SerializeField]
        private GameObject btnEnter;

        private void Awake()
        {
            UIEventListener.Get(this.btnEnter).onClick = OnClickEnter;
        }

        private void Start()
        {
            MasterInfo masterInfo = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientMaster>.Singleton.MasterInfo;


            labelMasterName.text = masterInfo.m_strName;
            labelMasterLevel.text = string.Format("Lv.{0}", masterInfo.m_nLevel);
            labelConent.text = masterInfo.m_strContent;
            // The like count comes from the master's own entry in m_mapPlayer, so that map must
            // contain m_nMasterRoleID.
            labelMasterPrise.text = masterInfo.m_mapPlayer[masterInfo.m_nMasterRoleID].m_nBase.m_nBeLike.ToString();

            // The master ID goes first and the loop skips it. For example, with players 7, 3 and 9
            // and master 3, the cell order is 3, 7, 9, with the rest in the map's key enumeration
            // order.
            List<uint> mapPlayerIds = new List<uint>();
            mapPlayerIds.Add(masterInfo.m_nMasterRoleID);
            foreach (var item in masterInfo.m_mapPlayer.Keys)
            {
                if (item != masterInfo.m_nMasterRoleID)
                {
                    mapPlayerIds.Add(item);
                }
            }

            foreach (var item in mapPlayerIds)
            {
                MasterPlayer player = masterInfo.m_mapPlayer[item];
                NGUITools.AddChild(grid.gameObject, cellPrefab).GetComponent<UI_Cell_MasterPlayer>().Show(player.m_nBase.basePlayer.m_nRoleID, (ClientData.Sex_Type)player.m_nBase.basePlayer.m_nSex
                    , player.m_nBase.basePlayer.m_nHeadFrame, player.m_nBase.basePlayer.m_strName, item == masterInfo.m_nMasterRoleID);
            }
            // Cells are added as grid children, so the grid is laid out once, after all of them
            // are created.
            grid.Reposition();
        }

        private void OnClickEnter(GameObject go)
        {
            UI_MasterInfoWnd.CreateUI(UIFlag.ui_personal_info_new);
        }
    }
}
