/*
 * Keeps translators in registration order and searches from the end, so a later registration
 * shadows an earlier one for the same pair of types. Translate picks a translator by the runtime
 * type of the source and hands itself to it, so the translator can translate nested objects
 * through the same service.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Translates entities through the registered translators; the one registered last wins.
    /// </summary>
    public class EntityTranslatorService : IEntityTranslatorService
    {
        private readonly List<IEntityTranslator> translators = new List<IEntityTranslator>();

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // True when some registered translator accepts the pair; the generic form only passes
            // the two types through.
            return Find(targetType, sourceType) != null;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(Type targetType, object source)
        {
            if (targetType == null)
                throw new ArgumentNullException("targetType");
            if (source == null)
                throw new ArgumentNullException("source");
            // The lookup uses the object's runtime type, not any declared type of the caller's
            // variable.
            IEntityTranslator translator = Find(targetType, source.GetType());
            if (translator == null)
                throw new EntityTranslatorException(string.Format("No translator from [{0}] to [{1}].", source.GetType(), targetType));
            return translator.Translate(this, targetType, source);
        }

        public TTarget Translate<TTarget>(object source)
        {
            // The cast throws InvalidCastException if the translator returns an object that is not
            // a TTarget.
            return (TTarget)Translate(typeof(TTarget), source);
        }

        public void RegisterEntityTranslator(IEntityTranslator translator)
        {
            if (translator == null)
                throw new ArgumentNullException("translator");
            translators.Add(translator);
        }

        public void RemoveEntityTranslator(IEntityTranslator translator)
        {
            // Removes only the first matching occurrence, so a translator registered twice stays
            // registered once; removing an absent translator does nothing.
            translators.Remove(translator);
        }

        private IEntityTranslator Find(Type targetType, Type sourceType)
        {
            return translators.FindLast(t => t.CanTranslate(targetType, sourceType));
        }
    }
}
