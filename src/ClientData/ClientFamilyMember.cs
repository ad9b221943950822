using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A member of the player's family: who it is (as the server describes the player), the
    /// remark given to them, the kinship reached and whether it is the player's couple.
    /// </summary>
    public class ClientFamilyMember
    {
        public uint roleID;
        public FamilyMemberInfo playerInfo;
        public string remarks = "";
        public uint kinshipValue;
        public bool isCouple;
    }
}
