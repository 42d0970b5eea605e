/*
 * A singly linked list node holding one item and a link to the following node, which is null until
 * set.
 */
namespace PracticalPerfectHashing
{
    public class Gnode<T>
    {
        private T item;
        private Gnode<T> next;

        public Gnode(T _item)
        {
            item = _item;
            next = null;
        }

        public T Item
        {
            get { return item; }
            set { item = value; }
        }
        public Gnode<T> Next
        {
            get { return next; }
            set { next = value; }
        }

    }
}
