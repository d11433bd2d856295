/*
 * Base for entity translators: a subclass supplies the Type-based CanTranslate and Translate, and
 * the generic pair here turns a call such as Translate<T>(service, source) into Translate(service,
 * typeof(T), source), followed by a cast of the result.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Interface;

namespace CommonComponents.Uc.Infrastructure.Library.EntityTranslators {
    public abstract class BaseTranslator : IEntityTranslator {

        #region IEntityTranslator members
        public abstract bool CanTranslate(Type targetType, Type sourceType);
        public abstract object Translate(IEntityTranslatorService service, Type targetType, object source);
        #endregion

        #region T/T members
        public bool CanTranslate<TTarget, TSource>() {
            return (CanTranslate(typeof(TTarget), typeof(TSource)));
        }
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source) {
            // The cast throws InvalidCastException if the result is not a TTarget; for a
            // value-type TTarget, a null result fails on unboxing.
            return ((TTarget)Translate(service, typeof(TTarget), source));
        }
        #endregion
    }
}
