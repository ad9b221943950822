// Part of the YooAsset stand-in: the game's answer to which files ship with the player. Every
// file is in the data folder here, so the stand-in never needs to ask.
namespace YooAsset
{
    public interface IQueryServices
    {
    }
}
