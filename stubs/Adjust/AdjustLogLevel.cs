// Part of the plain Adjust stand-in.
namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress,
    }
}
