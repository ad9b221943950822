/*
 * A master member cell whose Show fills the base cell's role, sex and head frame, with 0 as the
 * fourth argument, then sets the name label and shows the leader marker only when isLeader is
 * true.
 */
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;

namespace Modules.UI
{
    public class UI_Cell_MasterPlayer : UI_Cell_Master_MemberBase
    {
        [SerializeField]
        private UILabel labelName;
        [SerializeField]
        private GameObject objLeader;

       

        public void Show(uint roleId,ClientData.Sex_Type sex,uint headFrame,string nickName,bool isLeader)
        {
            this.Show(roleId, sex, headFrame, 0);
            labelName.text = nickName;
            objLeader.SetActive(isLeader);
        }

    }
}
