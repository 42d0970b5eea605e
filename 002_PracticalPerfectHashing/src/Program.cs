using System;
using System.Linq;
using System.IO;

namespace PracticalPerfectHashing
{
    class Program
    {
        public static HeaderElement[]  header;  // Hash Table
        public static DataElement[] data;    // Pointer explicit list
        public static Int32[] prime;          // array of prime numbers

        public static Int32 mMax;   // Maximum m value
        public static Int32 mSum;   // To find average m value.
        public static Int32 wordSum;
        public static Int32 collSum;    // == number of collisions
        public static Int32 failSum;
        public static Int32 nomvSum;

        public static void Main(string[] args)
        {
            Initialize();
            LoadTable();
            ShowDataTable();
            ReportStatistics();
            TestRetrieve();
        }

        // Create arrays and variables, initialize them.
        static void Initialize()
        {
            header = new HeaderElement[Constants.s];
            for (int i = 0; i < Constants.s; i++)
            {
                header[i] = new HeaderElement(0, 0, 0);
            }
            data = new DataElement[Constants.n];
            // this loop really unnecessary in C#
            // because this is a reference variable, all elements
            // were already initialized to null.
            for (int i = 0; i < Constants.n; i++)
            {
                data[i] = null;
            }

            prime = new Int32[Constants.nPr];
            prime[0] = 2; prime[1] = 3; prime[2] = 5; prime[3] = 7;
            prime[4] = 11; prime[5] = 13;
            nomvSum = failSum = collSum = wordSum = mSum = mMax = 0;
        }


        // Read Words from a file, store them in a hash table.
        // file format: one word per line with no punctuation
        static void LoadTable()
        {
            Int32 loc;
            Console.Write("Input file? ");
            // input filepath to open
            try
            {
                string fname = Console.ReadLine();
                Console.WriteLine(fname);

                using FileStream fs = new FileStream(fname, FileMode.Open);
                using StreamReader fin = new StreamReader(fs);
                string sin;
                while (!fin.EndOfStream)
                {
                    // Read a Word, Store it in a hash table.
                    sin = fin.ReadLine();
                    ++wordSum;
                    loc = Store(sin);
                    if (loc == Constants.fail)
                    {
                        Console.WriteLine(" Failure to store '{0}'\n", sin);
                        ++failSum;
                    }
                }
                fin.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine();
                Console.WriteLine(ex.Message);
                Console.WriteLine();
                Console.WriteLine(ex.StackTrace);
            }
        }

        // Store the given key in the hash table.
        static Int32 Store(string key)
        {
            Int32 hash, loc, m, jOffset, j, index;
            HeaderElement irp;

            Int64 k = KeyToK(key);   // integer label for keysym
            // The bucket index is k mod s; k is always positive after KeyToK, so hash lies in
            // 0..s-1 (1009 slots).
            hash = (Int32)(k % Constants.s);  // h(keysym)
            irp = new HeaderElement(header[hash]);
            // make a copy
            if (irp.R == 0)    // No collision
            {
                // A single-entry bucket uses I = 0 and R = 1; H(0, k, 1) is always 0, so Retrieve
                // reads data[P] directly.
                loc = FindCfreeSlots(1);

                if (loc != Constants.fail)
                {
                    header[hash].P = loc;
                    header[hash].I = 0;
                    header[hash].R = 1;
                    Install(k, key, ref data[loc]);
                    ShowData(loc);
                    return loc;
                }
                else return Constants.fail;
            }
            else    // Collision 
            {
                ReportCollision(irp, k, key);

                // Finds an m for which H(m, k, R+1) gives distinct offsets for every old key and
                // the new one, so the grown block is collision-free.
                m = FindRp1distinctValues(irp.P, irp.R, k);
                if (m != Constants.fail)
                {
                    mSum += m;    // for average m
                    if (m > mMax)
                        mMax = m;        // For max m
                }
                else return Constants.fail;

                // The new block of R+1 slots is searched while the old entries still occupy their
                // slots, so the two blocks never overlap.
                loc = FindCfreeSlots(irp.R + 1);
                if (loc != Constants.fail)
                {
                    // The header is switched to the new block before entries move; a later failure
                    // here leaves this bucket pointing at the new block.
                    header[hash].P = loc;
                    header[hash].I = m;
                    header[hash].R = irp.R + 1;

                    // move data from old block to new block
                    jOffset = H(m, k, irp.R + 1);

                    Console.WriteLine("\ty = {0}, offset = {1}", loc, jOffset);
                    Console.WriteLine("\tinstalling {0} at y + off = {1}\n", key, loc + jOffset);

                    Install(k, key, ref data[loc + jOffset]);
                    ShowData(loc + jOffset);
                    // Old entries are re-hashed with the new m and R+1; ResetDataPtr nulls each
                    // old slot so the old block is freed for later searches.
                    for (j = 0; j < irp.R; ++j)    // locations of contiguous block
                    {
                        if (data[irp.P + j] != null)    // non-null ?
                        {
                            k = data[irp.P + j].K;
                            index = loc + H(m, k, irp.R + 1);
                            Console.WriteLine("\tresetting data from irp.P + j = {0} to index = {1}", irp.P + j, index);
                            ResetDataPtr(index, irp.P + j);
                        }
                    }
                    Console.WriteLine();
                    return loc + jOffset;    // location of installed element
                    // (also offset of list member.)
                }
                else return Constants.fail;
            }


        }

        // convert string into a long integer
        // this method sets a limit on the size of the string and adds in extra prime numbers if necessary
        static Int64 KeyToK(string key)
        {
            Int32 i, j, size;
            Int32 nTimes;
            Int64 sum;

            size = key.Length;
            if (size <= Constants.avgL)
                nTimes = Constants.nPr; // additional loop of sum
            else                        // more prime Numbers
                nTimes = Constants.nPr / 2;

            sum = j = 0;        // initialize before loop

            for (i = 0; i < size; i++)
            {
                // Horner-style accumulation with a rotating prime multiplier; each character
                // shifts the sum by the current prime. Int64 arithmetic can wrap for long keys
                // without an exception, so the sign bit is cleared after the loop.
                sum = prime[j] * sum + key[i];
                j = (j + 1) % nTimes;
            }
            sum &= Int64.MaxValue;

            // Pads short keys to maxL (14) positions with spaces, so short words still produce a
            // spread of values; keys of length maxL or more skip this loop.
            for (i = size; i < Constants.maxL; i++)
            {
                sum += prime[j] * ' ';
                j = (j + 1) % nTimes;
            }
            // Lifts small sums above thr (32767); k is used as a dividend in H, where the divisor
            // is at least 2i + 100r + 1.
            if (sum < Constants.thr)
                sum += Constants.thr;

            return sum;
        }

        // Go to each location p[i].  
        // Skip null locations, otherwise compute h( I, k[p[i]], m ) for the desired
        // properties.
        //
        // to store a name that hashes into location P with i value already there       
        static Int32 FindRp1distinctValues(Int32 p, Int32 r, Int64 k)
        {
            Console.WriteLine("\tFindRp1distinctValues == {0}", r + 1);

            Int32 distinct = 0, loc, i, hashCount, m;
            Int64 key;
            bool found = false;
            Glist<Int32> list;

            // test for duplication of key (an error)
            for (i = 0; i < r && !found; i++)
                if (data[p + i] != null)
                    found = (k == data[p + i].K);
            if (found)
            {
                Console.Write("\n###");
                return Constants.fail;
            }


            // this is a temporary list
            distinct = 0;
            m = 1;
            list = new Glist<Int32>();
            list.ToStringNodeItem = new ToStringFunc(Util.IntToString);
            list.EqualItems = new EqualityFunc(Util.EqualInts);

            hashCount = r + 1;
            // Tries m = 1, 2, ... up to 32766; distinct counts consecutive distinct offsets and
            // only reaches hashCount when all R+1 keys map to different slots.
            while (m < Constants.thr && distinct < hashCount)
            {
                for (i = 0; i <= r - 1; i++)
                {
                    if (data[p + i] != null)        // consider only old elements
                    {
                        key = data[p + i].K;
                        loc = H(m, key, hashCount);
                        if (list.InsertUnique(loc))
                        {
                            distinct++;
                        }
                        else
                        {
                            distinct = 0;
                        }
                    }
                }

                // The new key is tested only when every old key got a distinct offset in this
                // round; distinct == r assumes no null slots inside the old block.
                if (distinct == r) {  // then trying the new member
                     loc = H(m, k, hashCount) ;
                     if ( list.InsertUnique(loc) )
                     	distinct++ ;
                 }

                // On any clash the offset list is cleared and the next m is tried from scratch.
                if (distinct < hashCount)
                {
                    distinct = 0;
                    m++;
                    list.Empty();
                }
            }
            Console.WriteLine("\tm == {0}", m);
            if (distinct == hashCount)
            {
                ShowList(p, 0, k, list);
                list = null;
                return m;
            }
            else
            {
                return Constants.fail;
            }
        }

        // looking for CONTIGUOUS C empty slots
        // Two cases: a search for empty slots to fill before the Constants.n mark
        //            a search for empty slots to fill at the Constants.n mark forward
        // Both cases: return starting slot index if found
        //            return fail (-1) if not found
        static Int32 FindCfreeSlots(Int32 c)
        {
            Int32 slot, k;

            // The search starts at 1, so data[0] is never used and a start index of 0 is never
            // returned.
            for (slot = 1, k = 0; slot < Constants.n && k < c; slot++)
                if (data[slot] == null)
                    k++;
                else
                {
                    k = 0;
                }

            if (k == c)
            {
                // slot has already moved one past the last free slot, so the block starts at
                // slot - k. Example: c = 3 with slots 5, 6, 7 free ends at slot = 8, returning
                // 5.
                return slot - k;
            }
            else
            {
                return Constants.fail;
            }
        }
        //	Compute h(i, k, r) = (k % (2i + 1 + 100r)) % r
        static Int32 H(Int32 i, Int64 k, Int32 r)   // remains same every time
        {
            // The divisor grows with both i and r, so each m gives a different spread; the final %
            // r keeps the offset in 0..r-1. Example: i = 1, r = 2 gives x = 203.
            Int64 x = 2 * i + 100 * r + 1;
            return (Int32)((k % x) % r);
        }

        // install Key in data element
        static void Install(Int64 kVal, string iKey, ref DataElement dp)
        {
            dp = new DataElement(kVal, String.Copy(iKey)) ;
        }

        // display the list of references to values for k[] array
        static void ShowList(Int32 p, Int32 j, Int64 k, Glist<Int32> list)
        {
            Int64 key;
            Gnode<Int32> node;

            // show data from data that are in a block
            node = list.Head;
            // Walks all nodes but the last with the block's old keys, then prints the last node
            // against the new key k.
            while (node.Next != null)
            {
                key = data[p + j].K;

                Console.WriteLine("\tvalue for k{0}({1,10}) == {2}", j, key, node.Item);
                node = node.Next;
                ++j;
            }
            Console.WriteLine("\tvalue for  k({0,10}) == {1}", k, node.Item);
        }

        // move data from source to destination
        // old content of location source is not destroyed
        // sets the destination pointer in the data array
        // thus permitting the block to be moved to a new location
        static void ResetDataPtr(Int32 dest, Int32 source)
        {
            if (dest != source)
            {
                // An occupied destination is left untouched and counted as a failed move; the
                // source entry then stays where it was.
                if (data[dest] != null)
                {
                    Console.WriteLine("\tcannot move data[ {0} ] ({1}) to data[ {2} ] ({3})",
                    source, data[source].Key, dest, data[dest].Key);
                    nomvSum++;
                }
                else
                {
                    Console.WriteLine("\t{0,14} moved from {1,3} to {2,3}", data[source].Key, source, dest);
                    data[dest] = data[source];
                    data[source] = null;
                }
            }
            else
            {
                Console.WriteLine("\tmoving data[ {0} ] ({1}) into itself would make it null", source, data[source].Key);
            }
        }
        static void ShowData(Int32 i)
        {
            if (data[i] == null)
            {
                Console.WriteLine("data[ {0,5} ] == null", i);
            }
            else
            {
                Console.WriteLine("data[ {0,4} ]:{1,10} == {2}", i, data[i].K, data[i].Key);
            }
        }

        static void ReportCollision(HeaderElement irp, Int64 k, string key)
        {
            Console.WriteLine("collision:");
            Console.WriteLine("\t<i, r, p> = <{0,3}, {1,3}, {2,3}> : {3,10} == {4}",
            irp.I, irp.R, irp.P, k, key);
            ++collSum;
        }

        static void ShowDataTable()
        {
            int count = 0;

            Console.WriteLine("\n\nData Table:\n(entries not listed are null)\n\n");

            for (int i = 0; i < Constants.n; ++i)
            {
                if (data[i] != null)
                {
                    Console.WriteLine("{0,4}: {1,20}", i, data[i].Key);
                    ++count;
                }
            }
            Console.WriteLine("\n{0} data items stored\n\n", count);
        }
        static void ReportStatistics()
        {
            float mavg;
            if (collSum > 0)
            {
                Console.WriteLine("\n{0} words read", wordSum);
                Console.WriteLine("{0} collisions", collSum);
                if (failSum > 0)
                {
                    Console.WriteLine("{0} failures", failSum);
                }
                if (nomvSum > 0)
                {
                    Console.WriteLine("{0} failed moves\n\n", nomvSum);
                }
                Console.WriteLine("\nMaximum 'm' == {0}", mMax);
                mavg = (mSum / (float)collSum);
                Console.WriteLine("Average 'm' == {0:######.###}\n", mavg);
            }
        }
        static void TestRetrieve()
        {
            Console.WriteLine() ;
            bool yesSearch = true ;    // search for the existence of a word
            string key ;
            Int32 index ;
            while (yesSearch)
            {
                Console.Write("Search key? ");
                key = Console.ReadLine();
                if ( !String.IsNullOrWhiteSpace(key) )
                {
                    index = Retrieve(key);
                    if ( index == Constants.fail )
                    {
                         Console.WriteLine("\tThe key '{0}' does not exist", key) ;
                    }
                    else
                    {
                         // this is the data item that could match
                         Console.Write("\t") ;
                         ShowData(index) ;
                    }
                }
                else yesSearch = false ;
            }
        }
        // Retrieve the key passed in (using Perfect Hashing)
        // This function may be useful when designing a search
        // user interface, or testing whether or not the assignment of hash locations is perfect
        
        static Int32 Retrieve(string key)
        {
            Int32 hash;
            Int64 k;
            Int32 i;

            k = KeyToK(key);        // hash k
            hash = (Int32)(k % Constants.s);
            if (header[hash].R == 0)    // nothing stored here
            {
                return Constants.fail;
            }
            // P plus the bucket's offset for this key; a different word hashing to the same bucket
            // also lands on an occupied slot, so the stored string is compared to confirm the
            // match.
            i = header[hash].P + H(header[hash].I, k, header[hash].R);
            if (string.Equals(key, data[i].Key))
            {
                return i;
            }
            else
            {
                return Constants.fail;
            }
        }
    }
}
