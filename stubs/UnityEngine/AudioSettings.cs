// Stand-in for the Unity engine's AudioSettings: the sound output, which tells when its device
// changes. There is no sound device, so it never changes.
namespace UnityEngine
{
    public sealed class AudioSettings
    {
        public delegate void AudioConfigurationChangeHandler(bool deviceWasChanged);

        public static event AudioConfigurationChangeHandler OnAudioConfigurationChanged
        {
            add { }
            remove { }
        }
    }
}
