using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A sticker found in a chat line by ChatCommonDef.CalculateSymbolSize: its group in
    /// Config_t_sticker, its number in the group, and where it sits on the content label.
    /// </summary>
    public class StickerInfo
    {
        public uint groupId;
        public uint id;
        public Vector3 pos;
    }
}
