using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Interface for internal use. Don't use it unless you work as a part of the Unified Client application developers team.
    /// 
    /// Interface for registering entity translator. Used by entity translator service.
    /// </summary>
    [LocalOnly]
    public interface IEntityTranslator
    {
        /// <summary>
        /// Checks whether this translator can translate source type into target type.
        /// </summary>
        /// <param name="targetType">Target type.</param>
        /// <param name="sourceType">Source type.</param>
        /// <returns>True if translator can translate source type into target type.</returns>
        bool CanTranslate(System.Type targetType, System.Type sourceType);

        /// <summary>
        /// Checks whether this translator can translate TSource into TTarget.
        /// </summary>
        /// <typeparam name="TTarget">Target type.</typeparam>
        /// <typeparam name="TSource">Source type.</typeparam>
        /// <returns>True if translator can translate source type into target type.</returns>
        bool CanTranslate<TTarget, TSource>();

        /// <summary>
        /// Translate source into the object of the type specified.
        /// </summary>
        /// <param name="service">Translator service.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="source">Source object.</param>
        /// <returns>Translated object.</returns>
        object Translate(IEntityTranslatorService service, System.Type targetType, object source);

        /// <summary>
        /// Translate source into the object of the type specified.
        /// </summary>
        /// <param name="service">Translator service.</param>
        /// <param name="source">Source object.</param>
        /// <typeparam name="TTarget">Target type.</typeparam>
        /// <returns></returns>
        TTarget Translate<TTarget>(IEntityTranslatorService service, object source);
    }
}
