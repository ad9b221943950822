using System;

namespace AUTO
{
    /// <summary>
    /// Names the prefab a window class is shown on, the layer it goes on, whether it covers the
    /// whole screen and whether it is kept once loaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIResourceAttribute : Attribute
    {
        public string Path { get; private set; }
        public eUILayerType Layer { get; private set; }
        public bool FullScreen { get; private set; }
        public bool Cache { get; private set; }

        public UIResourceAttribute(string path, eUILayerType layer, bool fullScreen, bool cache)
        {
            Path = path;
            Layer = layer;
            FullScreen = fullScreen;
            Cache = cache;
        }
    }
}
