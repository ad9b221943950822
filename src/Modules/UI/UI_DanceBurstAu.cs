using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 爆发模式的鼓面: the drum struck last, by a touch or by the PC keys, and when, for the mode to judge.
    /// </summary>
    public class UI_DanceBurstAu : MonoBehaviour
    {
        public Dance.AuditionBeatType LastBeat { get; private set; }
        public float LastBeatTime { get; private set; } = -1f;

        public void OnDrumDown(Dance.AuditionBeatType beat)
        {
            LastBeat = beat;
            LastBeatTime = Time.time;
        }
    }
}
