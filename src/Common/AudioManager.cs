using System;
using System.Collections.Generic;
using Dance;
using UnityEngine;
using UnityEngine.Audio;

namespace Common
{
    /// <summary>
    /// Plays the game's sounds, one source a channel: the background music and the dance's
    /// guide voice play on their source (the music loops), UI and effect sounds play over each
    /// other. Each channel's volume is the player's setting, kept between runs; SetAudioVolume
    /// changes a source's volume for a while without changing the setting. A sound is loaded once
    /// and kept by name until DeleteAudio.
    /// </summary>
    public static class AudioManager
    {
        private const string VolumeKey = "AudioVolume_";

        private static GameObject s_Root;
        private static readonly Dictionary<eAudioChannel, AudioSource> s_Sources = new Dictionary<eAudioChannel, AudioSource>();
        private static readonly Dictionary<string, AudioAssetItem> s_Items = new Dictionary<string, AudioAssetItem>();
        private static AudioAssetItem s_BGMItem;

        public static void Init()
        {
            if (s_Root != null)
                return;
            s_Root = new GameObject("AudioManager");
            UnityEngine.Object.DontDestroyOnLoad(s_Root);
            s_Sources.Clear();
            foreach (eAudioChannel channel in Enum.GetValues(typeof(eAudioChannel)))
            {
                AudioSource source = s_Root.AddComponent<AudioSource>();
                source.playOnAwake = false;
                source.loop = channel == eAudioChannel.BGM;
                source.volume = GetAudioVolume(channel);
                s_Sources[channel] = source;
            }
        }

        public static AudioSource GetAudioSource(eAudioChannel channel)
        {
            AudioSource source;
            s_Sources.TryGetValue(channel, out source);
            return source;
        }

        private static string Folder(eAudioChannel channel)
        {
            return channel == eAudioChannel.BGM ? AudioAssetHelp.SubFolder_Music : AudioAssetHelp.SubFolder_Sound;
        }

        /// <summary>The sound of this name, loaded on first use; onLoaded runs once it is.</summary>
        private static void Load(string subFolder, string name, Action<AudioAssetItem> onLoaded)
        {
            AudioAssetItem item;
            if (s_Items.TryGetValue(name, out item))
            {
                if (item.IsLoaded)
                    onLoaded(item);
                else
                    item.Load(() => onLoaded(item));
                return;
            }
            item = new AudioAssetItem(subFolder, name);
            s_Items[name] = item;
            item.Load(() => onLoaded(item));
        }

        /// <summary>
        /// Plays the sound on the channel, from time when it is 0 or more, then hands the loaded
        /// sound to callback.
        /// </summary>
        public static void PlayAudio(string name, eAudioChannel channel = eAudioChannel.Sound_UI, Action<AudioAssetItem> callback = null, float time = -1f)
        {
            Load(Folder(channel), name, item =>
            {
                AudioSource source = GetAudioSource(channel);
                if (channel == eAudioChannel.BGM || channel == eAudioChannel.Dub)
                {
                    if (channel == eAudioChannel.BGM)
                        s_BGMItem = item;
                    source.clip = item.Clip;
                    source.Play();
                    if (time >= 0f)
                        source.time = time;
                }
                else
                {
                    source.PlayOneShot(item.Clip);
                }
                if (callback != null)
                    callback(item);
            });
        }

        /// <summary>A sound on a source of its own, such as a held note's; the caller stops it.</summary>
        public static AudioSource PlayLoopEffAudio(string name, bool loop, float time = -1f)
        {
            AudioSource source = s_Root.AddComponent<AudioSource>();
            source.loop = loop;
            source.volume = GetAudioVolume(eAudioChannel.Sound_Effect);
            Load(AudioAssetHelp.SubFolder_Sound, name, item =>
            {
                source.clip = item.Clip;
                source.Play();
                if (time >= 0f)
                    source.time = time;
            });
            return source;
        }

        /// <summary>A sound the Android build plays from the device's sound pool; here, on its channel.</summary>
        public static void PlayAndroidAudio(string name, eAudioChannel channel)
        {
            PlayAudio(name, channel);
        }

        /// <summary>Loads a sound before it is first played.</summary>
        public static void InitAndroidAudio(string name)
        {
            Load(AudioAssetHelp.SubFolder_Sound, name, item => { });
        }

        /// <summary>
        /// Readies the device's sound pool for a dance mode's hit sounds; they play through the
        /// effect channel here, which needs no pool.
        /// </summary>
        public static void InitAndroidAudio(eDanceGameMode mode)
        {
        }

        public static void Stop(eAudioChannel channel)
        {
            GetAudioSource(channel).Stop();
        }

        public static void PauseBGM()
        {
            GetAudioSource(eAudioChannel.BGM).Pause();
        }

        /// <summary>Loads a song into the background music without playing it.</summary>
        public static void ChangeBGMAudio(string name)
        {
            Load(AudioAssetHelp.SubFolder_Music, name, item =>
            {
                s_BGMItem = item;
                GetAudioSource(eAudioChannel.BGM).clip = item.Clip;
            });
        }

        /// <summary>
        /// Loads a song ahead of playing it, then calls back, and hands the loaded song to
        /// onLoaded.
        /// </summary>
        public static void PreLoadAudio(string subFolder, string name, Action callback, Action<AudioAssetItem> onLoaded = null)
        {
            Load(subFolder, name, item =>
            {
                if (onLoaded != null)
                    onLoaded(item);
                if (callback != null)
                    callback();
            });
        }

        public static float GetAudioTime(eAudioChannel channel)
        {
            return GetAudioSource(channel).time;
        }

        public static void SetAudioTime(eAudioChannel channel, float time)
        {
            GetAudioSource(channel).time = time;
        }

        /// <summary>The channel's volume as the player set it (1 until set).</summary>
        public static float GetAudioVolume(eAudioChannel channel)
        {
            return PlayerPrefs.GetFloat(VolumeKey + channel, 1f);
        }

        /// <summary>The player sets the channel's volume; it is kept between runs.</summary>
        public static void SetAudioVol(eAudioChannel channel, float volume)
        {
            PlayerPrefs.SetFloat(VolumeKey + channel, volume);
            SetAudioVolume(channel, volume);
        }

        /// <summary>The channel plays at this volume until it is set again.</summary>
        public static void SetAudioVolume(eAudioChannel channel, float volume)
        {
            GetAudioSource(channel).volume = volume;
        }

        /// <summary>Lets a song go, unless it is the one the background music has now.</summary>
        public static void ClearSongSource(AudioAssetItem item)
        {
            if (item != s_BGMItem)
                DeleteAudio(item.Name);
        }

        /// <summary>Lets a loaded sound go; it loads again when next played.</summary>
        public static void DeleteAudio(string name)
        {
            AudioAssetItem item;
            if (!s_Items.TryGetValue(name, out item))
                return;
            s_Items.Remove(name);
            item.Destroy();
        }
    }

    /// <summary>
    /// 声音播放通道
    /// </summary>
    public enum eAudioChannel
    {
        /// <summary>
        /// UI音效通道
        /// </summary>
        Sound_UI = 1,

        /// <summary>
        /// 技能音效通道
        /// </summary>
        Sound_Effect,

        /// <summary>
        /// 背景音乐通道
        /// </summary>
        BGM,

        /// <summary>
        /// 跳舞每键音效通道
        /// </summary>
        Dub,
    }

    /// <summary>
    /// Numbered from 0, while eAudioChannel starts at 1.
    /// </summary>
    public enum eUISoundType
    {
        common = 0,
        begin,
    }
}
