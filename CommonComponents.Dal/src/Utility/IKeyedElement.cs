namespace CommonComponents.Dal.Utility
{
    /// <summary>
    /// A configuration element that names the key it is kept under in its collection.
    /// </summary>
    public interface IKeyedElement<T>
    {
        T GetKey();
    }
}
