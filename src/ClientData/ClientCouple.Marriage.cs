using Modules.UI;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The marriage: the partner's name and sex, the wedding room the partner made (whose notice
    /// opens the tip that leads there), and the divorce.
    /// </summary>
    public partial class ClientCouple
    {
        public uint LoversCreateRoomID { get; private set; }
        public string LoversCreateRoomPwd { get; private set; }

        public string GetLoversName
        {
            get { return CoupleName; }
        }

        public Sex_Type GetLoverSexType
        {
            get { return CoupleInfo != null && CoupleInfo.IsMale(CoupleId) ? Sex_Type.Boy : Sex_Type.Girl; }
        }

        /// <summary>
        /// Divorces the partner; once done the couple is no more.
        /// </summary>
        public void SendMsgApplyForDivorce()
        {
            Common.AppInterface.ClientHandle.SendMsgApplyForDivorce((GameMsg_S2C_ApplyForDivorceRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                OnDivorced(null);
            });
        }

        private void OnDivorced(GameMsg_S2C_NotifyDivorced msg)
        {
            ClearCouple();
        }

        private void OnNotifyCreateWeddingRoom(GameMsg_S2C_NotifyCreateWeddingRoom msg)
        {
            LoversCreateRoomID = msg.m_nRoomID;
            LoversCreateRoomPwd = msg.m_strRoomPwd;
            UIManager.ShowUISync(UIFlag.ui_marry_create_tips);
        }

        partial void RegisterMarriageMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgMarriage(OnNotifyCreateWeddingRoom, OnDivorced);
        }

        partial void RemoveMarriageMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgMarriage(null, null);
        }
    }
}
