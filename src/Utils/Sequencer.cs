/*
 * Keeps sequence items in the order AddLast gave them, and each item reports for itself when it is
 * done. Every Update removes all items that report done, wherever they sit in the queue, not only
 * the front.
 */
using System.Collections.Generic;

namespace Utils
{
    public abstract class SequenceItem
    {
        public readonly bool parallel;

        protected SequenceItem(bool parallel)
        {
            this.parallel = parallel;
        }

        public abstract bool IsDone();
    }

    /// <summary>
    /// A queue of items played in order; parallel items play at once, beside the first item that is
    /// not parallel.
    /// </summary>
    public class Sequencer<T> where T : SequenceItem
    {
        private List<T> m_items = new List<T>();

        public void AddLast(T item)
        {
            m_items.Add(item);
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public virtual void Update()
        {
            m_items.RemoveAll(item => item.IsDone());
        }

        public T GetCurrentItem()
        {
            return m_items.Count > 0 ? m_items[0] : null;
        }

        public List<T> GetCurrentItems()
        {
            // Parallel items come first, in queue order, then the first non-parallel item; an
            // empty queue gives an empty list, while GetCurrentItem gives null.
            List<T> current = m_items.FindAll(item => item.parallel);
            T first = m_items.Find(item => !item.parallel);
            if (first != null)
            {
                current.Add(first);
            }
            return current;
        }
    }
}
