// Stand-in for RSG.Promise (promises for C#): Then on a settled promise runs at once, and a
// handler that throws rejects the promise that Then returned.
using System;
using System.Collections.Generic;

namespace RSG
{
    public enum PromiseState { Pending, Rejected, Resolved }

    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Then(Func<IPromise> onResolved);
        IPromise<T> Then<T>(Func<IPromise<T>> onResolved);
        IPromise Catch(Action<Exception> onRejected);
    }

    public interface IPromise<T>
    {
        IPromise Then(Action<T> onResolved);
        IPromise Then(Func<T, IPromise> onResolved);
        IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved);
        IPromise<T> Catch(Action<Exception> onRejected);
    }

    /// <summary>What both kinds of promise share: the state and the handlers waiting on it.</summary>
    public abstract class PromiseBase
    {
        readonly List<Action> waiting = new List<Action>();
        protected Exception error;

        public PromiseState CurState { get; private set; }

        protected void Settle(PromiseState state)
        {
            // A second Resolve or Reject is ignored without notice. RSG.Promise throws when a
            // promise that is already settled is resolved or rejected again.
            if (CurState != PromiseState.Pending) return;
            CurState = state;
            var handlers = waiting.ToArray();
            waiting.Clear();
            foreach (var handler in handlers) handler();
        }

        /// <summary>Runs the handler once settled: onResolved, or hands the error on to the result.</summary>
        protected void Chain(Action onResolved, Action<Exception> reject)
        {
            void Run()
            {
                // reject runs outside the try, so a Catch handler that throws lets the exception
                // escape to whoever settled or chained the promise. RSG.Promise instead rejects
                // the promise that Catch returned.
                if (CurState == PromiseState.Rejected) { reject(error); return; }
                try { onResolved(); }
                catch (Exception e) { reject(e); }
            }
            if (CurState == PromiseState.Pending) waiting.Add(Run);
            else Run();
        }
    }

    public class Promise : PromiseBase, IPromise
    {
        public void Resolve() => Settle(PromiseState.Resolved);

        /// <summary>
        /// A rejection that nothing handles just stays on the promise. RSG.Promise raises its
        /// static UnhandledException event in that case.
        /// </summary>
        public void Reject(Exception ex)
        {
            error = ex;
            Settle(PromiseState.Rejected);
        }

        public IPromise Then(Action onResolved)
        {
            var result = new Promise();
            Chain(() => { onResolved(); result.Resolve(); }, result.Reject);
            return result;
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            var result = new Promise();
            Chain(() => onResolved().Then(result.Resolve).Catch(result.Reject), result.Reject);
            return result;
        }

        public IPromise<T> Then<T>(Func<IPromise<T>> onResolved)
        {
            var result = new Promise<T>();
            Chain(() => onResolved().Then(result.Resolve).Catch(result.Reject), result.Reject);
            return result;
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
            Chain(result.Resolve, e => { onRejected(e); result.Resolve(); });
            return result;
        }
    }

    public class Promise<T> : PromiseBase, IPromise<T>
    {
        T value;

        public void Resolve(T value)
        {
            this.value = value;
            Settle(PromiseState.Resolved);
        }

        public void Reject(Exception ex)
        {
            error = ex;
            Settle(PromiseState.Rejected);
        }

        public IPromise Then(Action<T> onResolved)
        {
            var result = new Promise();
            Chain(() => { onResolved(value); result.Resolve(); }, result.Reject);
            return result;
        }

        public IPromise Then(Func<T, IPromise> onResolved)
        {
            var result = new Promise();
            Chain(() => onResolved(value).Then(result.Resolve).Catch(result.Reject), result.Reject);
            return result;
        }

        public IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved)
        {
            var result = new Promise<U>();
            Chain(() => onResolved(value).Then(result.Resolve).Catch(result.Reject), result.Reject);
            return result;
        }

        public IPromise<T> Catch(Action<Exception> onRejected)
        {
            var result = new Promise<T>();
            Chain(() => result.Resolve(value), e => { onRejected(e); result.Resolve(default); });
            return result;
        }
    }
}
