/*
 * Plain data holder for the details shown about a character: role ID, sex, name, level, VIP level
 * and whether to hide it, dance group ID and name, title, ring and a name color value.
 */
using ClientData;

namespace Modules.UI
{
    public class CharacterTopParam
    {
        public uint roleID;

        public Sex_Type sexType;

        public string name;

        public ushort level;

        public ushort vipLevel;

        public bool isHideVIP;

        public uint danceGroupID;

        public string danceGroupName;

        public uint titleId;

        public ushort ringID;
        public uint nameColorChange;

        /// <summary>
        /// Copies each argument into the field of the same name, except that bHideVIP is stored as
        /// isHideVIP.
        /// </summary>
        public CharacterTopParam(uint roleID,Sex_Type sexType,string name,ushort level,ushort vipLevel,bool bHideVIP,uint danceGroupID,string danceGroupName,uint titleId,ushort ringID, uint nameColorChange)
        {
            this.roleID         = roleID;
            this.sexType        = sexType;
            this.name           = name;
            this.level          = level;
            this.vipLevel       = vipLevel;
            this.isHideVIP      = bHideVIP;
            this.danceGroupID   = danceGroupID;
            this.danceGroupName = danceGroupName;
            this.titleId        = titleId;
            this.ringID         = ringID;
            this.nameColorChange = nameColorChange;
        }
    }

}
