using CommonComponents.Shared;
using IPolicy = CommonComponents.Shared.IPolicy;
using IPolicyContainer = CommonComponents.Shared.IPolicyContainer;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{

    /// <summary>
    /// Validator for <see cref="IDefaultOptionItem"/>
    /// </summary>
    /// <typeparam name="TNewValue">Value to validate type</typeparam>
    /// <param name="defaultItem">Instance of item to validate</param>
    /// <param name="inValue">New value</param>
    /// <param name="message">Message if validation failed</param>
    /// <returns></returns>
    public delegate bool Validator<TNewValue>(IDefaultOptionItem defaultItem, TNewValue inValue, out string message);

    /// <summary>
    /// Base interface for optional items
    /// </summary>
    public interface IDefaultOptionItem : IDataContextItem, IPolicy
    {
        /// <summary>
        /// Communication framework key for window caption
        /// </summary>
        string UfName { get; }

        /// <summary>
        /// Text description of this item
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Policies for unified client items
        /// </summary>
        IPolicyContainer Policy { get; }

        /// <summary>
        /// Visual editor settings
        /// </summary>
        OptionEditorSettings EditorSettings { get; }

        /// <summary>
        /// Serializer for item value to store in option config file
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        string Serializer(IDataContextItem item);

        /// <summary>
        /// Deserializer for item value from option config file
        /// </summary>
        /// <param name="stringValue"></param>
        /// <returns></returns>
        IDataContextItem Deserializer(string stringValue);

        /// <summary>
        /// Check valid
        /// </summary>
        /// <param name="value"></param>
        /// <param name="message">Message for user</param>
        /// <returns>True if valid, otherwise False</returns>
        bool Validate(object value, out string message);

        /// <summary>
        /// Check valid
        /// </summary>
        /// <param name="stringValue"></param>
        /// <param name="message">Message for user</param>
        /// <returns>True if valid, otherwise False</returns>
        bool Validate(string stringValue, out string message);
    }
}
