/*
 * Callback contract for an audition drum landing, which is told the AuditionBeatType that fell.
 */
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    public interface IAuditionDrumDown
    {
        /// <summary>
        /// 鼓落下
        /// </summary>
        /// <param name="beatType">鼓类型</param>
        void OnDrumDown(Dance.AuditionBeatType beatType);
    }
}
