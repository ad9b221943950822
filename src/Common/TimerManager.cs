using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Timers on the frame clock: Update (once a frame, from the start) advances each by the
    /// frame's time and calls back those that are due. A timer ends after its last repeat, or when
    /// it is removed.
    /// </summary>
    public static class TimerManager
    {
        private static readonly List<Timer> s_Timers = new List<Timer>();

        public static Timer AddTimerReturn(float interval, Action callback, int repeatCount = 1)
        {
            Timer timer = new Timer(interval, callback, repeatCount);
            s_Timers.Add(timer);
            return timer;
        }

        public static void Remove(Timer timer)
        {
            s_Timers.Remove(timer);
        }

        public static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (Timer timer in s_Timers.ToArray())
            {
                // A timer removed by an earlier callback in this frame is not called.
                if (!s_Timers.Contains(timer))
                    continue;
                timer.Elapsed += deltaTime;
                if (timer.Elapsed < timer.Interval)
                    continue;
                timer.Elapsed -= timer.Interval;
                timer.RepeatCount--;
                if (timer.RepeatCount <= 0)
                    s_Timers.Remove(timer);
                timer.Callback();
            }
        }
    }
}
