namespace Modules.UI
{
    /// <summary>
    /// The cards one plays on a partner (the table's f_type, numbered as Dance.eAnimationCardType):
    /// a couple's card, or the lovers' card the partner joins from below.
    /// </summary>
    public enum AnimationCardType : byte
    {
        AnimationCardType_Partner = Dance.eAnimationCardType.Couple,
        AnimationCardType_DownPartner = Dance.eAnimationCardType.LoversAnim,
    }
}
