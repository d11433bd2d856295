namespace GARVANEX.Common.Configuration
{
    /// <summary>
    /// A method that will try parsing a value of the specified type.
    /// This method has the same signature and have the same role as
    /// Int32.TryParse, Int64.TryParse, Single.TryParse, etc .NET methods.
    /// </summary>
    public delegate bool TryParseFunc<T>(string s, out T result);
}
