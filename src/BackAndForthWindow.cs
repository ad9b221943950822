using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A window part that animates in and out: Show plays its tweens (its own and its children's)
/// forward and Hide plays them back. OnShow and OnHide are called when the tweens of that move
/// have finished, never sooner than the next frame, so a caller may set them just after.
/// </summary>
public class BackAndForthWindow : MonoBehaviour
{
    public Action OnShow;
    public Action OnHide;

    public void Show()
    {
        gameObject.SetActive(true);
        Play(true);
    }

    public void Hide()
    {
        Play(false);
    }

    private void Play(bool forward)
    {
        StopAllCoroutines();
        StartCoroutine(PlayTweens(forward, GetComponentsInChildren<UITweener>(true)));
    }

    private IEnumerator PlayTweens(bool forward, UITweener[] tweens)
    {
        foreach (UITweener tween in tweens)
            tween.Play(forward);
        do
        {
            yield return null;
        }
        while (Array.Exists(tweens, tween => tween.enabled));
        Action finished = forward ? OnShow : OnHide;
        if (finished != null)
            finished();
    }
}
