// Stand-in for SQL Server: a server module that listens for TDS on 127.0.0.1 (appSetting SqlServer.Port) and runs
// what SqlClient sends on the SQLite database of the requested catalog (SqlServer.DataFolder/<catalog>.db, made from
// <catalog>.sql beside it when missing). The login is checked against SqlServer.Login and SqlServer.Password.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonComponents.GenericHost;
using Mono.Data.Sqlite;

namespace SqlServer
{
	public class SqlServerModule : IServerModule
	{
		TcpListener listener;

		public void AddServices(IApplicationHost host)
		{
		}

		public void Load(IApplicationHost host)
		{
			listener = new TcpListener(IPAddress.Loopback, int.Parse(ConfigurationManager.AppSettings["SqlServer.Port"]));
			listener.Start();
			AppDomain.CurrentDomain.DomainUnload += delegate { listener.Stop(); };
			AppDomain.CurrentDomain.ProcessExit += delegate { listener.Stop(); };
			listener.BeginAcceptTcpClient(Accept, null);
		}

		void Accept(IAsyncResult result)
		{
			TcpClient client;
			try
			{
				client = listener.EndAcceptTcpClient(result);
				listener.BeginAcceptTcpClient(Accept, null);
			}
			catch (ObjectDisposedException) { return; }
			catch (SocketException) { return; }
			new Thread(() => new TdsSession(client, ConfigurationManager.AppSettings["SqlServer.Login"],
				ConfigurationManager.AppSettings["SqlServer.Password"], Open).Run()) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The catalog's database, its file made from the catalog's script when missing, attached as schema dbo too.
		/// </summary>
		static SqliteConnection Open(string catalog)
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SqlServer.DataFolder"]);
			string file = Path.Combine(folder, catalog + ".db"), script = Path.Combine(folder, catalog + ".sql");
			if (!File.Exists(script))
				throw new InvalidOperationException(string.Format("Cannot open database \"{0}\" requested by the login.", catalog));
			lock (typeof(SqlServerModule))
			{
				if (!File.Exists(file))
				{
					using (var connection = new SqliteConnection("Data Source=" + file + ".tmp"))
					using (SqliteCommand command = connection.CreateCommand())
					{
						connection.Open();
						command.CommandText = File.ReadAllText(script);
						command.ExecuteNonQuery();
					}
					File.Move(file + ".tmp", file);
				}
			}
			var result = new SqliteConnection("Data Source=" + file);
			result.Open();
			using (SqliteCommand attach = result.CreateCommand())
			{
				attach.CommandText = "ATTACH DATABASE @file AS dbo";
				attach.Parameters.AddWithValue("@file", file);
				attach.ExecuteNonQuery();
			}
			return result;
		}
	}
}
