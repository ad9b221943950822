// Part of the plain Zego stand-in.
namespace ZEGO
{
    public enum ZegoVoiceChangerPreset
    {
        None,
        MenToChild,
        MenToWomen,
        WomenToChild,
        WomenToMen,
        Foreigner,
        OptimusPrime,
        Android,
        Ethereal,
        MaleMagnetic,
        FemaleFresh,
        MajorC,
        MinorA,
        HarmonicMinor,
    }
}
