using System;
using System.Collections;
using System.Collections.Generic;

namespace VELVORA.Core.Collections.Generic
{
    /// <summary>
    /// Shows a generic list as a non-generic IList; items of another type than T are refused.
    /// </summary>
    public class ListWrapper<T> : IList
    {
        private readonly IList<T> list;

        public ListWrapper(IList<T> list)
        {
            this.list = list;
        }

        /// <summary>
        /// A value that is not a T makes the cast throw, for null too when T is a value type.
        /// </summary>
        public object this[int index] { get => list[index]; set => list[index] = (T)value; }

        public bool IsReadOnly => list.IsReadOnly;

        public bool IsFixedSize => false;

        public int Count => list.Count;

        public object SyncRoot => this;

        public bool IsSynchronized => false;

        public int Add(object value)
        {
            list.Add((T)value);
            // The reported index assumes list.Add appends at the end.
            return list.Count - 1;
        }

        public void Clear() => list.Clear();

        /// <summary>
        /// Contains, IndexOf and Remove treat a value that is not a T, and null, as absent rather
        /// than throwing.
        /// </summary>
        public bool Contains(object value) => value is T item && list.Contains(item);

        public int IndexOf(object value) => value is T item ? list.IndexOf(item) : -1;

        public void Insert(int index, object value) => list.Insert(index, (T)value);

        public void Remove(object value)
        {
            if (value is T item)
            {
                list.Remove(item);
            }
        }

        public void RemoveAt(int index) => list.RemoveAt(index);

        /// <summary>
        /// Items are written from index on. An array too short throws after the earlier items are
        /// already written.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            foreach (var item in list)
            {
                array.SetValue(item, index++);
            }
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }
}
