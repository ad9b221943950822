using System;
using System.Text;

namespace Help
{
    /// <summary>
    /// One StringBuilder a thread, handed out cleared, so that building a short string makes no
    /// new builder each time.
    /// </summary>
    public static class StringBuilderCache
    {
        [ThreadStatic]
        private static StringBuilder s_Cached;

        public static StringBuilder Acquire(int capacity)
        {
            StringBuilder sb = s_Cached;
            if (sb == null)
            {
                sb = s_Cached = new StringBuilder(capacity);
            }
            sb.Clear();
            sb.EnsureCapacity(capacity);
            return sb;
        }
    }
}
