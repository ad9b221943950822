using System;

namespace Common
{
    /// <summary>
    /// A callback that TimerManager calls every Interval seconds, RepeatCount times in all.
    /// </summary>
    public class Timer
    {
        public float Interval;
        public int RepeatCount;
        public Action Callback;
        internal float Elapsed;

        public Timer(float interval, Action callback, int repeatCount)
        {
            Interval = interval;
            Callback = callback;
            RepeatCount = repeatCount;
        }
    }
}
