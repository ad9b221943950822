/*
 * Internal contract for UI enter and quit animations that report completion through
 * EventDelegate.Callback, plus a reset.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{
    internal interface IUIAnimation
    {
        void EnterAnimation(EventDelegate.Callback onComplete);

        void QuitAnimation(EventDelegate.Callback onComplete);

        void ResetAnimation();
    }
}
