// Stand-in for the UI animation library's ActionRunner, written from the game's calls: Run plays
// the tween actions on its object and below it together, frame by frame; when all are done it is
// idle again and tells OnFinishedAllActionsEvent. Stop halts them where they are.
using System;
using UnityEngine;

namespace UIAnimation.Actions
{
    public class ActionRunner : MonoBehaviour
    {
        public enum RunnerStatus
        {
            IDLE,
            RUNNING,
        }

        TweenActionBase[] m_Actions = new TweenActionBase[0];

        public RunnerStatus Status { get; private set; } = RunnerStatus.IDLE;

        public event Action OnFinishedAllActionsEvent;

        public void Run()
        {
            m_Actions = GetComponentsInChildren<TweenActionBase>();
            foreach (var action in m_Actions) action.Prepare();
            Status = RunnerStatus.RUNNING;
        }

        public void Stop()
        {
            Status = RunnerStatus.IDLE;
        }

        void Update()
        {
            if (Status != RunnerStatus.RUNNING) return;
            bool done = true;
            foreach (var action in m_Actions)
                if (action != null && !action.Step(Time.deltaTime)) done = false;
            if (!done) return;
            Status = RunnerStatus.IDLE;
            OnFinishedAllActionsEvent?.Invoke();
        }
    }
}
