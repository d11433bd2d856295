using System;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for the management of translation of the one type into the other.
    /// </summary>
    [LocalOnly]
    public interface IEntityTranslatorService
    {
        /// <summary>
        /// Determine whether a specified type can be marshaled to another type.
        /// </summary>
        /// <param name="targetType">Target type.</param>
        /// <param name="sourceType">The type to check for marshaling.</param>
        /// <returns>True if the specified type can be marshaled to another, otherwise false.</returns>
        bool CanTranslate(Type targetType, Type sourceType);

        /// <summary>
        /// Determine whether a specified type can be marshaled to another type.
        /// </summary>
        /// <typeparam name="TTarget">Target type.</typeparam>
        /// <typeparam name="TSource">The type to check for marshaling.</typeparam>
        /// <returns>True if the specified type can be marshaled to another, otherwise false.</returns>
        bool CanTranslate<TTarget, TSource>();

        /// <summary>
        /// Marshal result object into type specified.
        /// </summary>
        /// <param name="targetType">Target type.</param>
        /// <param name="source">Result object to translate.</param>
        /// <returns>The translated object from result object.</returns>
        object Translate(Type targetType, object source);

        /// <summary>
        /// Marshal result object into type specified.
        /// </summary>
        /// <typeparam name="TTarget">Target type.</typeparam>
        /// <param name="source"></param>
        /// <returns>The translated object from result object.</returns>
        TTarget Translate<TTarget>(object source);

        /// <summary>
        /// Register type translator.
        /// </summary>
        /// <param name="translator">Translator instance.</param>
        void RegisterEntityTranslator(IEntityTranslator translator);

        /// <summary>
        /// Remove already registered type translator.
        /// </summary>
        /// <param name="translator">Translator instance.</param>
        void RemoveEntityTranslator(IEntityTranslator translator);
    }
}
