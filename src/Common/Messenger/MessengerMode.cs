/*
 * Byte-backed messenger modes that say whether a listener is required.
 */
namespace Common.Messenger
{
    public enum MessengerMode : byte
    {
        DONT_REQUIRE_LISTENER,
        REQUIRE_LISTENER,
    }
}
