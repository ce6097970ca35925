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

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal bool atEndOfFrame;
        private Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool IsReady(bool endOfFrame)
        {
            return !done && atEndOfFrame == endOfFrame && (ready == null || ready());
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
            atEndOfFrame = false;
            object current = routine.Current;
            int frame = Time.frameCount;
            switch (current)
            {
                case WaitForSeconds wait:
                    double at = Time.timeAsDouble + wait.seconds - 1e-6;
                    ready = () => Time.timeAsDouble >= at;
                    break;
                case WaitForSecondsRealtime wait:
                    double realAt = Time.unscaledTimeAsDouble + wait.seconds - 1e-6;
                    ready = () => Time.unscaledTimeAsDouble >= realAt;
                    break;
                case WaitForEndOfFrame _:
                    atEndOfFrame = true;
                    ready = null;
                    break;
                case Coroutine other:
                    ready = () => other.done;
                    break;
                case AsyncOperation operation:
                    ready = () => operation.isDone;
                    break;
                case CustomYieldInstruction custom:
                    ready = () => !custom.keepWaiting;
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
