/*
 * Runs the perfect-hashing program end to end by feeding its console a word-file path and search
 * keys, then checks the printed counts, collisions, failures and lookups. One test also calls that
 * library's list directly to check its duplicate-refusing insert. Console input and output are
 * replaced for each run and restored afterwards.
 */
using System;
using System.IO;
using PracticalPerfectHashing;
using Xunit;

namespace Tests
{
    // One class, so that the tests that swap Console's streams never run at the same time.
    public class PracticalPerfectHashingTests
    {
        // Runs the program on a word file, answering the search prompt with the given keys.
        static string Run(string words, params string[] searches)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, words);
            try
            {
                // The first line answers the file prompt and the final empty line ends the
                // searches; for Run(words, "a", "b") the input is the path, a, b and a blank line.
                return RunWithInput(path + "\n" + String.Join("\n", searches) + "\n\n");
            }
            finally
            {
                // The temp file is deleted even when the run throws.
                File.Delete(path);
            }
        }

        static string RunWithInput(string input)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                // Main reads its file name from standard input, so no arguments are passed.
                Program.Main(new string[0]);
            }
            finally
            {
                // Restoring in finally keeps a failed run from leaving later tests on the replaced
                // streams.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        [Fact]
        public void StoresWordsAndFindsThem()
        {
            // The long word's key sum wraps past the 64-bit limit.
            string longWord = "thisisaverylonglinewithoutanyspacesinitatall";
            string output = Run("bean\nplum\nfig\napple\n" + longWord + "\n", "bean", "plum", "fig", "apple", longWord, "pear");
            Assert.Contains("5 data items stored", output);
            Assert.DoesNotContain("collision", output);
            foreach (string word in new string[] { "bean", "plum", "fig", "apple", longWord })
                Assert.Matches(@"Search key\? \tdata\[ +\d+ \]: *\d+ == " + word + "\n", output);
            Assert.Contains("The key 'pear' does not exist", output);
            // After the blank line the program stops without printing anything past the last
            // prompt.
            Assert.EndsWith("Search key? ", output);
        }

        [Fact]
        public void MissingFileIsReportedAndSearchStillAsked()
        {
            // The path points nowhere, and the program is expected to carry on with an empty
            // table.
            string output = RunWithInput("/nonexistent/words.txt\nbean\n\n");
            Assert.Contains("Could not find", output);
            Assert.Contains("0 data items stored", output);
            Assert.Contains("The key 'bean' does not exist", output);
        }

        [Fact]
        public void CollidingWordsAreAllStoredAndFound()
        {
            // bean, pea and lambda share one header bucket.
            string output = Run("bean\npea\nlambda\n", "bean", "pea", "lambda");
            Assert.Contains("3 data items stored", output);
            // Three words in one bucket are expected to give two collisions and no failures, so
            // each word still ends up stored.
            Assert.Contains("2 collisions", output);
            Assert.DoesNotContain("failures", output);
            Assert.DoesNotContain("does not exist", output);
            foreach (string word in new string[] { "bean", "pea", "lambda" })
                Assert.Matches(@"Search key\? \tdata\[ +\d+ \]: +\d+ == " + word + "\n", output);
        }

        [Fact]
        public void InsertUniqueCountsEveryItemItTakes()
        {
            Glist<Int32> list = new Glist<Int32>();
            list.EqualItems = new EqualityFunc(Util.EqualInts);
            Assert.True(list.InsertUnique(1));
            // The second 1 is refused, and the Length check below shows refused items are not
            // counted.
            Assert.False(list.InsertUnique(1));
            Assert.True(list.InsertUnique(2));
            Assert.Equal(2, list.Length);
        }

        [Fact]
        public void RepeatedWordIsRefusedAsAFailure()
        {
            // A repeated word is expected to count as one collision and one failure, be flagged
            // with ###, and be stored once.
            string output = Run("bean\nbean\n", "bean");
            Assert.Contains("###", output);
            Assert.Contains("Failure to store 'bean'", output);
            Assert.Contains("1 collisions", output);
            Assert.Contains("1 failures", output);
            Assert.Contains("1 data items stored", output);
        }
    }
}
