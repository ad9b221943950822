// Stand-in for the YooAsset asset system, written from the game's calls: its entry point. Every
// package serves the player's data folder (assets/) through the engine's EngineLoop.LoadAsset;
// nothing is downloaded. Initialize adds the driver object that runs the operations each frame.
using System.Collections.Generic;
using UnityEngine;

namespace YooAsset
{
    public static class YooAssets
    {
        static readonly List<AsyncOperationBase> s_Operations = new List<AsyncOperationBase>();
        static GameObject s_Driver;

        public static ResourcePackage DefaultPackage { get; private set; }

        public static void Initialize()
        {
            if (s_Driver) return;
            s_Driver = new GameObject("[YooAsset]");
            s_Driver.AddComponent<YooAssetDriver>();
            Object.DontDestroyOnLoad(s_Driver);
        }

        /// <summary>A new package of that name, not yet initialized.</summary>
        public static ResourcePackage CreatePackage(string packageName)
        {
            return new ResourcePackage(packageName);
        }

        public static void SetDefaultPackage(ResourcePackage package)
        {
            DefaultPackage = package;
        }

        internal static void Start(AsyncOperationBase operation)
        {
            s_Operations.Add(operation);
        }

        /// <summary>One step of every running operation; the driver calls it once a frame.</summary>
        internal static void Update()
        {
            foreach (var operation in s_Operations.ToArray())
            {
                operation.Step();
                if (operation.IsDone) s_Operations.Remove(operation);
            }
        }
    }
}
