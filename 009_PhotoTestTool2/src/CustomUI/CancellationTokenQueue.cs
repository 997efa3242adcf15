/*
 * Keeps a list of CancellationTokenSource objects handed out by Add and, depending on Mode,
 * cancels earlier ones each time a new one is created, so either only the newest stays live or the
 * oldest live one and the newest both stay live. Callers give a source back through Remove, which
 * takes it off the list and disposes it, and Dispose disposes every source still listed. After
 * disposal, Add and CancelAll throw ObjectDisposedException while Remove quietly returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PhotoTestTool2.CustomUI
{
    public class CancellationTokenQueue : IDisposable
    {

        public enum CancelMode
        {
            /// <summary>
            /// Nothing is the default value of Mode, so unless Mode is set, Add cancels no earlier
            /// source.
            /// </summary>
            Nothing = 0,
            /// <summary> Cancel every queue token on new token added </summary>
            All = 1,
            /// <summary> Cancel every queue token except first one </summary>
            AllButFirst = 2
        }

        private readonly List<CancellationTokenSource> queue = new();
        private bool disposed;
        public CancelMode Mode { get; set; }

        public CancellationTokenSource Add()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(CancellationTokenQueue));

            if (Mode == CancelMode.All)
                CancelAll();
            else if (Mode == CancelMode.AllButFirst)
            {
                try
                {
                    // First throws InvalidOperationException when the list is empty or holds only
                    // cancelled sources, and the catch below treats that as nothing to keep.
                    // Example: with [A cancelled, B live, C live], B is kept and C is cancelled
                    // before the new source is added.
                    var firstNotCanceled = queue.First(token => !token.IsCancellationRequested);
                    CancelAll(token => firstNotCanceled != token);
                }
                catch (InvalidOperationException)
                {
                    // nothing but cancelled tokens are in queue, continue to add new token
                }
            }

            var newToken = new CancellationTokenSource();
            queue.Add(newToken);
            return newToken;
        }

        public void Remove(CancellationTokenSource toRemove)
        {
            if (disposed)
                return;

            if (queue.Contains(toRemove))
            {
                queue.Remove(toRemove);
                // The source is disposed here, so the caller must not use it after handing it
                // back; a source not in the list is left untouched and not disposed.
                toRemove.Dispose();
            }
        }

        public void CancelAll()
        {
            CancelAll(_ => true);
        }

        private void CancelAll(Func<CancellationTokenSource, bool> predicate)
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(CancellationTokenQueue));

            queue.ForEach(token =>
            {
                if (predicate(token) && !token.IsCancellationRequested)
                {
                    token.Cancel();
                }
            });
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                queue.ForEach(token => token.Dispose());
            }

            disposed = true;
        }

        public void Dispose() => Dispose(true);
    }

}
