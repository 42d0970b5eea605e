using System.Text;

namespace GlistLib
{
	public delegate string ToStringFunc(object obj);

	// The node class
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

	// The main class Glist
	public class Glist<T>
	{
		private Gnode<T> head;
		private Gnode<T> last;
		private int count;
        // A helper callback to print Glist items along with Glist
        public ToStringFunc ToStringNodeItem { get; set; }
        // the constructor
    public Glist()
		{
			head = last = null;
			ToStringNodeItem = null;
			count = 0;
		}

		public bool IsEmpty()
		{
			return head == null;
		}


        // Redefinition of ToString() method with the help of callbacks
		public override string ToString()
		{
			// Without a formatting callback, fall back to the default type name text.
			if (ToStringNodeItem == null) 
				return base.ToString();
			else
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("[ ");
				Gnode<T> walker = head;
				while (walker != null)
				{
					sb.Append(ToStringNodeItem(walker.Item));
					walker = walker.Next;
				}
				sb.Append("]");
				return sb.ToString();
			}
		}
				
		public Gnode<T> Head
		{
            get { return head; }
            set { head = value; }
		}

        public int Length
        {
            get { return count; }
        }


        // insert at the beginning
        // Newly added Glist item is head and in case Glist is empty it is last too.
		public void Insert(T _item)
		{
			Gnode<T> newnode = new Gnode<T>(_item);
			if (IsEmpty())
				head = last = newnode;
			else
			{
				newnode.Next = head;
				head = newnode;
			}
			// count is updated only by the insert methods, so Length stays correct only while
			// nodes are added through them and not through Head.
			++count;
        } 


        // insert at the end of Glist
        public void InsAtEnd(T _item)
        {
            Gnode<T> newnode = new Gnode<T>(_item);
            if (IsEmpty())
                head = last = newnode;
            else
            {
                last.Next = newnode;
                last = newnode;
            }
            ++count;
        }


        // Fill the Glist from an array.
        public void FillFromArray(T[] array)
        {
            // Filling the Glist.
            for (int i = 0; i < array.Length; i++)
            {
                InsAtEnd(array[i]);
            }
        }


        // Swapping of 2 nodes in the Glist (1 2 3 4 ... 2 1 4 3 ...)
        public Gnode<int> SwapPairs(Gnode<int> node)
        {
            // Empty or single-node input has nothing to swap and is returned as is. Only node
            // links change; the list's head, last and count fields are not touched.
            if (node == null || node.Next == null)
                return node;

            Gnode<int> first = node;
            Gnode<int> second = first.Next;
            Gnode<int> next = second.Next;

            // Link the second node back to the first before recursing; the rest of the list is
            // already held in next, so no link is lost. Example: 1 2 3 4 becomes 2 1 4 3.
            second.Next = first;
            // A lone trailing node comes back unchanged from the base case, so an odd-length list
            // keeps its last item in place.
            first.Next = SwapPairs(next);

            return second;
        }


        // Reversing the Glist
        public void RecursiveReverse()
        {
            // The old head ends up as the tail after reversal, so last is set before head moves.
            last = head;
            head = Rreverse(head, null);
        }

        private Gnode<T> Rreverse(Gnode<T> p, Gnode<T> q)
        {
            if (p == null)
            {
                // When p runs off the end, q is the old tail, which becomes the new head.
                return q;
            }
            else
            {
                // Save the rest of the list before p.Next is overwritten, or it would be lost.
                Gnode<T> temp = p.Next;
                p.Next = q;
                return Rreverse(temp, p);
            }
        }


        public void IterativeReverse()
        {
            last = head;
            head = Ireverse();
        }

        private Gnode<T> Ireverse()
        {
            Gnode<T> temp;
            Gnode<T> prev = null;
            Gnode<T> p = head;
            while (p != null)
            {
                // Keep the successor first, since the next step points p back at prev.
                temp = p.Next;
                p.Next = prev;
                prev = p;
                p = temp;
            }
            return prev;
        }
	}
}
