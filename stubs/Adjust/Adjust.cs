// Plain stand-in for the Adjust attribution SDK, which is not rebuilt: written from the game's
// calls so that its code runs. No Adjust service is reached, so tracked events go nowhere.
namespace com.adjust.sdk
{
    public static class Adjust
    {
        public static void start(AdjustConfig config) { }

        public static void trackEvent(AdjustEvent adjustEvent) { }
    }
}
