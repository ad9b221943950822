/*
 * Holds one dance group player's identity, levels and model setup as public fields with zero, null
 * or empty defaults.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ClientData
{
    public class DanceGroupPlayer
    {
        //玩家的基础信息
        public uint              roleId              = 0;
        public string            roleName            = null;
        public ushort            roleLevel           = 0;
        public ushort            roleVipLevel        = 0;

        //模型相关
        public byte              modelIndex          = 0;
        public Sex_Type          sexType             = Sex_Type.Both;
        public Vector3           spwanPosition       = Vector3.zero;
        /// <summary>
        /// Created empty rather than null, so ids can be added directly.
        /// </summary>
        public List<uint>        equipIdList         = new List<uint>();
    }
}
