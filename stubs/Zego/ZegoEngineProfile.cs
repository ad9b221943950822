// Part of the plain Zego stand-in: the engine's settings.
namespace ZEGO
{
    public class ZegoEngineProfile
    {
        public uint appID;
        public string appSign;
        public ZegoScenario scenario;
    }
}
