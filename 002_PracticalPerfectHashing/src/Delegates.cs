namespace PracticalPerfectHashing
{
    // compare two int

    // used by Glist.cs
    public delegate bool EqualityFunc(object obj1, object obj2);

    // convert an int to a string
    // used by Glist.cs
    public delegate string ToStringFunc(object obj);
}
