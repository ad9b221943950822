using System.Collections;
using Common.Messenger;
using UnityEngine;

/// <summary>
/// A deer of the world that the player may feed (WeiShi) or stroke (FuMo): while it plays the
/// action it cannot be interacted with; when the action ends it tells
/// "JapanDeer_FinishedInteraction".
/// </summary>
public class Deer : MonoBehaviour
{
    /// <summary>How long an interaction's action lasts, in seconds.</summary>
    public float interactionTime = 3f;

    private bool m_Interacting;

    public bool CanInteract()
    {
        return !m_Interacting;
    }

    public void WeiShi()
    {
        StartCoroutine(Interact("WeiShi"));
    }

    public void FuMo()
    {
        StartCoroutine(Interact("FuMo"));
    }

    private IEnumerator Interact(string action)
    {
        m_Interacting = true;
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play(action);
        }
        yield return new WaitForSeconds(interactionTime);
        m_Interacting = false;
        Messenger.Broadcast("JapanDeer_FinishedInteraction");
    }
}
