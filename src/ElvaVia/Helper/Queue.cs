/*
 * Concurrent queue that drops its oldest items once it holds more than QueueSize.
 */
using System.Collections.Concurrent;

namespace ElvaVia
{
    public class MyQueue<T> : ConcurrentQueue<T>
    {
        readonly object lockObject = new object();

        public MyQueue(int queueSize)
        {
            QueueSize = queueSize;
        }

        public int QueueSize { get; set; }

        /// <summary>
        /// This method hides Enqueue rather than overriding it, so trimming runs only through a
        /// MyQueue reference. For example, with a size of 3 and 4 items held, one item is dequeued.
        /// </summary>
        public new void Enqueue(T obj)
        {
            base.Enqueue(obj);
            lock (lockObject)
            {
                T temp;
                while (Count > QueueSize && TryDequeue(out temp))
                {
                }
            }
        }
    }
}
