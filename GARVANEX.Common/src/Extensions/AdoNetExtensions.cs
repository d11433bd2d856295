using System.Data;
using System.Data.SqlClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using GARVANEX.Common.Utils;
using System.Data.Metadata.Edm;

namespace GARVANEX.Common.Extensions
{
    /// <summary>
    /// Расширения для работы с компонентами ADO.NET
    /// </summary>
    public static class AdoNetExtensions
    {
        /// <summary>
        /// Returns null instead of throwing when the view has no row for the key; the view must
        /// already be sorted on the key column, since DataView.Find searches by its sort.
        /// </summary>
        public static DataRow FindRow(this DataView view, object key)
        {
            int index = view.Find(key);
            if (index < 0)
            {
                return null;
            }

            return view[index].Row;
        }

        /// <summary>
        /// Composite-key overload: the number and order of keys must match the view's sort columns.
        /// </summary>
        public static DataRow FindRow(this DataView view, params object[] keys)
        {
            int index = view.Find(keys);
            if (index < 0)
            {
                return null;
            }

            return view[index].Row;
        }

        public static SqlParameter SetDirection(this SqlParameter param, ParameterDirection direction)
        {
            param.Direction = direction;
            return param;
        }

        /// <summary>
        /// Возвращает единственный ключ сущности, на которую ссылается заданная еденичная ссылка
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entityReference">
        /// Единичная ссылка на ссылкуемую сущность
        /// </param>
        public static T GetSingleKey<T>(this EntityReference entityReference)
        {
            // The reference must already hold a key, for example after the entity was loaded or
            // its key was set.
            Check.Assert(entityReference.EntityKey != null);
            // Only single-column keys are allowed here; a composite key fails this check, not a
            // later cast.
            Check.Assert(entityReference.EntityKey.EntityKeyValues.Length == 1, () => "Ключ сущности является составным");
            // The cast unboxes the stored value, so T must be its exact type: an int key read as
            // long throws InvalidCastException.
            return (T)entityReference.EntityKey.EntityKeyValues[0].Value;
        }

        /// <summary>
        /// Возвращает имя набора сущностей, который содержит ObjectQuery
        /// </summary>
        /// <param name="query">
        /// ObjectQuery, содержащий сущности
        /// </param>
        public static string EntitySetName(this ObjectQuery query)
        {
            // Goes from the query's result type to its conceptual type, then to the entity set in
            // the default container with that element type.
            TypeUsage queryType = query.GetResultType();
            EntityType structuralType = (EntityType)queryType.EdmType;
            EntityType conceptualSpaceType = (EntityType)query.Context.MetadataWorkspace.GetEdmSpaceType(structuralType);
            EntityContainer container = query.Context.MetadataWorkspace.GetEntityContainer(query.Context.DefaultContainerName, DataSpace.CSpace);
            // Matches on the element type, walking up the base types so a query over a derived
            // type finds the set of its hierarchy.
            EntitySetBase set = null;
            for (EdmType type = conceptualSpaceType; set == null && type != null; type = type.BaseType)
            {
                EdmType current = type;
                set = container.BaseEntitySets.FirstOrDefault(es => es.ElementType == current);
            }
            // Gives a qualified name such as "Container.Orders", the form EntityKey expects.
            string entitySetName = query.Context.DefaultContainerName + "." + set.Name;
            return entitySetName;
        }

        /// <summary>
        /// Возвращает ключ сущности набора, содержащегося в ObjectQuery
        /// </summary>
        /// <param name="query">
        /// ObjectQuery, содержащий сущности
        /// </param>
        /// <param name="keyName">
        /// Имя ключа
        /// </param>
        /// <param name="keyValue">
        /// Значение ключа
        /// </param>
        public static EntityKey MakeEntityKey(this ObjectQuery query, string keyName, object keyValue)
        {
            // Builds a single-value key; composite keys need another EntityKey constructor.
            return new EntityKey(query.EntitySetName(), keyName, keyValue);
        }
    }
}
