/*
 * Translates in both directions between one business type and one service type, choosing the
 * direction from the requested target type and handing the work to the two abstract conversions a
 * subclass supplies.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.EntityTranslators
{
    public abstract class EntityMapperTranslator<TBusinessEntity, TServiceEntity> :
        BaseTranslator {

        protected abstract TServiceEntity BusinessToService(IEntityTranslatorService service, TBusinessEntity value);
        protected abstract TBusinessEntity ServiceToBusiness(IEntityTranslatorService service, TServiceEntity value);

        #region IEntityTranslator members

        public override bool CanTranslate(Type targetType, Type sourceType) {
            // The types must match exactly; a subclass of either type, given as target or source,
            // gets false.
            return ((targetType == typeof(TBusinessEntity) && sourceType == typeof(TServiceEntity)) ||
                    (targetType == typeof(TServiceEntity) && sourceType == typeof(TBusinessEntity)));
        }
        public override object Translate(IEntityTranslatorService service, Type targetType, object source) {
            // Only the target type picks the branch. With TBusinessEntity = A and TServiceEntity =
            // B, target A calls ServiceToBusiness on the source cast to B, and a source of another
            // type throws InvalidCastException. If both type arguments are the same type, the
            // first branch always wins.
            if (targetType == typeof(TBusinessEntity))
                return (ServiceToBusiness(service, (TServiceEntity)source));
            else if (targetType == typeof(TServiceEntity))
                return (BusinessToService(service, (TBusinessEntity)source));
            else
                throw new EntityTranslatorException();

        }
        #endregion
    }
}
