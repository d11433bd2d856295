/*
 * Checks a request against the fields of a classifier before the request is run. Subclasses report
 * whether a field exists and what Type it has. Validate uses those answers to check the filters,
 * then the sort fields, then the fetch fields. A part is checked only when the request has at
 * least one entry of that kind. The first problem found stops validation with an exception whose
 * message names the field and, for missing fields, the classifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.ThesAccess;
using System.Collections;
using GARVANEX.ThesAccess.Properties;

namespace GARVANEX.ThesAccess.ValidateRequests
{
    public abstract class ValidateRequest
    {        
        /// <summary>
        /// Set once by the constructor and never null after it.
        /// </summary>
        protected IRequest _request;

        /// <summary>
        /// Subclass hook that answers for a field name of the request's classifier;
        /// GetClassifierFieldType is called only after this returned true for the same name.
        /// </summary>
        protected abstract bool ExistsClassifierField(string propertyName);

        protected abstract Type GetClassifierFieldType(string propertyName);

        protected ValidateRequest(IRequest request)
        {

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            _request = request;
        }

        //Метод проверки правильности формирования запросов
        public void Validate()
        {
            //проверка фильтров запроса
            if (IsStateFiltersFieldsInRequest(_request))
            {
                // The order of the three checks decides which problem is reported when a request
                // has several.
                ValidateRequestFilters(_request.Filters);
            }
            //проверка полей для сортировки выборки
            if (IsStateSortsFieldsInRequest(_request))
            {
                ValidateRequestSortFields(_request.Sorts);
            }
            //проверка вернуть значений
            if (IsStateFetchFieldsInRequest(_request))
            {
                ValidateRequestFetchFields(_request.FetchFields);
            }
        }

        //Проверим определены ли параметры сортировки в запросе
        private bool IsStateSortsFieldsInRequest(IRequest request)
        {
            return (request.Sorts != null && request.Sorts.Count() > 0);
        }

        //Проверим определены ли параметры полученных полей в запросе
        private bool IsStateFetchFieldsInRequest(IRequest request)
        {
            return (request.FetchFields != null && request.FetchFields.Count() > 0);
        }

        //Проверим определены ли фильтры в запросе
        private bool IsStateFiltersFieldsInRequest(IRequest request)
        {
            return (request.Filters != null && request.Filters.Count() > 0);
        }

        // Методы private

        //Проверим правильность формирования фильтров запроса
        private void ValidateRequestFilters(IEnumerable<IFilter> filters)
        {
            if (filters == null || filters.Count() == 0)
            {
                throw new ArgumentNullException("filters", Resource.FilterRequired);
            }

            // For each filter, the field must exist, its type must be one the provider supports,
            // and the filter value must fit that type.
            foreach (IFilter filter in filters)
            {
                //Получаем имя поля для фильтра
                if (!ExistsClassifierField(filter.PropertyName))
                {
                    throw new InvalidOperationException(string.Format(
                        Resource.uniClassifierFieldNotFound, filter.PropertyName, _request.ClassifierName));
                }
                //Проверим типы

                //Получим тип поля из описания классификатора
                Type sourceType = GetClassifierFieldType(filter.PropertyName);
                // The support check and the comparisons below use the short type name, such as
                // Int32, not the full name.
                if(!Utils.IsValidUniProviderType(sourceType.Name))
                {
                    throw new InvalidOperationException(string.Format(Resource.TypeNotSupported, sourceType.Name, filter.PropertyName, Utils.GetSupportedUniProviderTypes()));
                }

                // For In, the value must cast to IEnumerable and be non-empty. The runtime type
                // name of its first element must match the field type by Utils.TypesEqual; later
                // elements are not examined here.
                if (ConditionType.In == filter.Condition)
                {
                    if (!Utils.IsFilterCastPossible<IEnumerable>(filter))
                    {
                        throw new InvalidOperationException(string.Format(
                            Resource.InvalidCastOccured, filter.PropertyName, "IEnumerable"));
                    }

                    //получим перечисление
                    IEnumerable filterEnumerable = Utils.GetFilterValue<IEnumerable>(filter);
                    
                    // The enumerator is advanced once: if there is no element, no value was set,
                    // and that is an error.
                    IEnumerator enumerator = filterEnumerable.GetEnumerator();
                    //проверим хоть один элемент добавлен
                    if (!enumerator.MoveNext())
                    {
                        throw new InvalidOperationException(string.Format(
                            Resource.FilterValueNotSet, filter.PropertyName));
                    }
                    string valueType = enumerator.Current.GetType().Name;
                    if (!Utils.TypesEqual(sourceType.Name, valueType))
                    {
                        throw new InvalidOperationException(string.Format(
                            Resource.InvalidEnumerableElemetType, valueType, sourceType.Name));
                    }
                }
                else
                {
                    //Проверяем возможно преоброзовать объект из фильтра в объект указанного типа
                    if (!Utils.TryFilterCast(sourceType, filter))
                    {
                        // Every other condition, IsNull and None included, needs the filter value
                        // to be convertible to the field type by Utils.TryFilterCast.
                        throw new InvalidOperationException(string.Format(Resource.InvalidCastOccured, filter.PropertyName, sourceType.Name));
                    }
                }

            }

        }

        //Проверим правильность формирования полей для возвращения
        private void ValidateRequestFetchFields(IEnumerable<string> fields)
        {
            // Each requested fetch field must exist in the classifier; its type is not checked.
            foreach (string field in fields)
            {
                //Получаем имя поля для фильтра
                if (!ExistsClassifierField(field))
                {
                    throw new InvalidOperationException(string.Format(
                        "Отсутсвует описание поля «{0}» для классификатора «{1}».", field, _request.ClassifierName));
                }
            }
        }

        //Проверим правильность формирования полей для сортировки
        private void ValidateRequestSortFields(IEnumerable<ISortOrder> sorts)
        {
            // Sort entries are checked only for the existence of their field; the direction is not
            // validated here.
            foreach (ISortOrder sort in sorts)
            {            
                //Получаем имя поля для фильтра
                if (!ExistsClassifierField(sort.PropertyName))
                {
                    throw new InvalidOperationException(string.Format(
                        "Отсутсвует описание поля «{0}» для классификатора «{1}».", sort.PropertyName, _request.ClassifierName));
                }                
            }

        }
    }
}
