/*
 * Runs an in-memory query over a collection of data items, using the filters, sort orders and
 * optional record limit given at construction. GetData builds one LINQ query that filters, then
 * sorts, then takes at most the limit. Each filter adds its own Where, so an item stays only if it
 * passes all of them. Each comparison, null check or membership test is built as an expression
 * tree, compiled to a delegate and called from that Where. The built query is cached in _query on
 * first use, so filter values are fixed then, and each later GetData call runs the same query over
 * the collection again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Properties;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;

namespace GARVANEX.ThesAccess
{
    public sealed class ChunkData
    {
        /// <summary>
        /// Passes a null limit, so every matching item is returned.
        /// </summary>
        public ChunkData(ICollection<IDataItem> data, IEnumerable<IFilter> filters, IEnumerable<ISortOrder> sorts)
            : this(data, filters, sorts, null)
        { }

        /// <summary>
        /// Keeps references to the caller's collection and sequences as given; nothing is evaluated
        /// until GetData is called.
        /// </summary>
        public ChunkData(ICollection<IDataItem> data, IEnumerable<IFilter> filters, IEnumerable<ISortOrder> sorts, int? maxRecords)
        {

            // Only a negative limit fails here; 0 passes and is later treated by CreateQuery as no
            // limit, the same as null.
            if (maxRecords.HasValue && maxRecords.Value < 0)
            {
                throw new ArgumentException(string.Format("Значение параметра «Максимальное количество записей, которое требуется вернуть» должно быть больше нуля (указанное значение «{0}»).", maxRecords.Value), "maxRecords");
            }

            _data = data;
            _filters = filters;
            _sorts = sorts;
            _maxRecords = maxRecords;

        }

        // Методы - Открытый
        public List<IDataItem> GetData()
        {
            // A null or empty collection returns a new empty list before any query is built. This
            // also keeps AddInFilter from calling First on an empty collection, which would throw.
            if (_data == null || _data.Count == 0)
            {
                return new List<IDataItem>();
            }

            // ToList runs the cached query now, so each call returns a new list of the items that
            // pass at the moment of the call.
            return Query.ToList();
        }

        //Формирует линк-запрос IQueryable из AL1 запроса
        private IQueryable<IDataItem> CreateQuery()
        {
            // The order filter, sort, Take matters: the limit applies to the sorted matches. With
            // a limit of 2 and matching values 7, 3, 5 sorted ascending, the result is 3 and 5;
            // taking before sorting would keep 7 and 3.
            IQueryable<IDataItem> query = _data.AsQueryable();

            //Фильтрация
            query = Filtering(query);
            //Упорядочивание 
            query = Sorting(query);

            //проверим для запроса данных ограничений
            if (!_maxRecords.HasValue || _maxRecords.Value == 0)
            {
                // Null or 0 means no limit, so the whole filtered and sorted sequence is returned.
                return query;
            }
            //Создаем объект запроса
            return query.Take(_maxRecords.Value);
        }

        // Методы - Private

        //Фильтрует записи в линк-запросе        
        private IQueryable<IDataItem> Filtering(IQueryable<IDataItem> query)
        {
            if (_filters == null || _filters.Count() == 0)
            {
                return query;
            }

            // Filters combine with AND in the order given, because each one wraps the query built
            // by the ones before it.
            foreach (IFilter filter in _filters)
            {
                // Null entries are skipped instead of failing the build.
                if (filter == null)
                {
                    continue;
                }
                //формируем в зависимости от условия в линк-запросе
                switch (filter.Condition)
                {
                    // None adds no condition, so such a filter lets every item through.
                    case ConditionType.None:
                        {
                            break;
                        }
                    case ConditionType.In:
                        {
                            query = AddInFilter(query, filter);

                            break;
                        }
                    case ConditionType.IsNull:
                        {
                            query = AddCompareNullValueFilter(query, filter, NullInspectionType.IsNull);

                            break;
                        }
                    case ConditionType.IsNotNull:
                        {
                            query = AddCompareNullValueFilter(query, filter, NullInspectionType.IsNotNull);

                            break;
                        }
                    // All six equality and ordering comparisons share one builder; the condition
                    // is passed on to CompareValue.Compare, which decides the result for each
                    // item.
                    case ConditionType.Equals:
                    case ConditionType.NotEqualsTo:
                    case ConditionType.LessThan:
                    case ConditionType.LessThanEqualTo:
                    case ConditionType.GreaterThan:
                    case ConditionType.GreaterThanEqualTo:
                        {
                            query = AddCompareFilter(query, filter);

                            break;
                        }
                    // Any condition not handled above stops the whole query build with an
                    // exception.
                    default:
                        {
                            throw new InvalidOperationException(string.Format("Значение «{1}» перечислимого типа «{0}» не обрабатывается.",
                                typeof(ConditionType).FullName, filter.Condition));
                        }
                }
            }
            return query;
        }

        /// <summary>
        /// Builds item =&gt; CompareValue.Compare(Utils.GetDataItemValue(item, PropertyName,
        /// ValueType), Condition, filterValue, ValueType). filterValue is converted from the filter
        /// once, here, not per item. For example, a GreaterThan filter with value 10 keeps the
        /// items whose property value Compare judges greater than 10.
        /// </summary>
        private IQueryable<IDataItem> AddCompareFilter(IQueryable<IDataItem> query, IFilter filter)
        {
            // создаем выражения для проверки условия сравнения
            ParameterExpression p = Expression.Parameter(typeof(IDataItem), "dataItem");
            ConstantExpression filterExpr = Expression.Constant(filter, typeof(IFilter));
            //Получим приводим объект к нужному типу
            ConstantExpression filterValueExpr = Expression.Constant(
                Utils.GetFilterValue(filter.ValueType, filter), typeof(object));

            ConstantExpression propExpression = Expression.Constant(filter.PropertyName, typeof(string));
            ConstantExpression valueExpression = Expression.Constant(filter.ValueType, typeof(string));
            ConstantExpression operatorExpr = Expression.Constant(filter.Condition, typeof(ConditionType));

            // Finds the non-public static overload taking (IDataItem, string, string) by name and
            // signature. If no such method exists, GetMethod returns null and Expression.Call
            // throws, so the lookup must match Utils.GetDataItemValue exactly.
            MethodInfo methodGetDataItemValue = typeof(Utils).GetMethod(
                "GetDataItemValue",
                (BindingFlags.NonPublic | BindingFlags.Static),
                null,
                new Type[] { typeof(IDataItem), typeof(string), typeof(string) },
                null);

            // The item parameter p is the only argument that varies; the property name and value
            // type are constants taken from the filter.
            MethodCallExpression dataItemExpr = Expression.Call(
                        methodGetDataItemValue, new Expression[] { p, propExpression, valueExpression });

            // метод, выполняющий сравнение 
            MethodInfo cmpOperationMethod = typeof(CompareValue).GetMethod(
                "Compare",
                (BindingFlags.Public | BindingFlags.Static),
                null,
                new Type[] { typeof(object), typeof(ConditionType), typeof(object), typeof(string) },
                null);

            //вызов метода сравнения
            MethodCallExpression cmpExpr = Expression.Call(cmpOperationMethod, new Expression[] { dataItemExpr, operatorExpr, filterValueExpr, valueExpression });
            // объявляем лямбда выражение     

            Expression<Func<IDataItem, bool>> cmpDataItem = Expression.Lambda<Func<IDataItem, bool>>(cmpExpr, new ParameterExpression[] { p });

            // Compiling once per filter gives one delegate that is reused for every item.
            Func<IDataItem, bool> func = cmpDataItem.Compile();

            // The outer lambda only invokes the compiled delegate. This works because the source
            // is an in-memory queryable, which runs the expression as ordinary code.
            return query.Where(x => func(x));
        }

        /// <summary>
        /// Builds item =&gt; GetDataItemValue(item, PropertyName, ValueType) == null, or != null.
        /// Both operands are typed as object, so the test is reference equality with null.
        /// </summary>
        private IQueryable<IDataItem> AddCompareNullValueFilter(IQueryable<IDataItem> query, IFilter filter, NullInspectionType nullInspectionType)
        {

            ParameterExpression p = Expression.Parameter(typeof(IDataItem), "dataItem");
            ConstantExpression filterExpr = Expression.Constant(filter, typeof(IFilter));
            //Получим приводим объект к нужному типу
            ConstantExpression filterValueExpr = Expression.Constant(
                Utils.GetFilterValue(filter.ValueType, filter), typeof(object));

            ConstantExpression filterPropExpr = Expression.Constant(filter.PropertyName, typeof(string));
            ConstantExpression filterValueTypeExpr = Expression.Constant(filter.ValueType, typeof(string));
            ConstantExpression operatorExpr = Expression.Constant(filter.Condition, typeof(ConditionType));

            MethodInfo methodGetDataItemValue = typeof(Utils).GetMethod(
                "GetDataItemValue",
                (BindingFlags.NonPublic | BindingFlags.Static),
                null,
                new Type[] { typeof(IDataItem), typeof(string), typeof(string) },
                null);

            MethodCallExpression dataItemExpr = Expression.Call(
                        methodGetDataItemValue, new Expression[] { p, filterPropExpr, filterValueTypeExpr });

            BinaryExpression cmpExpression = null;

            // IsNull keeps the items whose looked-up value is null, and IsNotNull keeps the
            // others.
            switch (nullInspectionType)
            {
                case NullInspectionType.IsNull:
                    {
                        cmpExpression = Expression.Equal(dataItemExpr, Expression.Constant(null, typeof(object)));

                        break;
                    }
                case NullInspectionType.IsNotNull:
                    {
                        cmpExpression = Expression.NotEqual(dataItemExpr, Expression.Constant(null, typeof(object)));

                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException(string.Format("Значение «{1}» перечислимого типа «{0}» не обрабатывается.",
                            typeof(NullInspectionType).FullName, nullInspectionType));
                    }
            }

            Expression<Func<IDataItem, bool>> compareNullItem = Expression.Lambda<Func<IDataItem, bool>>(
                cmpExpression, new ParameterExpression[] { p });

            Func<IDataItem, bool> func = compareNullItem.Compile();

            return query.Where(x => func(x));

        }

        /// <summary>
        /// Builds item =&gt; IsContains(GetDataItemValue(item, PropertyName, typeName), values),
        /// where values is an object array filled from the filter's enumerable when the query is
        /// built.
        /// </summary>
        private IQueryable<IDataItem> AddInFilter(IQueryable<IDataItem> query, IFilter filter)
        {
            // The property's value type comes from the first item's property description, not from
            // the filter, so every item is assumed to describe this property with the same type.
            // The collection must not be empty; GetData ensures that.
            IDataItem t = _data.First();
            Type sourceType = Utils.ConvertTypeDescriptionToTypeObject(t.PropertyLists[filter.PropertyName].ValueType);
            List<Expression> arrValue = new List<Expression>();

            // The filter's value is read as an IEnumerable and copied element by element into
            // constants, so later changes to that sequence do not reach the built query.
            IEnumerable enumerable = Utils.GetFilterValue<IEnumerable>(filter);            

            IEnumerator enumerator = enumerable.GetEnumerator();
            
            while (enumerator.MoveNext())
            {
                arrValue.Add(Expression.Constant(enumerator.Current, typeof(object)));
            }
            
            // An empty source gives an empty array, and then no item passes.
            NewArrayExpression filterValuesExpr = Expression.NewArrayInit(typeof(object), arrValue);
            // создаем выражения для проверки условия привадлежности
            ParameterExpression p = Expression.Parameter(typeof(IDataItem), "dataItem");
            ConstantExpression filterExpr = Expression.Constant(filter, typeof(IFilter));
            //Получим приводим объект к нужному типу
            ConstantExpression filterNameExpr = Expression.Constant(sourceType.FullName, typeof(string));

            ConstantExpression filterPropExpr = Expression.Constant(filter.PropertyName, typeof(string));
            ConstantExpression operatorExpr = Expression.Constant(filter.Condition, typeof(ConditionType));

            MethodInfo methodGetDataItemValue = typeof(Utils).GetMethod(
                "GetDataItemValue",
                (BindingFlags.NonPublic | BindingFlags.Static),
                null,
                new Type[] { typeof(IDataItem), typeof(string), typeof(string) },
                null);

            // Unlike the compare filter, the type string here is the full name of the resolved
            // Type, for example System.Int32 for an int property.
            MethodCallExpression dataItemExpr = Expression.Call(
                        methodGetDataItemValue, new Expression[] { p, filterPropExpr, filterNameExpr });
            // метод, выполняющий сравнение 
            MethodInfo cmpOperationMethod = this.GetType().GetMethod(
                "IsContains",
                (BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance),
                null,
                new Type[] { typeof(object), typeof(object[]) },
                null);
            //вызов метода сравнения
            MethodCallExpression cmpExpr = Expression.Call(cmpOperationMethod, new Expression[] { dataItemExpr, filterValuesExpr });
            // объявляем лямбда выражение     
            Expression<Func<IDataItem, bool>> cmpDataItem = Expression.Lambda<Func<IDataItem, bool>>(cmpExpr, new ParameterExpression[] { p });

            Func<IDataItem, bool> func = cmpDataItem.Compile();

            return query.Where(x => func(x));
        }

        /// <summary>
        /// Membership uses the default equality of the boxed values, so both type and value must
        /// match: a boxed int 5 matches an int 5 in the array, but a boxed long 5 does not.
        /// AddInFilter finds this method by reflection, by name and by the signature (object,
        /// object[]), so renaming it or changing its parameters breaks that lookup.
        /// </summary>
        private static bool IsContains(object val, object[] arrVal)
        {
            return arrVal.AsEnumerable<object>().Contains(val);
        }

        //Упорядочивает записи в линк-запросе        
        private IQueryable<IDataItem> Sorting(IQueryable<IDataItem> query)
        {
            // With no sort orders, the query keeps the order in which the collection yields its
            // items.
            if (_sorts == null || _sorts.Count() == 0)
            {
                return query;
            }
            // The first sort key uses OrderBy and each later key uses ThenBy, so later keys break
            // ties of the earlier ones.
            IOrderedQueryable<IDataItem> ordered = null;
            // Each foreach iteration has its own sort variable, so the lambdas below keep their
            // own key even though the query runs later.
            foreach (ISortOrder sort in _sorts)
            {
                // Skipped entries do not take the OrderBy position, so the next valid entry
                // becomes the primary key.
                if (sort == null || String.IsNullOrEmpty(sort.PropertyName))
                {
                    continue;
                }
                //упорядочиваем  в зависимости от параметров сортировки
                switch (sort.Direction)
                {
                    // None adds no key; a later Ascending or Descending entry still becomes the
                    // primary key if none came before it.
                    case SortOrderDirection.None:
                        {
                            break;
                        }
                    case SortOrderDirection.Ascending:
                        {
                            // Keys are the looked-up values typed as object and compared by the
                            // default comparer, so the values of one property must be comparable
                            // with one another. Each item's own property description supplies the
                            // value type.
                            ordered = ordered == null
                                ? query.OrderBy(p => Utils.GetDataItemValue(p, sort.PropertyName,
                                    p.PropertyLists[sort.PropertyName].ValueType))
                                : ordered.ThenBy(p => Utils.GetDataItemValue(p, sort.PropertyName,
                                    p.PropertyLists[sort.PropertyName].ValueType));
                            // Keeping query equal to the ordered sequence lets the method return
                            // query however the loop ends, even when only skipped or None entries
                            // follow.
                            query = ordered;
                            break;
                        }
                    case SortOrderDirection.Descending:
                        {
                            ordered = ordered == null
                                ? query.OrderByDescending(p => Utils.GetDataItemValue(p, sort.PropertyName,
                                    p.PropertyLists[sort.PropertyName].ValueType))
                                : ordered.ThenByDescending(p => Utils.GetDataItemValue(p, sort.PropertyName,
                                    p.PropertyLists[sort.PropertyName].ValueType));
                            query = ordered;
                            break;
                        }
                    default:
                        {
                            // An unknown direction stops the build with an exception.
                            throw new InvalidOperationException(string.Format("Значение «{1}» перечислимого типа «{0}» не обрабатывается.",
                            typeof(SortOrderDirection).FullName, sort.Direction));
                        }
                }
            }
            return query;
        }

        // Свойства - Доступ - Закрытое

        private IEnumerable<IDataItem> Query
        {
            // The query is built on the first read and cached, so later GetData calls reuse it
            // instead of rebuilding the expression trees and compiling the delegates again.
            get
            {
                //Создаем фильтр для линка
                if (_query != null)
                {
                    return _query;
                }

                _query = CreateQuery();

                return _query;
            }
        }

        // Поля - Закрытое

        private ICollection<IDataItem> _data;
        private IEnumerable<IFilter> _filters;
        private IEnumerable<ISortOrder> _sorts;
        /// <summary>
        /// Cache for the built query; it is null until Query is first read and is never reset.
        /// </summary>
        private IQueryable<IDataItem> _query;
        /// <summary>
        /// Null or 0 means no limit; the constructor rejects negative values.
        /// </summary>
        private int? _maxRecords = null;

        /// <summary>
        /// Selects which of the two null comparisons AddCompareNullValueFilter builds.
        /// </summary>
        private enum NullInspectionType
        {
            IsNull, IsNotNull
        }
    }
}
