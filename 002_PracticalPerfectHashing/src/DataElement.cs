/*
 * Holds a key string with its Int64 label; both are set once in the constructor and exposed
 * read-only.
 */
using System;

namespace PracticalPerfectHashing
{
    public class DataElement
    {
        private Int64 k;
        private string key;
        public DataElement(Int64 _k, string _key)
        {
            k = _k;
            key = String.Copy(_key);
        }
        public Int64 K
        {
            get { return k; }
        }
        public string Key
        {
            get { return key; }
        }
    }
}
