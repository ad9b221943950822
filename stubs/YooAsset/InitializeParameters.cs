// Part of the YooAsset stand-in: how a package starts; each play mode has its own parameters.
namespace YooAsset
{
    public abstract class InitializeParameters
    {
        /// <summary>The folder whose files the package serves.</summary>
        internal abstract string Root { get; }
    }
}
