/*
 * Answers authorization questions for the current Windows user by fetching a whole subsystem's
 * permissions from a remote authorization service and caching them per subsystem. The Authorize
 * overloads check their arguments, open a log scope and pass the contexts to InternalAuthorize.
 * InternalAuthorize groups the contexts by parsed subsystem, gets one snapshot per subsystem from
 * GetSnapshot, and allows a context when its string is a key in that snapshot's map. GetSnapshot
 * keeps one entry per subsystem under a single lock and reloads it when it has no hash yet or its
 * timeout has passed. Overloads that take an identity accept only a WindowsIdentity whose SID
 * equals the current user's, and then authorize the current process identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Principal;
using GARVANEX.Authorization.Server;
using CommonComponents.Instrumentation;
using GARVANEX.Authorization.Common;
using GARVANEX.Common.Configuration;
using GARVANEX.Common.Communication;
using GARVANEX.Common.Extensions;
using GARVANEX.Common.Utils;
using CommonComponents.Authorization;

namespace GARVANEX.Authorization.Client
{
	/// <summary>
	/// Клиентский сервис авторизации.
	/// 
	/// Реализует модель кэширования авторизациооных данных "Cached".
	/// 
	/// Авторизационные данные кэшируются в разрезе подсистем, т.е. 
	/// происходит выгрузка авторизационных объектов всей подсистемы la-control.
	/// Таймаут кэша задается в конфигурационном файле и по умолчанию равноесть
	/// один час.
	/// 
	/// Реализация не потокобезопасна, однако методы доступа к авторизационным
	/// данным вызываются всегда под замком с одним и тем же объектом.
	/// </summary>
	internal sealed class AuthorizationService : IAuthorizationService
	{
		/// <summary>
		/// Cache lifetime per subsystem entry, read from configuration with the default, minimum
		/// and maximum declared in the constructor; GetSnapshot reads its Value on every call.
		/// </summary>
		private ScalarAppSetting<TimeSpan> _expirationTimeout;

		/// <summary>
		/// Keyed by the subsystem name exactly as given, with the default case-sensitive comparer,
		/// so names differing only in case get separate entries and separate server loads.
		/// </summary>
		private Dictionary<string, AuthorizationDataCache> _authorizationDataCache;

		/// <summary>
		/// Guards the dictionary and every entry's fields; it is held for the whole of GetSnapshot,
		/// including the remote call, so a reload for one subsystem makes callers for every
		/// subsystem wait.
		/// </summary>
		private object _authorizationDataCache_lock;

		public AuthorizationService()
		{
			_expirationTimeout = new ScalarAppSetting<TimeSpan>(new ConfigAppSettingSource("ClientAuthorizationService.ExpirationTimeout"))
			{
				Default = TimeSpan.FromHours(1),
				Min = TimeSpan.FromSeconds(15),
				Max = TimeSpan.FromDays(1),
				TryParseFunc = TimeSpan.TryParse,
			};

			_authorizationDataCache = new Dictionary<string, AuthorizationDataCache>();
			_authorizationDataCache_lock = new object();

			// Loaded here only to report the effective value in the start-up log entry.
			var expirationTimeout = _expirationTimeout.LoadValue();
			Logger.Write(new LogEntry(1, Resource.LogEntryTitle, "Клиентский сервис авторизации стартовал. Значение параметра ExpirationTimeout: " + expirationTimeout)
			{
				Context = typeof(AuthorizationService).ToString(),
				Level = InstrumentationLevel.Normal,
				// A first-level entry needs an event id: the next free ones of the authorization block.
				EventId = CommonComponentsLoggingEventsBase.AuthorizationIds.Shift(1),
			}.AddMethodName());
		}

		bool IAuthorizationService.Authorize(string context)
		{
			Check.Assert(!String.IsNullOrEmpty(context), () => new ArgumentNullException("context"));

			LogEntry logEntry = new LogEntry(1, Resource.LogEntryTitle, "Авторизация текущего пользователя (" + WindowsIdentity.GetCurrent().Name + ") по отношению к контексту '" + context + "'")
			{
				Context = typeof(AuthorizationService).ToString(),
				Level = InstrumentationLevel.Normal,
				EventId = CommonComponentsLoggingEventsBase.AuthorizationIds.Shift(2),
			}.AddMethodName();

			using (Logger.BeginScope(logEntry))
			{
				// Wraps the context in a one-element array, so the answer is the array's only
				// slot.
				var result = InternalAuthorize(new[] { context });
				return result[0];
			}
		}

		/// <summary>
		/// Returns one flag per input context, in the same order; an empty list yields an empty
		/// array.
		/// </summary>
		bool[] IAuthorizationService.Authorize(IList<string> contexts)
		{
			Check.Assert(contexts != null, () => new ArgumentNullException("contexts"));

			var logEntry = new LogEntry(1, Resource.LogEntryTitle, String.Empty)
			{
				Context = typeof(AuthorizationService).ToString(),
				Level = InstrumentationLevel.Debug,
			}.AddMethodName()
			.AddMessage(
				() =>
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("Авторизация текущего пользователя (");
					sb.Append(WindowsIdentity.GetCurrent().Name);
					sb.Append(") по отношению к контекстам:");
					contexts.ForAll(
						(context) =>
						{
							sb.Append(Environment.NewLine);
							sb.Append(context);
						});
					return sb.ToString();
				});

			using (Logger.BeginScope(logEntry))
			{
				return InternalAuthorize(contexts);
			}
		}

		bool IAuthorizationService.Authorize(IIdentity identity, string context)
		{
			Check.Assert(!String.IsNullOrEmpty(context), () => new ArgumentNullException("context"));
			// A null identity also fails this assertion, because the is test is false for null.
			Check.Assert(identity is WindowsIdentity);
			WindowsIdentity windowsIdentity = identity as WindowsIdentity;
			Check.Assert(windowsIdentity.User == WindowsIdentity.GetCurrent().User, () => new NotImplementedException("Клиентский сервис не поддерживает указание identity иных пользователей, кроме текущего"));

			LogEntry logEntry = new LogEntry(1, Resource.LogEntryTitle, "Авторизация пользователя '" + identity.Name + "' по отношению к контексту '" + context + "'")
			{
				Context = typeof(AuthorizationService).ToString(),
				Level = InstrumentationLevel.Debug,
			}.AddMethodName();

			using (Logger.BeginScope(logEntry))
			{
				// Authorization uses the current process identity, not the passed one; the SID
				// check above is what makes the two equivalent.
				var result = InternalAuthorize(new[] { context });
				return result[0];
			}
		}

		bool[] IAuthorizationService.Authorize(IIdentity identity, IList<string> contexts)
		{
			Check.Assert(contexts != null, () => new ArgumentNullException("contexts"));
			Check.Assert(identity is WindowsIdentity);
			WindowsIdentity windowsIdentity = identity as WindowsIdentity;
			Check.Assert(windowsIdentity.User == WindowsIdentity.GetCurrent().User, () => new NotImplementedException("Клиентский сервис не поддерживает указание identity иных пользователей, кроме текущего"));

			var logEntry = new LogEntry(1, Resource.LogEntryTitle, String.Empty)
			{
				Context = typeof(AuthorizationService).ToString(),
				Level = InstrumentationLevel.Debug,
			}.AddMethodName()
			.AddMessage(
				() =>
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("Авторизация пользователя '");
					sb.Append(identity.Name);
					sb.Append("' по отношению к контекстам:");
					contexts.ForAll(
						(context) =>
						{
							sb.Append(Environment.NewLine);
							sb.Append(context);
						});
					return sb.ToString();
				});

			using (Logger.BeginScope(logEntry))
			{
				return InternalAuthorize(contexts);
			}
		}

		/// <summary>
		/// Served from the cached subsystem snapshot, filtered by the requested permission types.
		/// </summary>
		IList<PermissionObject> IAuthorizationService.GetUserPermissions(String subsystemName, PermissionType permissionTypes)
		{
			Check.Assert(!String.IsNullOrEmpty(subsystemName), () => new ArgumentNullException("subsystemName"));

			return InternalGetPermissions(subsystemName, permissionTypes);
		}

		IList<PermissionObject> IAuthorizationService.GetUserPermissions(IIdentity identity, String subsystemName, PermissionType permissionTypes)
		{
			Check.Assert(!String.IsNullOrEmpty(subsystemName), () => new ArgumentNullException("subsystemName"));
			Check.Assert(identity is WindowsIdentity);
			WindowsIdentity windowsIdentity = identity as WindowsIdentity;
			Check.Assert(windowsIdentity.User == WindowsIdentity.GetCurrent().User, () => new NotImplementedException("Клиентский сервис не поддерживает указание identity иных пользователей, кроме текущего"));

			return InternalGetPermissions(subsystemName, permissionTypes);
		}

		IList<PermissionObject> IAuthorizationService.GetPermissions(String subsystemName, PermissionType permissionTypes)
		{
			// Always throws: this client only holds the current user's permissions, not a
			// subsystem's full data.
			throw new NotImplementedException("Клиентский сервис авторизации не возвращает полные авторизационные данные");
		}

		/// <summary>
		/// Not cached; every call opens a new communication agent and asks the server directly.
		/// </summary>
		IList<string> IAuthorizationService.GetAssignments(string context)
		{
			Check.Assert(!String.IsNullOrEmpty(context), () => new ArgumentNullException("context"));

			using (CommunicationAgent<IRemoteAuthorizationService> agent = new CommunicationAgent<IRemoteAuthorizationService>(Resource.AuthorizationServiceContextName))
			{
				var result = agent.Proxy.GetAssignments(context);
				return result;
			}
		}

		private IList<PermissionObject> InternalGetPermissions(string subsystemName, PermissionType permissionTypes)
		{
			Check.Assert(!String.IsNullOrEmpty(subsystemName), () => new ArgumentNullException("subsystemName"));

			var permissions = GetSnapshot(subsystemName).Permissions;
			return CommonFunctions.FilterSubsystemPermissionsByType(permissions, permissionTypes, true);
		}

		/// <summary>
		/// Example: contexts c0, c1, c2 where c0 and c2 parse to subsystem S1 and c1 to S2 cause
		/// two GetSnapshot calls, and the results land back at indices 0, 2 and 1. Duplicate
		/// contexts each get their own slot.
		/// </summary>
		private bool[] InternalAuthorize(IList<string> contexts)
		{
			Check.Assert(contexts != null, () => new ArgumentNullException("contexts"));

			WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();

			var logEntry = new LogEntry(1, Resource.LogEntryTitle, String.Empty)
			{
				Context = typeof(AuthorizationService).ToString(),
				Level = InstrumentationLevel.Debug,
			}.AddMethodName()
			.AddMessage(
				() =>
				{
					StringBuilder sb = new StringBuilder("Авторизация пользователя '");
					sb.Append(windowsIdentity.Name);
					sb.Append("' по отношению к контекстам:");
					contexts.ForAll(
						(context) =>
						{
							sb.Append(Environment.NewLine);
							sb.Append(context);
						});
					return sb.ToString();
				});

			using (Logger.BeginScope(logEntry))
			{
				bool[] resultArray = new bool[contexts.Count];
				// GroupBy reads the whole source when the loop first enumerates it, so every
				// context is parsed, and a parse failure throws, before any snapshot is fetched.
				var group = contexts.Select((context, index) => new { Context = context, ParsedContext = AuthorizationContext.Parse(context), Index = index }).GroupBy(x => x.ParsedContext.Subsystem);
				foreach (var subsystemGroup in group)
				{
					string subsystem = subsystemGroup.Key;
					var snapshot = GetSnapshot(subsystem);

					foreach (var context_ in subsystemGroup)
					{
						int index = context_.Index;
						string context = context_.Context;
						// The lookup uses the original context string, not the parsed one, and
						// matches it case-insensitively against each permission's GetFullName.
						bool result = snapshot.PermissionsByFullName.ContainsKey(context);
						resultArray[index] = result;				
					}
				}

				// Logs the flags in input order as 1 or 0 joined by commas, e.g. true, false, true
				// gives "1,0,1".
				Logger.Write(new LogEntry(1, Resource.LogEntryTitle, String.Empty)
					{
						Context = typeof(AuthorizationService).ToString(),
						Level = InstrumentationLevel.Debug,
					}.AddMethodName()
					.AddMessage(
						() =>
						{
							System.Text.StringBuilder sb = new System.Text.StringBuilder("Результат (1-разрешено, 0-запрещено): ");
							resultArray.ForAll(
								(b, index) =>
								{
									if (index > 0)
									{
										sb.Append(",");	
									}
									sb.Append(b ? "1" : "0");
								});
							return sb.ToString();
						}));
			
				return resultArray;
			}
		}

		/// <summary>
		/// Returns a snapshot of the entry's two references taken under the lock. A later reload
		/// assigns new collections rather than changing these, so the caller keeps a matching pair.
		/// </summary>
		private Snapshot GetSnapshot(string subsystemName)
		{
			Check.Assert(!String.IsNullOrEmpty(subsystemName), () => new ArgumentNullException("subsystemName"));

			var key = subsystemName;
			lock (_authorizationDataCache_lock)
			{
				AuthorizationDataCache cache;
				if (!_authorizationDataCache.TryGetValue(key, out cache))
				{
					cache = new AuthorizationDataCache();
					_authorizationDataCache.Add(key, cache);
				}
				bool update = false;
				if (cache.Hash == null) //кэш не был еще проинициализирован
				{
					update = true;
				}
				else if (cache.LastUpdateTime + _expirationTimeout.Value <= DateTime.Now) //таймаут кэша истек
				{
					update = true;
				}
				if (update)
				{
					// The hash held from the previous load is sent with the request; it is null on
					// the first load.
					byte[] hash = null;
					if (cache.Hash != null)
					{
						hash = cache.Hash;
					}
					// Called while the lock is held. If it throws, the entry keeps its old data
					// and LastUpdateTime, so the next call tries again; after a failed first load
					// the entry stays with a null hash.
					AuthorizationData ad = LoadAuthorizationData(hash, subsystemName);
					if (hash == null || !CompareBytes(hash, ad.Hash)) //ответ на запрос авторизационных данных содержит подсистему, либо содержит более актуальную версию ее авторизационных данных, о которой клиент не был проинформирован при предыдущих запросах.
					{
						// ToDictionary throws ArgumentException if two permissions share a full
						// name ignoring case.
						cache.Permissions = new PermissionListSerializer().DeserializeSubsystemPermissionsFromString(subsystemName, ad.Permissions).AsReadOnly();
						cache.PermissionsByFullName = cache.Permissions.ToDictionary(p => p.GetFullName(), StringComparer.InvariantCultureIgnoreCase);
						cache.Hash = ad.Hash;
					}
					// Set even when the hash matched and nothing was replaced, so unchanged data
					// restarts the full timeout.
					cache.LastUpdateTime = DateTime.Now;						
				}

				var snapshot = new Snapshot
				{
					Permissions = cache.Permissions,
					PermissionsByFullName = cache.PermissionsByFullName,
				};
				return snapshot;
			}
		}

		private AuthorizationData LoadAuthorizationData(byte[] hash, string subsystemName)
		{
			Check.Assert(!String.IsNullOrEmpty(subsystemName), () => new ArgumentNullException("subsystemName"));

			using (CommunicationAgent<IRemoteAuthorizationService> agent = new CommunicationAgent<IRemoteAuthorizationService>(Resource.AuthorizationServiceContextName))
			{
				var result = agent.Proxy.GetUserPermissions(hash, subsystemName);
				Check.Assert(result != null && result.Hash != null);
				return result;
			}
		}

		/// <summary>
		/// Two nulls are equal and one null is not; otherwise lengths are compared, then bytes from
		/// the last index down, e.g. {1,2} and {1,3} differ at index 1.
		/// </summary>
		private static bool CompareBytes(byte[] x, byte[] y)
		{
			if (x == null && y == null)
			{
				return true;
			}
			if (x == null || y == null)
			{
				return false;
			}
			if (x.Length != y.Length)
			{
				return false;
			}
			for (int i = x.Length - 1; i >= 0; i--)
			{
				if (x[i] != y[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Mutable cache entry for one subsystem. Its fields are read and written only inside
		/// GetSnapshot under the service lock; a null Hash marks an entry that has never loaded.
		/// </summary>
		private class AuthorizationDataCache
		{		
			public DateTime LastUpdateTime;

			public byte[] Hash;

			public IList<PermissionObject> Permissions;

			public IDictionary<string, PermissionObject> PermissionsByFullName;

			public readonly object Lock = new object();	
		}

		/// <summary>
		/// The pair of references handed out by GetSnapshot, so callers can read the permissions
		/// outside the lock.
		/// </summary>
		private class Snapshot
		{
			public IList<PermissionObject> Permissions;

			public IDictionary<string, PermissionObject> PermissionsByFullName;
		}
	}
}
