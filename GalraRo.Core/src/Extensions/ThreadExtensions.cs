/*
 * Runs work on the thread pool and blocks the caller until all of it has finished. ExecuteThreads
 * gives each delegate its own work item, and ForEachMultiThreading splits a list into consecutive
 * chunks of at most maxItens. Each work item signals its own AutoResetEvent, passed in as the
 * state object, and WaitHandle.WaitAll waits on every event that was created.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace GalraRo.Core.Extensions
{
    public static class ThreadExtensions
    {
        /// <summary>
        /// Shared by every caller, so concurrent ExecuteThreads calls queue their work one batch at
        /// a time. The wait itself happens outside the lock.
        /// </summary>
        private static readonly object Lock = new object();

        public static void ExecuteThreads(params System.Action[] action)
        {
            int numberOfThreads = action.Length;
            WaitHandle[] events = new WaitHandle[numberOfThreads];

            lock (Lock)
            {
                for (int i = 0; i < numberOfThreads; ++i)
                {
                    events[i] = new AutoResetEvent(false);
                    // Copies the loop index because the lambda would otherwise capture the single
                    // i, which has moved on by the time the work runs.
                    int indice = i;
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        action[indice].Invoke();
                        ((AutoResetEvent)state).Set();
                    }, events[i]);
                }
            }

            WaitHandle.WaitAll(events.RemoveNullValues());
        }

        public static void ForEachMultiThreading<T>(this List<T> collection, int maxItens, System.Action<T> action)
        {
            int countItens = collection.Count;
            if (countItens == 0)
            {
                return;
            }
            // The chunk count is the ceiling of count/maxItens: 10 items with maxItens 4 give 3
            // chunks of 4, 4 and 2, with the clamps below shrinking the last chunk.
            int numeroThreads = maxItens > collection.Count
                    ? 1
                    : (int)System.Math.Ceiling((decimal)countItens / maxItens);

            WaitHandle[] events = new WaitHandle[numeroThreads];
            int pulo = 0;
            int maxItensPorThread = maxItens;
            for (int i = 0; i < numeroThreads; i++)
            {
                if (maxItensPorThread > countItens)
                {
                    maxItensPorThread = countItens;
                }
                if (maxItensPorThread + pulo > countItens)
                {
                    maxItensPorThread = countItens - pulo;
                }

                if (maxItensPorThread == 0)
                {
                    break;
                }

                List<T> itens = collection.GetRange(pulo, maxItensPorThread);

                pulo = pulo + maxItensPorThread;

                events[i] = new AutoResetEvent(false);
                ThreadPool.QueueUserWorkItem(state =>
                {
                    for (int it = 0; it < itens.Count; it++)
                    {
                        action.Invoke(itens[it]);
                    }

                    ((AutoResetEvent)state).Set();
                }, events[i]);

                if (pulo >= countItens)
                {
                    break;
                }
            }

            // RemoveNullValues drops the slots left empty when the loop breaks early.
            WaitHandle.WaitAll(events.RemoveNullValues());
        }
    }
}
