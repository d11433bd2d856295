using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Makes data context items for a type known only at run time.
    /// </summary>
    public static class DataContextItemFactory
    {
        public static IDataContextItem CreateItem(string name, Type itemType)
        {
            if (itemType == null)
                throw new ArgumentNullException("itemType");
            return (IDataContextItem)Activator.CreateInstance(
                typeof(TypedDataContextItem<>).MakeGenericType(itemType), name);
        }
    }
}
