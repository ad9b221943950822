/*
 * Dance overlay window that shows the spirit-ordeal goal panel and an ultimate-challenge effect.
 * On show, the goal panel appears only for the SpiritOrdeal game type, and it is hidden when the
 * window hides. The challenge message loads the effect asset once, then reuses the instance and
 * hides it two seconds after each trigger. Hiding the window destroys the instance, so the next
 * trigger loads it again.
 */
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 主要显示超解挑战目标
    /// </summary>
    public sealed class UI_DanceBubble : UIWndBase
    {
        public Transform effectsRoot;

        public UI_BubbleTarget targetUI;

        public AnimationCurve ballBounceCurve;

        EffectAssetItem challengeAsset = null;
        GameObject challengeObj = null;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_bubble;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
        }
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("ShowDanceChallengeEffect", OnShowUltimateChallengeEffect);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("ShowDanceChallengeEffect", OnShowUltimateChallengeEffect);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            {
                if (AppInterface.DanceModule.DanceLogic.Type == Dance.eDanceGameType.SpiritOrdeal)
                {
                    targetUI.Show();
                }
                else
                {
                    targetUI.Hide();
                }
            }
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            targetUI.Hide();
            if (challengeAsset != null)
            {
                // Destroys the instance and releases the asset; clearing challengeAsset makes the
                // next trigger reload it.
                Destroy(challengeObj);
                challengeAsset.Destroy();
                challengeAsset = null;
            }
        }
        private void OnShowUltimateChallengeEffect()
        {
            // Couple dances get neither the sound nor the effect.
            if (AppInterface.DanceModule.DanceLogic.IsCoupleDance)
                return;

            AudioManager.PlayAudio("ultimatechallenge", eAudioChannel.Sound_UI);
            if (challengeAsset == null)
            {
                challengeAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Dance, "UIFX_UltimateChallenge");

                // Loading is asynchronous, so challengeObj stays null until the callback runs. A
                // trigger in that gap only plays the sound.
                challengeAsset.Load(() =>
                {
                    challengeObj = GameObject.Instantiate(challengeAsset.Prefab) as GameObject;
                    // Parented under effectsRoot with an identity local transform;
                    // NGUITools.SetLayer then applies the layer to the whole hierarchy.
                    challengeObj.transform.parent = effectsRoot;
                    challengeObj.transform.localPosition = Vector3.zero;
                    challengeObj.transform.localRotation = Quaternion.identity;
                    challengeObj.transform.localScale = Vector3.one;

                    challengeObj.SetActive(true);
                    NGUITools.SetLayer(challengeObj, 8);


                    // Invoke finds the method by its name string, so renaming InvokHideChallenge
                    // silently stops the hide with no compile error.
                    Invoke("InvokHideChallenge", 2.0f);
                });
            }
            else
            {
                if (challengeObj != null)
                {
                    challengeObj.SetActive(true);
                    Invoke("InvokHideChallenge", 2.0f);
                }
            }
        }
        void InvokHideChallenge()
        {
            if (challengeObj != null)
            {
                challengeObj.SetActive(false);
            }
        }
    }
}
