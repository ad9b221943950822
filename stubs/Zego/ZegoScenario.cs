// Part of the plain Zego stand-in.
namespace ZEGO
{
    public enum ZegoScenario
    {
        HighQualityVideoCall,
    }
}
