/*
 * Controls the BGM audio channel: Start subscribes to the "ReplayMusicBG" and "RecoverBGMState"
 * messages and to audio configuration changes, and Dispose removes all three, so each Start needs
 * a matching Dispose. Update must run every frame; it samples the BGM source's playing flag and
 * time, and while SetDataState(true) holds, every fifth call it may start a random song or move on
 * near a track's end. Song choice and the saved play state live in the ClientMusicPlayer
 * singleton.
 */
namespace BGM
{
    using System;
    using UnityEngine;
    using ClientData;
    using Modules.UI;
    using Common;
    using Common.Messenger;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// DJ播放器
    /// </summary>
    public class GameBGM
    {
        private AudioSource _currAudioSource;
        private Item_t_music _currMusicConfig;
        private bool _isUpdate = false;
        /// <summary>
        /// 0 lets Update start one random song when the BGM clip is empty; it then becomes 1, so
        /// the request is not sent again every fifth frame.
        /// </summary>
        private int _tempIndex = 0;
        /// <summary>
        /// Counts Update calls; song checks run when it reaches 5, for example twelve times a
        /// second at 60 fps.
        /// </summary>
        private int _counter;

        // 记录背景音乐的状态
        private bool _bgmIsPlaying;
        private float _bgmTime;

        public void Start()
        {
            Messenger.AddListener("ReplayMusicBG",new Callback(this.ReplayMusicBG));
            Messenger.AddListener("RecoverBGMState",  new Callback(this.RecoverBGMState));
            AudioSettings.OnAudioConfigurationChanged += AudioSettings_OnAudioConfigurationChanged;
        }

        /// <summary>
        /// Works as a toggle: with no BGM source it starts a random song, which
        /// RefreshMusicCtrlState then plays; a playing source pauses; a paused or stopped one
        /// plays.
        /// </summary>
        private void ReplayMusicBG()
        {
            _currAudioSource = Common.AudioManager.GetAudioSource(eAudioChannel.BGM);
            if (null == _currAudioSource)
            {
                CSingleton<ClientMusicPlayer>.Singleton.RandomSongAndPlay(RefreshMusicCtrlState);
                return;
            }
            if (_currAudioSource.isPlaying)
            {
                _currAudioSource.Pause();
                return;
            }
            _currAudioSource.Play();
        }

        private void RefreshMusicCtrlState()
        {
            _currMusicConfig = CSingleton<ClientMusicPlayer>.Singleton.currSongItemData.musicConfig;
            _currAudioSource = Common.AudioManager.GetAudioSource(eAudioChannel.BGM);
            Common.AudioManager.PlayAudio(_currMusicConfig.f_Resources, eAudioChannel.BGM, CSingleton<ClientMusicPlayer>.Singleton.SaveCurrBGMRes);
            // The invariant culture reads "3.5" the same under any system locale; text that is not
            // a number throws FormatException here.
            CSingleton<ClientMusicPlayer>.Singleton.currSongTimeLength = float.Parse(this._currMusicConfig.f_Time, System.Globalization.CultureInfo.InvariantCulture);
        }
        // 恢复声音设置时触发，目前恢复了背景音乐的状态和播放该音乐
        private void RecoverBGMState()
        {
            if (CSingleton<ClientMusicPlayer>.Singleton.currSongItemData != null)
            {
                Item_t_music config = CSingleton<ClientMusicPlayer>.Singleton.currSongItemData.musicConfig;
                if (config != null)
                {
                    Common.AudioManager.ChangeBGMAudio(config.f_Resources);
                }
                Common.AudioManager.SetAudioTime(eAudioChannel.BGM, CSingleton<ClientMusicPlayer>.Singleton.recordTime);
            }
            if (CSingleton<ClientMusicPlayer>.Singleton.recordIsPlayingBGM && (BGMSource == null || !BGMSource.isPlaying))
            {
                this.ReplayMusicBG();
            }
        }

        public void SetDataState(bool state)
        {
            _isUpdate = state;
            // true re-arms the single empty-clip song pick; false blocks it.
            _tempIndex = state ? 0 : 1;
        }

        public void Update()
        {
            BGMSourceUpdate();
            if (_isUpdate == false) return;
            _counter++;
            if (_counter.Equals(5))
            {
                _counter = 0;
                if (null==_currAudioSource)
                {
                    _currAudioSource = Common.AudioManager.GetAudioSource(eAudioChannel.BGM);
                }
                if (null == _currAudioSource) return;
                if (UIManager.IsUIShowing(UIFlag.ui_set_room)) return;
                if (_currAudioSource.clip == null && _tempIndex.Equals(0))
                {
                    _tempIndex++;
                    CSingleton<ClientMusicPlayer>.Singleton.RandomSongAndPlay(this.RefreshMusicCtrlState);
                }
                if (_currAudioSource.isPlaying == false) return;
                // Half a second before the end, for example at 179.5 s of a 180 s clip, the next
                // random song starts, unless the music player window is open.
                if (Common.AudioManager.GetAudioTime(eAudioChannel.BGM) + 0.5f >= _currAudioSource.clip.length && !UIManager.IsUIShowing(UIFlag.ui_music_player))
                {
                    CSingleton<ClientMusicPlayer>.Singleton.RandomSongAndPlay(null, true);
                }
            }
        }

        public void Dispose()
        {
            // Delegates made from the same instance and method are equal, so these new Callback
            // objects equal the ones added in Start.
            Messenger.RemoveListener("ReplayMusicBG", new Callback(this.ReplayMusicBG));
            Messenger.RemoveListener("RecoverBGMState", new Callback(this.RecoverBGMState));
            AudioSettings.OnAudioConfigurationChanged -= AudioSettings_OnAudioConfigurationChanged;
        }

        private AudioSource BGMSource
        {
            get
            {
                if (_currAudioSource == null)
                {
                    _currAudioSource = Common.AudioManager.GetAudioSource(eAudioChannel.BGM);
                }
                return _currAudioSource;
            }
        }

        private void BGMSourceUpdate()
        {
            if (BGMSource == null) return;
            _bgmIsPlaying = BGMSource.isPlaying;
            _bgmTime = BGMSource.time;
        }

        private void AudioSettings_OnAudioConfigurationChanged(bool isChange)
        {
            // If the source was playing at the last Update sample but is stopped now, the saved
            // time is set before Play so the track resumes from that point.
            if (_bgmIsPlaying && !BGMSource.isPlaying)
            {
                BGMSource.time = _bgmTime;
                BGMSource.Play();
            }
        }
    }
}
