/*
 * Generic singly linked list that keeps head and tail references plus a node count, so adding at
 * either end takes constant time. Printing and duplicate checks depend on the caller-supplied
 * delegates ToStringNodeItem and EqualItems, which start null. Without the first, ToString falls
 * back to the object default. Without the second, InsertUnique throws once the list is non-empty.
 * Util supplies Int32 versions of both, and their casts fail on other item types.
 */
using System;
using System.Linq;
using System.Text;

namespace PracticalPerfectHashing
{
    public class Glist<T>
    {
        private Gnode<T> head;
        private Gnode<T> last;
        private int count;
        public Glist()
        {
            this.head = last = null;
            this.ToStringNodeItem = null;
            this.EqualItems = null;
            this.count = 0;
        }

        public ToStringFunc ToStringNodeItem { get; set; }
        public EqualityFunc EqualItems { get; set; }

        public bool IsEmpty()
        {
            return head == null;
        }
        /// <summary>
        /// Drops all nodes and resets count.
        /// </summary>
        public void Empty()
        {
            // Nodes are only unlinked and the delegates stay set, so the same list can be reused
            // for another round, as FindRp1distinctValues does.
            head = last = null;
            count = 0;
        }
        public override string ToString()
        {
            if (ToStringNodeItem == null)
            {
                return base.ToString();
            }
            StringBuilder bldr = new StringBuilder();
            bldr.Append("[ ");
            for (Gnode<T> node = head; node != null; node = node.Next)
            {
                bldr.Append(ToStringNodeItem(node.Item));
            }
            bldr.Append("]");
            return bldr.ToString();
        }
        public Gnode<T> Head
        {
            get { return head; }
            // Assigning Head directly leaves last and count unchanged, so they can stop matching
            // the actual nodes.
            set { head = value; }
        }
        public int Length
        {
            get { return count; }
        }
        public void Insert(T _item)
        {
            Gnode<T> _new = new Gnode<T>(_item);
            if (IsEmpty())
            {
                head = last = _new;
            }
            else
            {
                // Prepending changes last only when the list was empty, because the tail node
                // stays the same.
                _new.Next = head;
                head = _new;
            }
            ++count;
        }
        public void InsAtEnd(T _item)
        {
            Gnode<T> _new = new Gnode<T>(_item);
            if (IsEmpty())
            {
                head = last = _new;
            }
            else
            {
                last.Next = _new;
                last = _new;
            }
            ++count;
        }
        /// <summary>
        /// On an empty list the first item is accepted without calling EqualItems. Otherwise each
        /// node is compared, and the first match returns false with count unchanged; for example,
        /// inserting 3 into [1 3] returns false.
        /// </summary>
        public bool InsertUnique(T _item)
        {
            Gnode<T> _new = new Gnode<T>(_item);
            if (IsEmpty())
            {
                head = last = _new;
                ++count;
                return true;
            }
            else
            {
                if (EqualItems == null)
                {
                    throw new Exception("Function EqualItems is null");
                }
                for (Gnode<T> node = head; node != null; node = node.Next)
                {
                    if (EqualItems(_new.Item, node.Item))
                        return false;
                }
                // if no match insert the item at the end of the list
                this.InsAtEnd(_item);
                return true;
            }
        }
        public void FillFromArray(T[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                this.InsAtEnd(array[i]);
            }
        }
    }

    // used by Program.cs
    public static class Util
    {
        public static string IntToString(object _item)
        {
            Int32 item = (Int32)_item;
            return String.Format("{0} ", item);
        }
        public static bool EqualInts(object _item1, object _item2)
        {
            Int32 item1 = (Int32)_item1;
            Int32 item2 = (Int32)_item2;
            return item1 == item2;
        }
    }
}
