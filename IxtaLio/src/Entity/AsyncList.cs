using System.Collections.Generic;

namespace IxtaLio.Entity
{
    /// <summary>
    /// 多线程共用的待处理列表：Add 追加，PopupRest 取出全部（并清空），Clear 丢弃全部
    /// </summary>
    public class AsyncList<T>
    {
        private readonly List<T> _items = new List<T>();

        public void Add(T item)
        {
            lock (_items)
            {
                _items.Add(item);
            }
        }

        public T[] PopupRest()
        {
            lock (_items)
            {
                T[] rest = _items.ToArray();
                _items.Clear();
                return rest;
            }
        }

        public void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }
    }
}
