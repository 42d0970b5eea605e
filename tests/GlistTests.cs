/*
 * Unit tests for the int list, each checking the list's contents through the printed form that
 * ToString builds with the per-item callback.
 */
using System;
using GlistLib;
using Xunit;

namespace Tests
{
    public class GlistTests
    {
        static string IntToString(object item)
        {
            return String.Format("{0} ", (int)item);
        }

        /// <summary>
        /// Builds a list that prints its items, so tests can compare whole lists as strings.
        /// </summary>
        static Glist<int> Filled(params int[] items)
        {
            Glist<int> list = new Glist<int>();
            list.ToStringNodeItem = new ToStringFunc(IntToString);
            list.FillFromArray(items);
            return list;
        }

        [Fact]
        public void FillsAndPrintsThroughTheCallback()
        {
            Glist<int> list = new Glist<int>();
            // With no callback set, ToString is expected to fall back to the type name rather than
            // list the items.
            Assert.Equal("GlistLib.Glist`1[System.Int32]", list.ToString());
            list.Insert(1);
            list.Insert(0);
            list.InsAtEnd(2);
            // The expected order shows Insert adding at the front while InsAtEnd and FillFromArray
            // append: 1, then 0 before it, then 2 and 3 after.
            list.FillFromArray(new int[] { 3 });
            list.ToStringNodeItem = new ToStringFunc(IntToString);
            Assert.Equal("[ 0 1 2 3 ]", list.ToString());
            Assert.Equal(4, list.Length);
        }

        [Fact]
        public void SwapPairsSwapsNeighboursAndLeavesAnOddLastItem()
        {
            Glist<int> even = Filled(1, 2, 3, 4);
            // SwapPairs hands back the new first node, which the caller must store in Head.
            even.Head = even.SwapPairs(even.Head);
            Assert.Equal("[ 2 1 4 3 ]", even.ToString());

            Glist<int> odd = Filled(1, 2, 3, 4, 5);
            odd.Head = odd.SwapPairs(odd.Head);
            Assert.Equal("[ 2 1 4 3 5 ]", odd.ToString());
        }

        [Fact]
        public void RecursiveReverseReversesTheList()
        {
            Glist<int> list = Filled(1, 2, 3, 4);
            list.RecursiveReverse();
            Assert.Equal("[ 4 3 2 1 ]", list.ToString());
        }

        [Fact]
        public void IterativeReverseMovesTheEndForInsAtEnd()
        {
            Glist<int> list = Filled(1, 2, 3);
            list.IterativeReverse();
            // Appending right after the reversal checks that the list's end now refers to 1 and
            // not to the old last item 3.
            list.InsAtEnd(0);
            Assert.Equal("[ 3 2 1 0 ]", list.ToString());
        }
    }
}
