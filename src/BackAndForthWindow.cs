using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A window part that animates in and out: Show plays its tweens (its own and its children's)
/// forward and Hide plays them back. OnShow and OnHide are called when the tweens of that move
/// have finished, never sooner than the next frame, so a caller may set them just after. On a
/// part that is not active in the scene nothing can play: the move finishes at once, calling the
/// callback set before it.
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
        if (gameObject.activeInHierarchy)
            StartCoroutine(PlayTweens(forward, GetComponentsInChildren<UITweener>(true)));
        else
            Finish(forward);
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
        Finish(forward);
    }

    private void Finish(bool forward)
    {
        Action finished = forward ? OnShow : OnHide;
        if (finished != null)
            finished();
    }
}
