/*
 * Provides one shared last-in, first-out store of three-string records, built as a doubly linked
 * list between sentinel head and foot nodes; Push and Pop both work just after head, and size
 * counts the records.
 */
using System.Collections.Generic;

namespace RenreLin.Functions
{
    public class BehaverQueue
    {
        public static Stack st = new Stack();
    }

    public class Stack
    {
        public int size;
        public node head, foot;

        public Stack()
        {
            size = 0;
            head = new node();
            foot = new node();
            head.next = foot;
            foot.prev = head;
        }
        public void Push(string[] items)
        {
            size++;
            node t = new node();
            // Only the first three entries of items are copied; a shorter array throws
            // IndexOutOfRangeException.
            t.item[0] = items[0];
            t.item[1] = items[1];
            t.item[2] = items[2];

            t.next = head.next;
            t.prev = head;
            head.next.prev = t;
            head.next = t;
        }

        public string[] Pop()
        {
            size--;
            node t = head.next;
            t.next.prev = head;
            head.next = t.next;
            // Returns a new array; e.g. after pushing X then Y, Pop gives Y's strings first.
            string[] item = { t.item[0], t.item[1], t.item[2] };
            return item;
        }

    }
    public class node
    {
        public node next, prev;
        public string[] item = new string[3];
    }
}
