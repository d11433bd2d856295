/*
 * Starts the DalService child host from its profile once per test class and runs each data-access
 * call inside that host's domain through DoCallBack. Each call leaves its outcome as a string in
 * the domain's "result" slot. The scenarios cover a typed resultset command, a wrapped
 * parameterised SqlCommand that returns a DataTable, a batch of two commands that returns a
 * DataSet, and the exception raised for a table that does not exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using CommonComponents.Dal;
using CommonComponents.Dal.Utility;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The console host's child host DalService over its own profile: the SQL Server stand-in on 127.0.0.1:42201 and
	/// the DAL module whose module "Demo" connects to it.
	/// </summary>
	public sealed class DalServiceHost : IDisposable
	{
		/// <summary>
		/// Domain of the started host, where every scenario callback runs.
		/// </summary>
		public readonly AppDomain Domain;
		readonly IHostEngineService engine;

		public DalServiceHost()
		{
			// Built with three initialization strategies and no activation strategies, plus the
			// logging strategy.
			engine = CommunicationHosts.Start("DalService", Path.Combine("Profiles", "DalService.config"), new[]
				{ typeof(CreateConfigurationSourceServiceStrategy), typeof(ApplyServicesConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) },
				new Type[0], typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
			Domain = engine.EngineSetup.HostDomain;
		}

		public void Dispose()
		{
			CommunicationHosts.Stop(engine);
		}
	}

	/// <summary>
	/// xUnit runs tests of one collection one after another, so classes sharing the console host
	/// ports never start their hosts at once.
	/// </summary>
	[Collection("Console host ports")]
	public class DalTests : IClassFixture<DalServiceHost>
	{
		readonly AppDomain domain;

		public DalTests(DalServiceHost host) { domain = host.Domain; }

		sealed class OrderRecord : BaseResultRecord
		{
			/// <summary>
			/// Each ColumnOrderInfo pairs a reader ordinal with a column name in the same order as
			/// the SELECT list; GetSqlValue reads by those ordinals.
			/// </summary>
			public OrderRecord()
				: base(new[] { new ColumnOrderInfo(0, "Id"), new ColumnOrderInfo(1, "Customer"), new ColumnOrderInfo(2, "OrderDate"), new ColumnOrderInfo(3, "Amount"), new ColumnOrderInfo(4, "Closed") })
			{
			}

			public override string ToString()
			{
				// The date is cut to minutes, and Amount is printed from the SqlDecimal itself,
				// which keeps its scale; 75 stored with two decimals prints as 75.00.
				return string.Join("|", ((SqlInt32)GetSqlValue(0)).Value, ((SqlString)GetSqlValue(1)).Value,
					((SqlDateTime)GetSqlValue(2)).Value.ToString("yyyy-MM-dd HH:mm"), (SqlDecimal)GetSqlValue(3), ((SqlBoolean)GetSqlValue(4)).Value);
			}
		}

		/// <summary>
		/// The largest orders that are open or closed, as the bound flag says.
		/// </summary>
		sealed class LargestOrdersCommand : BaseResultsetDalCommand<OrderRecord>
		{
			public readonly DalBoolean Closed = new DalBoolean(0, "@closed");

			/// <summary>
			/// Names the module, schema and object that the command belongs to.
			/// </summary>
			protected override BaseDalCommandCache GetCommandCache() { return new BaseDalCommandCache("Demo", "dbo", "Orders"); }

			protected override SqlCommand CreateCommand()
			{
				// TOP 2 with ORDER BY Amount DESC returns the two largest orders that match the
				// flag.
				var command = new SqlCommand("SELECT TOP 2 Id, Customer, OrderDate, Amount, Closed FROM [dbo].[Orders] WHERE Closed = @closed ORDER BY Amount DESC");
				// A bit input parameter; the three zeros are the size, precision and scale
				// arguments.
				command.Parameters.Add(CreateParameter("@closed", SqlDbType.Bit, 0, 0, 0, ParameterDirection.Input));
				return command;
			}

			protected override void Bind(SqlCommand command) { BindParameter("@closed", command, Closed); }

			/// <summary>
			/// The command has no output parameters, so nothing is read back.
			/// </summary>
			protected override void Unbind(SqlCommand command) { }

			protected override OrderRecord CreateResultRecord() { return new OrderRecord(); }
		}

		static void ReadOpenOrders()
		{
			var command = new LargestOrdersCommand();
			command.Closed.Value = false;
			var rows = new List<string>();
			// The callback turns each typed record into a line and returns true for every row.
			Host.Services.Resolve<IDalEngineService>().Execute(command, (CallbackReaderHandler<OrderRecord>)(record => { rows.Add(record.ToString()); return true; }));
			AppDomain.CurrentDomain.SetData("result", string.Join("; ", rows));
		}

		static void SelectOrderByNumber()
		{
			var sql = new SqlCommand("SELECT Id, Customer FROM [dbo].[Orders] WHERE Number = @number");
			sql.Parameters.Add("@number", SqlDbType.NVarChar, 20).Value = "A-002";
			DataTable table;
			Host.Services.Resolve<IDalEngineDataSetService>().Execute(new DalSqlCommandWrapper("Demo", "dbo", "Orders", sql), out table);
			// Each row becomes its values joined by "|", and rows are joined by "; ".
			AppDomain.CurrentDomain.SetData("result", string.Join("; ", Array.ConvertAll(table.Select(), row => string.Join("|", row.ItemArray))));
		}

		static void SelectTwoOrdersOfOneObjectInABatch()
		{
			// Each call builds its own SqlCommand, so the two batched commands share no parameter
			// collection.
			Func<string, BaseDalCommand> byNumber = number =>
			{
				var sql = new SqlCommand("SELECT Id, Customer FROM [dbo].[Orders] WHERE Number = @number");
				sql.Parameters.Add("@number", SqlDbType.NVarChar, 20).Value = number;
				return new DalSqlCommandWrapper("Demo", "dbo", "Orders", sql);
			};
			DataSet set;
			// Both commands target the same object, and one table is still expected per command,
			// in the order given.
			Host.Services.Resolve<IDalEngineDataSetService>().Execute(new List<BaseDalCommand> { byNumber("A-001"), byNumber("A-002") }, out set);
			var tables = new List<string>();
			foreach (DataTable table in set.Tables)
				tables.Add(string.Join("|", table.Rows[0].ItemArray));
			AppDomain.CurrentDomain.SetData("result", string.Join("; ", tables));
		}

		static void SelectFromMissingTable()
		{
			try
			{
				// Executed directly on the wrapper, outside any engine service.
				new DalSqlCommandWrapper("Demo", "dbo", "Missing", new SqlCommand("SELECT * FROM [dbo].[Missing]")).Execute();
				AppDomain.CurrentDomain.SetData("result", "no error");
			}
			catch (Exception e)
			{
				// Records the outer type, the inner type and the message, so the test can check
				// both the wrapping and the server's text.
				AppDomain.CurrentDomain.SetData("result", e.GetType().Name + " (" + e.InnerException.GetType().Name + "): " + e.Message);
			}
		}

		string Call(CrossAppDomainDelegate job)
		{
			domain.DoCallBack(job);
			return (string)domain.GetData("result");
		}

		[Fact]
		public void ResultsetCommandReadsTypedRowsFromStandIn()
		{
			// Only open orders, largest amount first, at most two rows.
			Assert.Equal("3|Fabrikam|2024-03-20 16:45|310.25|False; 2|Contoso|2024-02-11 09:30|75.00|False", Call(ReadOpenOrders));
		}

		[Fact]
		public void ParameterisedTextCommandReturnsTheRowItSelects()
		{
			Assert.Equal("2|Contoso", Call(SelectOrderByNumber));
		}

		[Fact]
		public void BatchReturnsATableForEachCommandAlsoOfTheSameObject()
		{
			Assert.Equal("1|Northwind; 2|Contoso", Call(SelectTwoOrdersOfOneObjectInABatch));
		}

		[Fact]
		public void CommandOnMissingTableEndsInExecuteExceptionWithServerText()
		{
			string result = Call(SelectFromMissingTable);
			// The message is expected to name the object as [module].[schema].[object].
			Assert.StartsWith("DalExecuteException (SqlException): DAL object [Demo].[dbo].[Missing]", result);
			Assert.Contains("no such table: dbo.Missing", result);
		}
	}
}
