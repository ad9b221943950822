// Part of the plain Zego stand-in: the quality report of a stream played.
namespace ZEGO
{
    public class ZegoPlayStreamQuality
    {
    }
}
