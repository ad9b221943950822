using System;

namespace Dance
{
    /// <summary>
    /// 动感模式一拍的按键: the arrow keys of one beat, to be struck in order.
    /// </summary>
    [Serializable]
    public class DynamicOneBeatKeys
    {
        [Serializable]
        public class Arrow
        {
            public eDynamicArrowDir ArrowDir;
        }

        public Arrow[] arrows = new Arrow[0];
    }
}
