/*
 * Holds three mutable ints, I, R and P. The copy constructor copies all three into a separate
 * object, so Store's snapshot keeps the old values while it rewrites the original header.
 */
namespace PracticalPerfectHashing
{
    public class HeaderElement
    {
        private int i;
        private int r;
        private int p;
        public HeaderElement(int _i, int _r, int _p)
        {
            i = _i;
            r = _r;
            p = _p;
        }
        public HeaderElement(HeaderElement hdrElem)
        {
            i = hdrElem.I;
            r = hdrElem.R;
            p = hdrElem.P;
        }
        public int I
        {
            get { return i; }
            set { i = value; }
        }
        public int R
        {
            get { return r; }
            set { r = value; }
        }
        public int P
        {
            get { return p; }
            set { p = value; }
        }
    }

}
