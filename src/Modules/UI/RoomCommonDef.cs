using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 房间通用定义: how the label over a room player shows its state (ready, not ready, busy,
    /// the host, watching), its outline colour and its NGUI colour tag around the text.
    /// </summary>
    public static class RoomCommonDef
    {
        public static readonly Color LblEffectReady = new Color(0.12f, 0.45f, 0.12f);
        public static readonly Color LblEffectUnReady = new Color(0.35f, 0.35f, 0.35f);
        public static readonly Color LblEffectBusy = new Color(0.55f, 0.2f, 0.1f);
        public static readonly Color LblEffectOwne = new Color(0.6f, 0.35f, 0f);
        public static readonly Color LblEffectAudience = new Color(0.15f, 0.3f, 0.55f);

        public const string LblColorFormatReady = "[7dff6e]{0}[-]";
        public const string LblColorFormatUnReady = "[e6e6e6]{0}[-]";
        public const string LblColorFormatBusy = "[ff8c5a]{0}[-]";
        public const string LblFormatOwner = "[ffd24b]{0}[-]";
        public const string LblColorFormatAudience = "[8cc8ff]{0}[-]";
    }
}
