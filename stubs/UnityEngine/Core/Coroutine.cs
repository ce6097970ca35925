// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine): a script's
// IEnumerator stepped by the host's frames: null waits a frame, WaitForSeconds scaled time.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool IsReady()
        {
            return !done && ready();
        }

        internal void Stop()
        {
            done = true;
        }

        internal void MoveNext()
        {
            if (done) return;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                Host.lastException = e;
                more = false;
            }
            if (done) return;
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            object current = routine.Current;
            int frame = Time.frameCount;
            switch (current)
            {
                case WaitForSeconds wait:
                    double at = Time.timeAsDouble + wait.seconds - 1e-6;
                    ready = () => Time.timeAsDouble >= at;
                    break;
                case Coroutine other:
                    ready = () => other.done;
                    break;
                case AsyncOperation operation:
                    ready = () => operation.isDone;
                    break;
                case IEnumerator nested:
                    Coroutine child = owner.StartCoroutine(nested);
                    ready = () => child == null || child.done;
                    break;
                default:
                    ready = () => Time.frameCount > frame;
                    break;
            }
        }
    }
}
