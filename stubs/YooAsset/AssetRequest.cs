// Part of the YooAsset stand-in: a request for an asset, which the game only names.
namespace YooAsset
{
    public class AssetRequest
    {
    }
}
