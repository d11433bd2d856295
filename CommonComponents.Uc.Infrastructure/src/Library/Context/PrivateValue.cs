using CommonComponents.Uc.Infrastructure.Library.Services;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Library;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

using CommonComponents.Shared;

using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library.Context
{
    /// <summary>
    /// Holder of first level instance of class PrivateValue.
    /// This is a value holder for using in ObjectBuilders mechanism.
    /// Example: If we wont to store GUID value in some instance, we just
    /// add <see cref="PrivateValue{TItem}"/> as field.
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    public class PrivateValue<TItem>
    {
        // Holder of generic value.
        TItem itemValue;

        /// <summary>
        /// Constructor with the initial value.
        /// </summary>
        public PrivateValue(TItem value)
        {
            itemValue = value;
        }

        /// <summary>
        /// Resets/Return the value of current base item.
        /// </summary>
        public TItem Value
        {
            get { return this.itemValue; }
            set { this.itemValue = value; }
        }

    }// End PrivateValue<TItem>.
}
