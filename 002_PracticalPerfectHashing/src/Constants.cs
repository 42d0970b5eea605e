using System;

namespace PracticalPerfectHashing
{
    public static class Constants
    {
        /// <summary>
        /// s is the header size and the modulus for bucket hashing; n caps the data array, so at
        /// most n-1 words can be stored since slot 0 is skipped.
        /// </summary>
        public static long s = 1009; // Size of header Table
        public static long n = 908;  // Size of r link list Table
        public static Int16 thr = 32767;  // Threshold
        public static Int32 maxL = 14;   // Maximum string length.
        public static Int32 avgL = 8; // Average string length
        public static Int32 fail = -1;
        /// <summary>
        /// KeyToK indexes prime by j modulo nPr, so prime must hold at least nPr entries.
        /// </summary>
        public static Int32 nPr = 6;  // Number of prime numbers used
        public static Int32 nPr_1 = 5;  // nPr - 1
    }
}
