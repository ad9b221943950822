/*
 * Passes the event name given to TiggerMarryAnimEvent on to OnEventTigger when a listener is set.
 */
using UnityEngine;

public class MarryAnimEvent : MonoBehaviour
{
    public delegate void EventCallback(string eventName);
    public Transform[] StepOnePos;
    public Transform[] StepTwoPos;

    public EventCallback OnEventTigger;

    private void TiggerMarryAnimEvent(string eventName)
    {
        if (OnEventTigger!=null)
        {
            OnEventTigger(eventName);
        }

    }
}
