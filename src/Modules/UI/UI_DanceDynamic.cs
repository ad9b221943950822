using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 动感模式的方向键: the drum struck last, by a touch or by the PC keys, and when, for the mode to judge.
    /// </summary>
    public class UI_DanceDynamic : MonoBehaviour
    {
        public Dance.eDynamicArrowDir LastBeat { get; private set; }
        public float LastBeatTime { get; private set; } = -1f;

        public void OnDrumDown(Dance.eDynamicArrowDir beat)
        {
            LastBeat = beat;
            LastBeatTime = Time.time;
        }
    }
}
