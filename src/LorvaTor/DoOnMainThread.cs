using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// Runs on the main thread, in Update, what other threads queue.
    /// </summary>
    public class DoOnMainThread : MonoBehaviour
    {
        private static readonly ConcurrentQueue<Action> s_Queue = new ConcurrentQueue<Action>();

        public static void QueueOnMainThread(Action i_Action)
        {
            s_Queue.Enqueue(i_Action);
        }

        private void Update()
        {
            while (s_Queue.TryDequeue(out Action action))
                action();
        }
    }
}
