/*
 * Carries a stage id with its current and target values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ClientData
{
    public class GodFetaSettlement
    {
        public uint targetVal;
        public uint currVal;
        public ushort stageId;
    }
}
