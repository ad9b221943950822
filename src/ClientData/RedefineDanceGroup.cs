/*
 * Wraps dance group title and member records from UnityGMClient with display flags and a group
 * name, each starting with a fresh default record instead of null.
 */
namespace ClientData
{
    public class RedefineDanceGroupTitle
    {
        //颜色框大小的区分
        public bool isLastItem = false;

        //是否在群成员界面
        public bool isSelect = false;

        //称号信息
        public UnityGMClient.DanceGroupTitle titleInfo = new UnityGMClient.DanceGroupTitle();
    }

    public class RedefineDanceGroupMember
    {
        //群成员界面
        public bool isSelect = false;
        
        //群名称
        public string danceGroupName = string.Empty;

        //成员信息
        public UnityGMClient.DanceGroupMember memberInfo = new UnityGMClient.DanceGroupMember();

    }
}
