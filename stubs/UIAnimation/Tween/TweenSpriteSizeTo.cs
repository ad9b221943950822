// Part of the UI animation library stand-in: sizes the object's widget from one width and height
// to another.
using UIAnimation.Actions;
using UnityEngine;

namespace UIAnimation.Tween
{
    public class TweenSpriteSizeTo : TweenActionBase
    {
        public Vector2 fromWidthAndHeight;
        public Vector2 toWidthAndHeight;

        protected override void Lerp(float normalizedTime)
        {
            var widget = GetComponent<UIWidget>();
            if (widget == null) return;
            widget.width = Mathf.RoundToInt(Mathf.Lerp(fromWidthAndHeight.x, toWidthAndHeight.x, normalizedTime));
            widget.height = Mathf.RoundToInt(Mathf.Lerp(fromWidthAndHeight.y, toWidthAndHeight.y, normalizedTime));
        }
    }
}
