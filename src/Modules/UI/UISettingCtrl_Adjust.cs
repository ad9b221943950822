/*
 * Lets the player tune the note timing offset, BubbleOffsetTime in the ClientSetting singleton,
 * kept in milliseconds between -1000 and 1000. It uses two step buttons and a slider while a
 * metronome loops and a sample note animates in time with it. OnShow mutes background music, reads
 * the stored offset and, once the clip is loaded, loads the note prefab and starts the repeating
 * beat. OnDisable undoes all of this, so the next show starts from scratch. The buttons and
 * finished drags save the offset.
 */
using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using Common;

namespace Modules.UI
{
    public class UISettingCtrl_Adjust : MonoBehaviour
    {
        [SerializeField]
        private GameObject btnSub;
        [SerializeField]
        private GameObject btnAdd;
        [SerializeField]
        private UILabel lblValue;
        [SerializeField]
        private UISlider sliderBar;
        [SerializeField]
        private Transform noteTrans;
        [SerializeField]
        private AudioSource audioSource;
        
        private AudioClip clipBeat;
        private int currentValue;
        /// <summary>
        /// Span of the offset range, 1000 + |-1000| = 2000; RefreshValue and the slider handlers
        /// use it to map between offset and slider position.
        /// </summary>
        private float maxValue;
        private UI_SingleNote_Adjust noteAdjust;
        private float leadNoteBeat = 1.5f;
        private float oneBeatTime = 1f;
        
        /// <summary>
        /// Set by OnShow so that OnDisable unmutes the background music only if this panel muted
        /// it.
        /// </summary>
        private bool isShow;

        private NGUIAssetItem m_asset;

        private void Awake()
        {
            UIEventListener.Get(this.btnSub).onClick = OnClickSubOneValue;
            UIEventListener.Get(this.btnAdd).onClick = OnClickAddOneValue;
            this.maxValue = 1000 + Mathf.Abs(-1000);

            EventDelegate.Set(sliderBar.onChange, new EventDelegate.Callback(SliderOnChange));
            this.sliderBar.onDragFinished = (UIProgressBar.OnDragFinished)Delegate.Combine(this.sliderBar.onDragFinished, new UIProgressBar.OnDragFinished(this.SliderOnDragFinished));
        }
        private void OnEnable()
        {
            this.OnShow();
        }
        public void OnShow()
        {
            this.isShow = true;
            AudioManager.GetAudioSource(eAudioChannel.BGM).mute = true;
            this.currentValue = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.BubbleOffsetTime;
            this.RefreshValue();
            // The clip is kept after the first load, so later calls go straight to ShowAdjustNote;
            // OnDisable clears it again.
            if (this.clipBeat == null)
            {
                AudioManager.PlayAudio("metronome", eAudioChannel.Sound_Effect, delegate(AudioAssetItem item)
                {
                    this.clipBeat = item.Clip;
                    this.ShowAdjustNote();
                }, -1f);
            }
            else
            {
                this.ShowAdjustNote();
            }
        }

        /// <summary>
        /// 添加节奏条
        /// </summary>
        private void ShowAdjustNote()
        {
            // One beat is an eighth of the metronome clip; for example, a 4 s clip gives 0.5 s.
            oneBeatTime = this.clipBeat.length / 8f;
            // Runs only while no note exists. OnDisable nulls noteAdjust and destroys the note, so
            // each enable after a disable loads it again.
            if (null == noteAdjust)
            {
                m_asset = new NGUIAssetItem("ui_dance_bubble.u", "ui_single_note_adjust");
                m_asset.Load(() =>
                {
                    GameObject prefab = GameObject.Instantiate(m_asset.Prefab) as GameObject;
                    prefab.transform.parent = this.noteTrans;
                    prefab.transform.localPosition = Vector3.zero;
                    prefab.transform.localRotation = Quaternion.identity;
                    prefab.transform.localScale = Vector3.one;
                    noteAdjust = prefab.GetComponent<UI_SingleNote_Adjust>();
                    audioSource.clip = clipBeat;
                    audioSource.Play();
                    // RepeatPlayBeat runs at once and then every half clip, for example every 2 s
                    // for a 4 s clip.
                    InvokeRepeating("RepeatPlayBeat", 0, this.clipBeat.length / 2f);
                });
            }
        }



        private void RepeatPlayBeat()
        {
            // Delays the note so that its animation, which lasts oneBeatTime * leadNoteBeat, ends
            // half a clip after this call, shifted by the offset. With a 4 s clip and an offset of
            // 200, the delay is 2 - 0.5 * 1.5 + 0.2 = 1.45 s and the animation ends at 2.2 s.
            Invoke("PlayAnim", this.clipBeat.length / 2f - this.oneBeatTime * this.leadNoteBeat + this.currentValue / 1000f);
        }

        private void PlayAnim()
        {
            this.noteAdjust.tweenScale_circle.duration = this.oneBeatTime * this.leadNoteBeat;
            this.noteAdjust.Play();
        }

        private void OnDisable()
        {
            CancelInvoke("RepeatPlayBeat");
            CancelInvoke("PlayAnim");
            if (this.isShow)
            {
                AudioManager.GetAudioSource(eAudioChannel.BGM).mute = false;
            }
            this.isShow = false;

            this.noteAdjust = null;

            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
            if (this.noteTrans.childCount > 0)
            {
                // Children are removed from the last index down, so the indices still to visit
                // stay valid while each one is destroyed immediately.
                for (int i = this.noteTrans.childCount - 1; i >= 0; i--)
                {
                    DestroyImmediate(this.noteTrans.GetChild(i).gameObject);
                }
            }
            if (this.clipBeat != null)
            {
                AudioManager.DeleteAudio("metronome");
                this.clipBeat = null;
            }
        }

        private void RefreshValue()
        {
            this.lblValue.text = this.currentValue.ToString();
            // Maps -1000..1000 onto 0..1; for example, an offset of -200 gives 800 / 2000 = 0.4.
            this.sliderBar.value = (1000 + this.currentValue) / this.maxValue;
        }
        
        private void OnClickSubOneValue(GameObject go)
        {
            // Starts from the stored setting rather than currentValue, steps by 10 and clamps at
            // -1000 before saving.
            this.currentValue = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.BubbleOffsetTime;
            this.currentValue -= 10;
            if (this.currentValue < -1000)
            {
                this.currentValue = -1000;
            }
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.BubbleOffsetTime = this.currentValue;
            this.RefreshValue();
        }
        private void OnClickAddOneValue(GameObject go)
        {
            this.currentValue = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.BubbleOffsetTime;
            this.currentValue += 10;
            if (this.currentValue > 1000)
            {
                this.currentValue = 1000;
            }
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.BubbleOffsetTime = this.currentValue;
            this.RefreshValue();
        }
        
        private void SliderOnChange()
        {
            // Inverse of RefreshValue: a slider value of 0.4 gives round(800) - 1000 = -200. The
            // setting is not saved until the drag finishes.
            this.currentValue = Mathf.RoundToInt(this.sliderBar.value * this.maxValue) - 1000;
            this.lblValue.text = this.currentValue.ToString();
        }
        private void SliderOnDragFinished()
        {
            this.currentValue = Mathf.RoundToInt(this.sliderBar.value * this.maxValue) - 1000;
            this.lblValue.text = this.currentValue.ToString();
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientSetting>.Singleton.BubbleOffsetTime = this.currentValue;
        }
    }
}
