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
            Vector2 size = Vector2.Lerp(fromWidthAndHeight, toWidthAndHeight, normalizedTime);
            widget.width = Mathf.RoundToInt(size.x);
            widget.height = Mathf.RoundToInt(size.y);
        }
    }
}
