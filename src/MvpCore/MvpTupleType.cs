namespace MvpCore
{
    /// <summary>
    /// Type of the values held by a tuple store.
    /// </summary>
    public enum MvpTupleType
    {
        EMPTY,
        INTEGER,
        LONG,
        DOUBLE,
        STRING,
        MIXED
    }
}
