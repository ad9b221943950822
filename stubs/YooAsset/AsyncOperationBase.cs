// Part of the YooAsset stand-in: an operation that runs over frames. A coroutine can yield it to
// wait for its end; it ends on the frame after it starts, when the driver steps it.
using System;
using System.Collections;

namespace YooAsset
{
    public abstract class AsyncOperationBase : IEnumerator
    {
        public EOperationStatus Status { get; protected set; } = EOperationStatus.None;

        public string Error { get; protected set; }

        public float Progress { get; protected set; }

        public bool IsDone { get { return Status == EOperationStatus.Succeed || Status == EOperationStatus.Failed; } }

        internal AsyncOperationBase Begin()
        {
            Status = EOperationStatus.Processing;
            YooAssets.Start(this);
            return this;
        }

        internal void Step()
        {
            if (IsDone) return;
            try
            {
                Run();
            }
            catch (Exception e) when (!IsDone)
            {
                Finish(e.Message);
            }
        }

        /// <summary>The operation's work, run on the frame after it starts.</summary>
        protected abstract void Run();

        protected void Finish(string error)
        {
            Error = error;
            Progress = 1f;
            Status = error == null ? EOperationStatus.Succeed : EOperationStatus.Failed;
            OnFinished();
        }

        /// <summary>Tells the operation's listeners that it has ended.</summary>
        protected virtual void OnFinished() { }

        bool IEnumerator.MoveNext() { return !IsDone; }

        object IEnumerator.Current { get { return null; } }

        void IEnumerator.Reset() { }
    }
}
