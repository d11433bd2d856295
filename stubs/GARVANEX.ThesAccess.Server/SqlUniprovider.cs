// Stand-in for the classifier server ("SqlUniprovider"): IUniProvider, published through the Communication layer by
// the host that loads this assembly's types. It reads the classifier's table, named by the host configuration's
// SqlUniproviderSection, from the SQLite file of its connection string, with the request's filters as parameters,
// its sorts and its record limit, and answers the serialized List<IDataItem> the client expects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.Communication;
using CommonComponents.ThesAccess;
using GARVANEX.Common.DB;
using GARVANEX.ThesAccess.Config.SqlUniprovider;
using GARVANEX.ThesAccess.Properties;
using Mono.Data.Sqlite;

namespace GARVANEX.ThesAccess.Server
{
	[CommunicationService(ServiceInstanceMode.Singleton)]
	[CommunicationContract(typeof(IUniProvider))]
	public class SqlUniprovider : IUniProvider
	{
		public bool Exist(byte[] request, string namedConfig)
		{
			return Read((IRequest)SerializeHelper.Deserialize(request), namedConfig, 1).Count > 0;
		}

		public byte[] LookUp(byte[] request, string namedConfig)
		{
			var data = (IRequest)SerializeHelper.Deserialize(request);
			return SerializeHelper.Serialize(Read(data, namedConfig, data.MaxRecordCount));
		}

		static List<IDataItem> Read(IRequest request, string namedConfig, int limit)
		{
			SqlUniproviderClassifierElement classifier = SqlUniproviderSection.GetProviderElement(null, namedConfig).Classifiers[request.ClassifierName];
			if (classifier == null)
				throw new InvalidOperationException(string.Format(Resource.uniClassifierNotFound, request.ClassifierName));
			if (classifier.SourceType != SqlProviderClassifierSourceType.TableOrView)
				throw new NotSupportedException("SQLite has no stored procedures: classifier \"" + classifier.Name + "\" must read a table.");
			var properties = classifier.ClassifierProperties.Cast<SqlUniproviderClassifierPropertyElement>().ToList();
			Func<string, string> column = name =>
			{
				if (!properties.Any(p => p.Name == name))
					throw new InvalidOperationException(string.Format(Resource.uniClassifierFieldNotFound, name, classifier.Name));
				return "\"" + name + "\"";
			};

			var connectionString = new SqliteConnectionStringBuilder(DBHelper.GetConnectionString(classifier.ConnectionAlias));
			connectionString.DataSource = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, connectionString.DataSource);
			using (var connection = new SqliteConnection(connectionString.ConnectionString))
			using (SqliteCommand command = connection.CreateCommand())
			{
				Func<object, string> parameter = value =>
				{
					string name = "@p" + command.Parameters.Count;
					command.Parameters.Add(new SqliteParameter(name, value));
					return name;
				};
				var where = new List<string>();
				foreach (IFilter filter in request.Filters ?? new IFilter[0])
				{
					string sql = column(filter.PropertyName) + " " + Utils.ConvertToSqlOperator(filter.Condition);
					if (filter.Condition == ConditionType.In)
						sql += " (" + string.Join(", ", Utils.GetFilterValue<IEnumerable>(filter).Cast<object>().Select(parameter)) + ")";
					else if (filter.Condition != ConditionType.IsNull && filter.Condition != ConditionType.IsNotNull)
						sql += " " + parameter(Utils.GetFilterValue(filter.ValueType, filter));
					where.Add(sql);
				}
				var orderBy = (request.Sorts ?? new ISortOrder[0]).Where(s => s.Direction != SortOrderDirection.None)
					.Select(s => column(s.PropertyName) + (s.Direction == SortOrderDirection.Desc ? " DESC" : " ASC")).ToList();

				command.CommandText = "SELECT rowid, " + string.Join(", ", properties.Select(p => column(p.Name))) + " FROM \"" + classifier.Source + "\""
					+ (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "")
					+ (orderBy.Count > 0 ? " ORDER BY " + string.Join(", ", orderBy) : "")
					+ (limit > 0 ? " LIMIT " + parameter(limit) : "");
				connection.Open();
				var result = new List<IDataItem>();
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var item = new DataItem { ID = reader.GetInt64(0) };
						for (int i = 0; i < properties.Count; i++)
							item.PropertyLists.Add(properties[i].Name, Utils.CreateNewProperty(properties[i].Name, properties[i].Type, reader.GetValue(i + 1)));
						result.Add(item);
					}
				}
				return result;
			}
		}
	}
}
