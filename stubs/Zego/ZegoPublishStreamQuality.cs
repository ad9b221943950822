// Part of the plain Zego stand-in: the quality report of a stream sent.
namespace ZEGO
{
    public class ZegoPublishStreamQuality
    {
    }
}
