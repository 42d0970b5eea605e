/*
 * Demonstrates the generic list on seven ints, printing it after filling, after swapping
 * neighbouring pairs and after each of two reversals, where the second reversal restores the
 * swapped order.
 */
using System;
using GlistLib;

namespace GlistLibExample
{
	class Program
	{
		static string IntToString(object item)
		{
			return String.Format("{0} ", (int)item);
		}

		static void Main(string[] args)
		{
			Glist<int> list = new Glist<int>();
			list.ToStringNodeItem = new ToStringFunc(IntToString);
			list.FillFromArray(new int[] { 1, 2, 3, 4, 5, 6, 7 });
			Console.WriteLine("filled:            {0}", list);

			// SwapPairs returns the new first node, so the caller reassigns Head.
			list.Head = list.SwapPairs(list.Head);
			Console.WriteLine("pairs swapped:     {0}", list);

			list.RecursiveReverse();
			Console.WriteLine("recursive reverse: {0}", list);

			list.IterativeReverse();
			Console.WriteLine("iterative reverse: {0}", list);
		}
	}
}
