using System;

namespace UYooAsset
{
    /// <summary>
    /// The asset packages. There are three (main, art, music); the other names say what an asset
    /// item loads and stand for the package that holds it: UI prefabs, Lua and images are in the
    /// main package, models, effects and scenes in the art package, and the dance data, timelines
    /// and songs in the music package. AllPackageType (and ASSETS) holds all three.
    /// </summary>
    [Flags]
    public enum PackageType
    {
        GamePackage = 1,
        ArtPackage = 2,
        MusicPackage = 4,
        AllPackageType = GamePackage | ArtPackage | MusicPackage,

        UIPackage = GamePackage,
        AotDll = GamePackage,
        ModelPackage = ArtPackage,
        Scene = ArtPackage,
        ActivityPackage = MusicPackage,
        ASSETS = AllPackageType,
    }
}
