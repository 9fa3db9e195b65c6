/*
 * Runs actions on the ThreadPool and blocks the caller until they finish. Each queued work item
 * signals its own AutoResetEvent, and WaitHandle.WaitAll waits on all of them.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace GalraRo.Core.Extensions
{
  public static class ThreadExtensions
  {
    private static readonly object Lock = new object();

    public static void ExecuteThreads(params Action[] action)
    {
      int count = action.Length;
      WaitHandle[] waitEvents = new WaitHandle[count];

      // The lock serializes only the queuing of work items; the waiting below happens outside it.
      lock (Lock)
      {
        for (int i = 0; i < count; i++)
        {
          waitEvents[i] = new AutoResetEvent(false);
          // Copies i so each closure captures its own index rather than the shared loop variable.
          int indice = i;

          ThreadPool.QueueUserWorkItem(state =>
            {
              action[indice]();
              ((AutoResetEvent)state).Set();
            }, waitEvents[i]);
        }
      }

      WaitHandle.WaitAll(waitEvents.RemoveNullValues());
    }

    public static void ForEachMultiThreading<T>(this List<T> collection, int maxItens, Action<T> action)
    {
      int count = collection.Count;
      if (count == 0)
        return;
      // Example: 10 items with maxItens 3 gives ceil(10/3) = 4 chunks of 3, 3, 3 and 1. When
      // maxItens exceeds the count, a single chunk is used. A maxItens of zero throws
      // DivideByZeroException here.
      int countThread = maxItens > collection.Count ? 1 : (int)Math.Ceiling((decimal)count / maxItens);

      WaitHandle[] waitEvents = new WaitHandle[countThread];

      for (int position = 0, _maxItens = maxItens, i = 0; i < countThread; i++)
      {
        if (_maxItens > count)
          _maxItens = count;

        // Trims the last chunk; at position 9 of 10 with size 3, it becomes 1.
        if (_maxItens + position > count)
          _maxItens = count - position;

        if (_maxItens == 0)
          break;

        // List<T>.GetRange copies the slice, so each work item iterates its own list.
        var itens = collection.GetRange(position, _maxItens);
        position = position + _maxItens;

        waitEvents[i] = new AutoResetEvent(false);

        ThreadPool.QueueUserWorkItem(state =>
        {
          for (int j = 0; j < itens.Count; j++)
            action(itens[j]);

          ((AutoResetEvent)state).Set();
        }, waitEvents[i]);

        // After breaking out, the unused event slots stay null, which is why RemoveNullValues runs
        // before WaitAll.
        if (position >= count)
          break;
      }

      WaitHandle.WaitAll(waitEvents.RemoveNullValues());
    }
  }
}
