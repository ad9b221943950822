using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A symbol (emoji) found in a chat line by ChatCommonDef.CalculateSymbolSize: the symbol's id
    /// and number in Config_t_symbol, and where it sits on the content label.
    /// </summary>
    public class SymbolInfo
    {
        public uint id;
        public uint num;
        public Vector3 pos;
    }
}
