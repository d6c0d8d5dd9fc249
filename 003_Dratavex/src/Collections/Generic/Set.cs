/*
 * Set<T> stores items in a List<T> and keeps them unique by checking Contains before each add, so
 * adding is a linear scan and insertion order is kept for enumeration and copying. Each Add
 * overload goes through the same duplicate check and reports through its out flag whether the item
 * was stored. Count, Clear, Contains, Remove and both CopyTo methods hand straight to the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dratavex.Collections.Generic
{
    public class Set<T> : IEnumerable<T>, ICollection<T>, ISet<T>, IEnumerable, ICollection, Dratavex.Collections.ISet
    {
        /// <summary>
        /// Backing store; its order is the insertion order seen by enumerators and CopyTo.
        /// </summary>
        private List<T> list_;

        public Set()
        {
            this.list_ = new List<T>();
        }

        public Set(IEnumerable<T> collection)
        {
            this.list_ = new List<T>(collection);
        }

        public Set(int capacity)
        {
            this.list_ = new List<T>(capacity);
        }

        
        public IEnumerator GetEnumerator()
        {
            return list_.GetEnumerator();
        }

        public void CopyTo(System.Array array, int index)
        {
            // The cast throws InvalidCastException unless the array really is a T[], such as an
            // object[] passed for a Set<string>.
            CopyTo((T[])array, index);
        }

        public int Count
        {
            get
            {
                return list_.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                // Locking on SyncRoot locks the set itself.
                return this;
            }
        }
        
        public void Add(object value, out bool added)
        {
            // A value that is not a T makes this cast throw before the set is touched.
            T item = (T)value;
            // Contains uses the default equality comparer for T, so two items count as duplicates
            // when Equals says they match.
            if (list_.Contains(item) == false)
            {
                list_.Add(item);
                added = true;
            }
            else
            {
                added = false;
            }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return list_.GetEnumerator();
        }
		
        public void Add(T item)
        {
            bool temp;
            // The out flag is discarded, so adding an item that is already present does nothing.
            Add(item, out temp);
        }

		public void Clear()
        {
            list_.Clear();
        }

        public bool Contains(T item)
        {
            return list_.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            list_.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        
        public bool Remove(T item)
        {
            // Items added through Add are never stored twice, so removing one leaves no other copy
            // behind.
            return list_.Remove(item);
        }

        /// <summary>
        /// The explicit ISet&lt;T&gt; implementation repeats the duplicate check of the public
        /// object overload but takes a T, so it needs no cast.
        /// </summary>
        void ISet<T>.Add(T value, out bool added)
        {
            if (list_.Contains(value) == false)
            {
                list_.Add(value);
                added = true;
            }
            else
            {
                added = false;
            }
        }
    }
}
