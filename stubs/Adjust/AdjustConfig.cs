// Part of the plain Adjust stand-in: the SDK's settings, which nothing here reads.
namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel) { }

        public void setLogLevel(AdjustLogLevel logLevel) { }

        public void setSendInBackground(bool sendInBackground) { }

        public void setEventBufferingEnabled(bool eventBufferingEnabled) { }

        public void setLaunchDeferredDeeplink(bool launchDeferredDeeplink) { }
    }
}
