// Stand-in for Unity's ResourceManagement operation handle: the result of an Addressables call, done when made;
// yielding it in a coroutine goes on at once (MoveNext is !IsDone).
using System;
using System.Collections;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle<TObject> : IEnumerator
    {
        readonly TObject result;
        readonly AsyncOperationStatus status;

        public AsyncOperationHandle(TObject result, AsyncOperationStatus status) { this.result = result; this.status = status; }

        public TObject Result { get { return result; } }
        public AsyncOperationStatus Status { get { return status; } }
        public bool IsDone { get { return status != AsyncOperationStatus.None; } }
        public Task<TObject> Task { get { return System.Threading.Tasks.Task.FromResult(result); } }
        /// <summary>A handler added to a finished operation runs at once.</summary>
        public event Action<AsyncOperationHandle<TObject>> Completed { add { if (IsDone) value(this); } remove { } }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !IsDone; }
        void IEnumerator.Reset() { }
    }
}
