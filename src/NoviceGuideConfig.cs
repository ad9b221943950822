using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The steps of the novice guide, in order: each shows a dialog (with rewards to look forward
/// to), or points a finger at a window's button (TargetUI, its path from the scene's root), or
/// at a building of the world map.
/// </summary>
public class NoviceGuideConfig : ScriptableObject
{
    public enum GuideType
    {
        OnlyText,
        TextAndRewards,
        OnlyFinger,
        TextAndFinger,
        FreeFinger,
    }

    /// <summary>Where the text goes beside the target.</summary>
    public enum ContentPos
    {
        Top,
        Bottom,
        Left,
        Right,
    }

    public enum FingerType
    {
        None,
        LeftClick,
        RightClick,
    }

    [System.Serializable]
    public class Step
    {
        public GuideType GuideType;
        public string TargetUI;
        public string Content;
        public ContentPos ContentPos;
        public FingerType FingerType;
        public string GuideAudio;
        public string ToShowBoyRewards;
        public string ToShowGirlRewards;
        public GuiderData.ActionType GuiderAction;
        public bool StrengthenHightlight;
        /// <summary>The size of the frame round the target, when not its collider's.</summary>
        public Vector2? FrameSize;
        /// <summary>Seconds after which the target is clicked for the player; 0 waits for the player.</summary>
        public float AutoExecuteTime;
        /// <summary>1 when the player asked to skip: the step's click then does nothing.</summary>
        public int SkipBtnEvent;
    }

    public List<Step> Steps = new List<Step>();
}
