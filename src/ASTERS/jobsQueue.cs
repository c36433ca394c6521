/*
 * First-in, first-out store of pending log rows, shared through Buffer's static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ASTERS
{
    public class jobsQueue
    {
        Queue<DataUnitAbstract> queue { get; }
        public jobsQueue()
        {
            queue = new Queue<DataUnitAbstract>();
        }
        public void add(DataUnitAbstract d)
        {
            queue.Enqueue(d);
        }
        public DataUnitAbstract remove()
        {
            // Dequeue throws on an empty queue, so callers check count first.
            return queue.Dequeue();
        }
        public int count()
        {
            return queue.Count;
        }
    }
}
