/*
 * Keeps a local disk cache of configuration profiles fetched from a remote configuration service
 * and tells the hosting code which file to read for each profile. A static load first asks the
 * server for hashes only and compares them with MD5 hashes of the cached files. It then downloads
 * bodies only for outdated profiles and writes them to disk. Finally it walks the role profile's
 * hosts section and each host's profiles section to build a host-to-profile-names map. Dynamic
 * profiles are resolved on demand, kept by name with an expiry time, and re-validated against the
 * server hash once expired. A background thread, started by the first static load, polls the
 * server; on the first hash mismatch it sets a flag and reloads all logical hosts. The role
 * profile and profile-name lookups throw until a static load has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using GARVANEX.Configuration;
using GARVANEX.Configuration.Server;
using GARVANEX.Configuration.Sections;
using System.IO;
using System.Security.Cryptography;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using System.Security.Principal;
using GARVANEX.Common;
using GARVANEX.Common.Communication;
using GARVANEX.Common.Extensions;
using CommonComponents.GenericHost.Configuration;
using ConfigurationElement = CommonComponents.GenericHost.Configuration.HostItemSettings;
using System.Net;
using GARVANEX.Common.Configuration;
using File = System.IO.File;
using Path = System.IO.Path;
using Directory = System.IO.Directory;
using DirectoryInfo = System.IO.DirectoryInfo;
using FileInfo = System.IO.FileInfo;
using FileStream = System.IO.FileStream;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using CommonComponents.Instrumentation;
using CommonComponents.Hosting;

namespace GARVANEX.Configuration.Local
{
	/// <summary>
	/// Реализация обработчика обновления конфигурации
	/// </summary>
	internal sealed class ConfigurationLoader : MarshalByRefObject, IConfigurationLoader, ILocalConfigurationLoader, IPublishedService
	{
		/// <summary>
		/// Класс, экземпляры которого содержат информацию о динамитческомм профиле
		/// </summary>
		private class DynamicProfileInfo
		{
			/// <summary>
			/// Хеш профиля
			/// </summary>
			public byte[] Hash;
			/// <summary>
			/// Полное имя файла профиля
			/// </summary>
			public string FileName;
			/// <summary>
			/// Время окончания срока действия профиля
			/// </summary>
			public DateTime ExpirationTime;
		}

		/// <summary>
		/// The algorithm name is passed to HashAlgorithm.Create through the extensions. It hashes
		/// the executable path for the cache folder name and the cached profile files; those file
		/// hashes are compared byte by byte with server hashes, so the server must report hashes
		/// from the same algorithm or every profile looks outdated.
		/// </summary>
		const string HASH_ALGORITHM_NAME = "MD5";
		static readonly AppSetting<bool> _developmentModeSetting;
		/// <summary>
		/// This is how long a dynamic profile entry is served without asking the server: 5 minutes
		/// by default, bounded between 10 seconds and one day.
		/// </summary>
		static readonly ScalarAppSetting<TimeSpan> _dynamicProfileExpirationTimeoutSetting;
		/// <summary>
		/// This is the polling period of SchedulerThreadProc, which reads it once when the thread
		/// starts.
		/// </summary>
		static readonly ScalarAppSetting<TimeSpan> _checkIntervalSetting;
		/// <summary>
		/// Passed to ReloadAllLogicalHosts as the initiator and reason text when cached static
		/// profiles turn out to be outdated.
		/// </summary>
		const string ReloadInitiator = "Механизм управления конфигурацией";
		const string ReloadReason = "Конфигурация приложения устарела";

		string _systemName;
		string _applicationRole;
		/// <summary>
		/// Resolved once in the constructor; its HostName is sent as computerDnsName in every
		/// request to the server.
		/// </summary>
		IPHostEntry _hostEntry;
		/// <summary>
		/// Set by Stop; the scheduler thread waits on it between checks, so setting it ends the
		/// loop at its next wait.
		/// </summary>
		ManualResetEvent _stopSchedulerEvent = new ManualResetEvent(false);
		/// <summary>
		/// The static folder is distinct for each executable path, while the dynamic folder is
		/// shared by all executables of the same system (see constructor).
		/// </summary>
		string _staticBaseConfigPath;
		string _dynamicBaseConfigPath;
		Thread _schedulerThread;
		/// <summary>
		/// The scheduler sets this once it detects a hash mismatch, and only a static load through
		/// the interface clears it. While it is true, the scheduler stops polling, and
		/// GetProfileFileName serves only dynamic profiles already cached.
		/// </summary>
		bool _staticConfigExpired = false;
		string _roleProfileFileName;
		/// <summary>
		/// Maps a host name to its top profile name followed by the names of that profile's nested
		/// profiles. It is null before the first static load, and LoadStaticConfiguration nulls it
		/// at the start of each run.
		/// </summary>
		Dictionary<string, List<string>> _allStaticProfileNames_by_host;
		/// <summary>
		/// Keyed by profile name with the default string comparer, so lookups here are
		/// case-sensitive, unlike the static profile lookups.
		/// </summary>
		Dictionary<string, DynamicProfileInfo> _dynamicProfiles = new Dictionary<string, DynamicProfileInfo>();
		object _dynamicProfiles_lock = new object();

		/// <summary>
		/// Статический конструктор
		/// </summary>
		static ConfigurationLoader()
		{
			_developmentModeSetting =
				new AppSetting<bool>(new ConfigAppSettingSource("Configuration.DevelopmentMode"))
				{
					Default = false,
					TryParseFunc = bool.TryParse
				};

			_dynamicProfileExpirationTimeoutSetting =
				new ScalarAppSetting<TimeSpan>(new ConfigAppSettingSource("ConfigurationLoader.DynamicProfileExpirationTimeout"))
				{
					Default = TimeSpan.FromMinutes(5), 
					Min = TimeSpan.FromSeconds(10), 
					Max = TimeSpan.FromDays(1), 
					TryParseFunc = TimeSpan.TryParse
				};

			_checkIntervalSetting = 
				new ScalarAppSetting<TimeSpan>(new ConfigAppSettingSource("ConfigurationLoader.CheckInterval"))
				{
					Default = TimeSpan.FromMinutes(5),
					Min = TimeSpan.FromSeconds(10),
					Max = TimeSpan.FromDays(1),
					TryParseFunc = TimeSpan.TryParse
				};

			// The three values are loaded here, once, during type initialization, so every
			// instance shares them.
			_developmentModeSetting.LoadValue();
			_dynamicProfileExpirationTimeoutSetting.LoadValue();
			_checkIntervalSetting.LoadValue();
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public ConfigurationLoader()
		{
			// получаем dns-имя
			try
			{
				// An empty name asks for the local machine's entry. Any resolver failure is
				// wrapped, so the loader cannot be constructed without a DNS name.
				_hostEntry = Dns.GetHostEntry(String.Empty);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Невозможно определить dns-имя компьютера", ex);
			}

			var wrapper = new ConfigurationWrapper();

			// считываем название системы и роль приложения
			HostParametersSection parms;
			// SystemName and ApplicationRole come from the process's own configuration. Both are
			// required because they identify this process in every server request, and SystemName
			// also names the cache subfolder.
			if (!wrapper.TryGetSection<HostParametersSection>(out parms))
			{
				throw new InvalidOperationException("Не найдена конфигурационная секция типа " + typeof(HostParametersSection).FullName);
			}
			else
			{
				_systemName = parms.SystemName;
				_applicationRole = parms.ApplicationRole;

				if (String.IsNullOrEmpty(_systemName))
				{
					throw new InvalidOperationException("Не найдено значение параметра SystemName");
				}

				if (String.IsNullOrEmpty(_applicationRole))
				{
					throw new InvalidOperationException("Не найдено значение параметра ApplicationRole");
				}
			}

			// инициализация fullBaseCache

			string fullBaseCache;
			// In development mode the cache sits next to the binaries; otherwise it goes under the
			// user's local application data folder.
			if (_developmentModeSetting.Value == true)
			{
				fullBaseCache = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationCache");
			}
			else
			{
				fullBaseCache = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			}
			fullBaseCache = Path.GetFullPath(fullBaseCache);
			
			// инициализация folderName
			var mainModule = Process.GetCurrentProcess().MainModule;
			var fileName = Path.GetFileName(mainModule.FileName);

			// The full executable path is lowercased before hashing, so paths differing only in
			// case give the same folder. Two copies of one executable in different folders get
			// different suffixes.
			var safeFilePath = mainModule.FileName.ToLowerInvariant();
			var safeFilePathArr = Encoding.UTF8.GetBytes(safeFilePath);
			var safeFilePathArrHash = safeFilePathArr.ComputeHash(HASH_ALGORITHM_NAME);

			var hex = new StringBuilder();
			// Each hash byte becomes two lowercase hex digits; for example, 0x0A becomes "0a". The
			// 16-byte MD5 result therefore gives 32 characters.
			safeFilePathArrHash.ForAll((b) => hex.AppendFormat("{0:x2}", b));

			// For example, "App.exe_" followed by the 32 hex characters.
			var folderName = fileName + "_" + hex.ToString();

			// инициализация путей
			_staticBaseConfigPath = Path2.Combine(fullBaseCache, _systemName, folderName);
			_dynamicBaseConfigPath = Path2.Combine(fullBaseCache, _systemName, "Dynamic");
		}

		/// <summary>
		/// Останавливает работу загрузчика
		/// </summary>
		internal void Stop()
		{
			// Only signals the event; it does not wait for the scheduler thread to finish.
			_stopSchedulerEvent.Set();
		}

		#region ILocalConfigurationLoader Members

		/// <summary>
		/// Dropping all dynamic entries first forces every dynamic profile to be re-checked after a
		/// static reload. The expired flag is reset only if the load succeeds. The scheduler thread
		/// is created just once and is a background thread, so it does not keep the process alive.
		/// </summary>
		void ILocalConfigurationLoader.LoadStaticConfiguration()
		{
			lock (_dynamicProfiles_lock)
			{
				_dynamicProfiles.Clear();
			}

			LoadStaticConfiguration();
			_staticConfigExpired = false;

			if (_schedulerThread == null)
			{
				_schedulerThread = new Thread(SchedulerThreadProc);
				_schedulerThread.IsBackground = true;
				_schedulerThread.Start();
			}
		}

		/// <summary>
		/// Returns false when the cached file is missing or its hash differs from the server's. A
		/// null server hash never equals a computed one, so that profile counts as outdated.
		/// </summary>
		private bool ProfileIsUpToDate(RemoteConfigurationProfile profile)
		{
			string filePath = Path.Combine(_staticBaseConfigPath, profile.ProfileName);
			if (!File.Exists(filePath))
			{
				return false;
			}

			using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				var result = fs.ComputeHash(HASH_ALGORITHM_NAME);
				return CompareBytes(result, profile.Hash);
			}
		}

		/// <summary>
		/// Загружает статический профиль с сервера
		/// </summary>
		private void LoadStaticConfiguration()
		{
			// очищать профиль не будем, т. к. это может быть долго: сразу обновим только те профили, которые действительно нужно

			_allStaticProfileNames_by_host = null;

			if (!Directory.Exists(_staticBaseConfigPath))
			{
				Directory.CreateDirectory(_staticBaseConfigPath);
			}

			// соединяемся с сервером и проверяем, обновлены ли профили

			RemoteConfiguration data = null; ;
			// The first request asks for hashes only (hashOnly), so profile bodies are transferred
			// only when something changed.
			using (var proxy = new CommunicationAgent<IRemoteConfigurationService>(Properties.Resources.ConfigurationServiceContextName))
			{
				var parms = new RemoteConfigurationParameterList();
				parms.Add(new RemoteConfigurationParameter("computerDnsName", _hostEntry.HostName));
				parms.Add(new RemoteConfigurationParameter("systemName", _systemName));
				parms.Add(new RemoteConfigurationParameter("applicationRole", _applicationRole));
				parms.Add(new RemoteConfigurationParameter("hashOnly", true));

				data = proxy.Proxy.GetStaticConfiguration(parms);
			}

			// The set ignores case, so names differing only in case count as one profile, like the
			// file names they map to.
			var profilesToUpdate = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
			
			// проверяем, нужно ли обновить профиль приложения
			{
				if (!ProfileIsUpToDate(data.RoleProfile))
				{
					profilesToUpdate.Add(data.RoleProfile.ProfileName);
				}
			}

			// проверяем, нужно ли обновить статические профили
			data.StaticProfiles.ForEach((profile) => 
			{
				if (!ProfileIsUpToDate(profile))
				{
					profilesToUpdate.Add(profile.ProfileName);
				}
			});

			// если требуется - запрашиваем с сервера измененные профили
			if (profilesToUpdate.Count > 0)
			{
				// пусть сервер подумает ;)
				using (var proxy = new CommunicationAgent<IRemoteConfigurationService>(Properties.Resources.ConfigurationServiceContextName))
				{
					var parms = new RemoteConfigurationParameterList();
					parms.Add(new RemoteConfigurationParameter("computerDnsName", _hostEntry.HostName));
					parms.Add(new RemoteConfigurationParameter("systemName", _systemName));
					parms.Add(new RemoteConfigurationParameter("applicationRole", _applicationRole));
					// The second request names only the outdated profiles, and its reply replaces
					// data. The code below still needs that reply to list the role profile and
					// every referenced static profile, because it calls Single on StaticProfiles.
					parms.Add(new RemoteConfigurationParameter("profiles", profilesToUpdate.ToArray()));

					data = proxy.Proxy.GetStaticConfiguration(parms);
				}
			}

			// формируем словарь хост => список имен статических профилей
			// и выгружаем профили на диск
			var allStaticProfileNames_by_host = new Dictionary<string, List<string>>();
			// Records which profiles were already written, so a profile shared by several hosts or
			// nesting levels is written only once.
			var savedProfiles = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

			// сначала сохраняем роль-профиль на диск, так как он самый важный
			var roleProfileFileName = Path.Combine(_staticBaseConfigPath, data.RoleProfile.ProfileName);
			// An up-to-date role profile is not rewritten; its existing cached file is opened
			// below instead.
			if (profilesToUpdate.Contains(data.RoleProfile.ProfileName))
			{
				File.WriteAllBytes(roleProfileFileName, data.RoleProfile.Body);
				savedProfiles.Add(data.RoleProfile.ProfileName);
			}
			var roleProfileWrapper = new ConfigurationWrapper(roleProfileFileName);
			// The hosts section of the role profile lists each host and the name of its top static
			// profile.
			var hostsSection = roleProfileWrapper.GetSection<HostsConfigurationSection>();

			// явно открываем хосты и их конфигурации, для правильного определения имен
			foreach (ConfigurationElement hostItem in hostsSection.HostSettings)
			{
				// Single throws if a host's configuration name matches no static profile, or
				// matches more than one ignoring case; the whole load then fails.
				var profileReference = data.StaticProfiles.Single(p => string.Equals(p.ProfileName, hostItem.HostConfiguration, StringComparison.InvariantCultureIgnoreCase));

				// сохраняем самый верхний профиль
				var profileName = Path.Combine(_staticBaseConfigPath, profileReference.ProfileName);
				if (profilesToUpdate.Contains(profileReference.ProfileName) && !savedProfiles.Contains(profileReference.ProfileName))
				{
					File.WriteAllBytes(profileName, profileReference.Body);
					savedProfiles.Add(profileReference.ProfileName);
				}

				// формируем список имен статических профилей
				var allStaticProfileNames = new List<string>();
				allStaticProfileNames.Add(profileReference.ProfileName);

				// The nested profile list comes from the host's profile file, whether it was just
				// written or already cached.
				var wrapper = new ConfigurationWrapper(profileName);

				// начинаем разбор свернутых профилей
				ProfilesSection profilesSection;
				if (wrapper.TryGetSection<ProfilesSection>(out profilesSection))
				{
					foreach (ProfileElement profileElement in profilesSection.Profiles)
					{
						// свернутые профили также сохраняем на диск
						var reference = data.StaticProfiles.Single(p => string.Equals(p.ProfileName, profileElement.Name, StringComparison.InvariantCultureIgnoreCase));
						var referenceName = Path.Combine(_staticBaseConfigPath, reference.ProfileName);
						if (profilesToUpdate.Contains(reference.ProfileName) && !savedProfiles.Contains(reference.ProfileName))
						{
							File.WriteAllBytes(referenceName, reference.Body);
							savedProfiles.Add(reference.ProfileName);
						}

						// The list holds the host's top profile first, then the nested profiles in
						// section order. Only one level is read: nested profiles' own profiles
						// sections are not followed.
						allStaticProfileNames.Add(reference.ProfileName);
					}
				}

				// If a host name appears twice in the hosts section, the later entry replaces the
				// earlier one.
				allStaticProfileNames_by_host[hostItem.Name] = allStaticProfileNames;
			}

			// запоминаем интересующие объекты для работы
			_roleProfileFileName = roleProfileFileName;
			// The fields are assigned only after every step succeeded. If a step throws, the map
			// stays null from the start of the method, so lookups keep throwing until a load
			// succeeds.
			_allStaticProfileNames_by_host = allStaticProfileNames_by_host;
		}

		/// <summary>
		/// Возвращает конфигурацию роль-профиля
		/// </summary>
		/// <returns></returns>
		System.Configuration.Configuration ILocalConfigurationLoader.GetRoleProfileConfiguration()
		{
			// The role profile file name stays empty until the first static load completes.
			if (String.IsNullOrEmpty(_roleProfileFileName))
			{
				throw new InvalidOperationException("Локальное конфигурационное хранилище еще не инициализировано");
			}

			var fm = new ExeConfigurationFileMap();
			fm.ExeConfigFilename = _roleProfileFileName;

			// Each call opens the cached role profile file from disk as an exe configuration.
			return ConfigurationManager.OpenMappedExeConfiguration(fm, ConfigurationUserLevel.None);
		}

		/// <summary>
		/// Возвращает путь к файлу профиля, установленному по имени
		/// </summary>
		/// <param name="hostName"></param>
		/// <param name="profileName"></param>
		/// <param name="profileIsStatic">параметр, сообщающий, является ли профиль статическим или нет</param>
		/// <returns></returns>
		string ILocalConfigurationLoader.GetProfileFileName(string hostName, string profileName, out bool profileIsStatic)
		{
			if (_allStaticProfileNames_by_host == null)
			{
				throw new InvalidOperationException("Локальное конфигурационное хранилище еще не инициализировано");
			}

			// сначала проверяем, не является ли профиль статическим
			List<string> allStaticHostProfileNames;
			// The host key match is case-sensitive, but the profile name match below ignores case.
			// An unknown host or name falls through to the dynamic lookup.
			if (_allStaticProfileNames_by_host.TryGetValue(hostName, out allStaticHostProfileNames))
			{
				var staticProfileName = allStaticHostProfileNames.SingleOrDefault(name => StringComparer.InvariantCultureIgnoreCase.Equals(name, profileName));
				if (!String.IsNullOrEmpty(staticProfileName))
				{
					profileIsStatic = true;
					return Path2.Combine(_staticBaseConfigPath, staticProfileName);
				}
			}

			// профиль не является статическим
			profileIsStatic = false;

			// проверяем, не истекло ли у этого профиля время актуальности
			bool timeExpired = true;
			DynamicProfileInfo profile = null;

			lock (_dynamicProfiles_lock)
			{
				if (_dynamicProfiles.TryGetValue(profileName, out profile))
				{
					// Uses local time. For example, with a 5-minute timeout, an entry fetched at
					// 10:00 is served from cache until 10:05 without contacting the server.
					timeExpired = DateTime.Now > profile.ExpirationTime;
				}
			}

			if (!timeExpired)
			{
				return profile.FileName;
			}

			// Once static configuration is known to be outdated, the server is no longer asked. A
			// cached dynamic file is returned even past its expiry, and an unknown profile name
			// throws until a static reload resets the flag.
			if (_staticConfigExpired)
			{
				if (profile != null)
				{
					return profile.FileName;
				}
				else
				{
					throw new InvalidOperationException("Локальная копия конфигурация устарела");
				}
			}

			// подключаемся к серверу, чтобы проверить, обновлен ли профиль
			RemoteConfigurationProfile serverProfile = null;

			using (var proxy = new CommunicationAgent<IRemoteConfigurationService>(Properties.Resources.ConfigurationServiceContextName))
			{
				var parms = new RemoteConfigurationParameterList();
				parms.Add(new RemoteConfigurationParameter("computerDnsName", _hostEntry.HostName));
				parms.Add(new RemoteConfigurationParameter("systemName", _systemName));
				parms.Add(new RemoteConfigurationParameter("applicationRole", _applicationRole));
				// The cached hash is sent only when an entry exists; without one, the server is
				// simply asked for the profile.
				if (profile != null)
				{
					parms.Add(new RemoteConfigurationParameter("hash", profile.Hash));
				}

				serverProfile = proxy.Proxy.GetDynamicProfile(profileName, parms);
			}

			// если профиль не был обновлен - обновляем время
			if (profile != null && CompareBytes(serverProfile.Hash, profile.Hash))
			{
				// The server returned the same hash, so the cached file is kept and only its
				// expiry moves forward by one timeout.
				profile.ExpirationTime = DateTime.Now + _dynamicProfileExpirationTimeoutSetting.Value;
				return profile.FileName;
			}

			//  профиль будет создан - формируем имя файла
			var cleanProfileName = Path.GetFileNameWithoutExtension(serverProfile.ProfileName);
			// Each new version goes to a new file with a GUID in its name, so a file path already
			// handed out keeps its old contents. For example, profile "Orders.config" becomes
			// "Orders - {guid}.config".
			var config = Path2.Combine(_dynamicBaseConfigPath, cleanProfileName + " - " + Guid.NewGuid().ToString() + ".config");

			if (!Directory.Exists(_dynamicBaseConfigPath))
			{
				Directory.CreateDirectory(_dynamicBaseConfigPath);
			}

			// сохраняем новый файл на диске
			File.WriteAllBytes(config, serverProfile.Body);

			// A name's first fetch creates its entry; later fetches update the existing entry in
			// place with the new file, hash and expiry.
			if (profile == null)
			{
				profile = new DynamicProfileInfo();
				lock (_dynamicProfiles_lock)
				{
					_dynamicProfiles[profileName] = profile;
				}
			}

			profile.FileName = config;
			profile.Hash = serverProfile.Hash;
			profile.ExpirationTime = DateTime.Now + _dynamicProfileExpirationTimeoutSetting.Value;

			return config;
		}

		/// <summary>
		/// Обработчик потока отслеживания актульности конфигурации
		/// </summary>
		private void SchedulerThreadProc()
		{
			// The interval is read once, and the first check happens only after one full interval,
			// not at start.
			var interval = _checkIntervalSetting.Value;
			while (true)
			{
				// проверяем, не сигнализирована ли останов планнера
				var result = _stopSchedulerEvent.WaitOne(interval);
				if (result)
				{
					// планнер подлежит остановке
					break;
				}

				// обновления еще не получали

				if (!_staticConfigExpired)
				{
					// Checks run only while no change has been detected. After the flag is set,
					// each cycle just waits until a static reload clears it or Stop is called.
					RemoteConfiguration newStaticConfiguration;

					// подключаемся к серверу и получаем информацию о хешах профилей
					try
					{
						using (var proxy = new CommunicationAgent<IRemoteConfigurationService>(Properties.Resources.ConfigurationServiceContextName))
						{
							var parms = new RemoteConfigurationParameterList();
							parms.Add(new RemoteConfigurationParameter("computerDnsName", _hostEntry.HostName));
							parms.Add(new RemoteConfigurationParameter("systemName", _systemName));
							parms.Add(new RemoteConfigurationParameter("applicationRole", _applicationRole));
							parms.Add(new RemoteConfigurationParameter("hashOnly", true));

							newStaticConfiguration = proxy.Proxy.GetStaticConfiguration(parms);
						}
					}
					catch (Exception ex)
					{
						// не смогли получить данные с сервера - пишем ошибку в журнал
						var logEntry = new LogEntry(ConfigurationLoggingEvents.LoadDynamicConfigurationError)
						{
							Message = ex.Message
						};
						Logger.AddExceptionToEntry(logEntry, ex, true);
						Logger.Write(logEntry);
						// A server failure is logged and the check is retried after the next
						// interval; the expired flag is left unchanged.
						continue;
					}

					// сравниваем, действительно ли хеш роль-профиля обновился
					// если да - следует загрузить его
					var update = false;
					try
					{
						// The role profile is checked first, then the static profiles, stopping at
						// the first mismatch. A profile with no local file also counts as changed.
						if (!ProfileIsUpToDate(newStaticConfiguration.RoleProfile))
						{
							update = true;
						}
						else
						{
							foreach (var profile in newStaticConfiguration.StaticProfiles)
							{
								if (!ProfileIsUpToDate(profile))
								{
									update = true;
									break;
								}
							}
						}
					}
					catch (IOException ex)
					{
						// локальный файл профиля недоступен - пишем ошибку в журнал и повторяем позже
						var logEntry = new LogEntry(ConfigurationLoggingEvents.LoadDynamicConfigurationError)
						{
							Message = ex.Message
						};
						Logger.AddExceptionToEntry(logEntry, ex, true);
						Logger.Write(logEntry);
						// A cached file that cannot be read is logged, and the check is retried
						// after the next interval.
						continue;
					}

					if (update)
					{
						// установлено, что конфигурация устарела, перезагружаем логические хосты
						_staticConfigExpired = true;

						// The expired flag is set before the reload, so dynamic lookups made
						// during the reload no longer contact the server.
						var hostsManagementService = Host.Services.Get<IHostsManagementService>();
						hostsManagementService.ReloadAllLogicalHosts(ReloadInitiator, ReloadReason);
					}
				}
			}
		}

		/// <summary>
		/// Сравнивает две последовательности октетов
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns>true, eсли последовательности совпадают</returns>
		private static bool CompareBytes(byte[] x, byte[] y)
		{
			// Two null arrays are equal; exactly one null array is not.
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

			// The bytes are compared from last to first; the order does not change the result.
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
		/// Очищает каталог от файлов
		/// </summary>
		/// <param name="path"></param>
		private void ClearDirectory(string path)
		{
			// Recursively deletes every file, then each emptied subfolder, and keeps the folder
			// itself. Any per-item error is swallowed. If the folder cannot be listed, nothing is
			// deleted.
			if (Directory.Exists(path))
			{
				DirectoryInfo info;
				DirectoryInfo[] subDirs;
				FileInfo[] files;

				try
				{
					info = new DirectoryInfo(path);
					subDirs = info.GetDirectories();
					files = info.GetFiles();
				}
				catch
				{
					return;
				}

				foreach (var file in files)
				{
					try
					{
						file.Delete();
					}
					catch { }
				}

				foreach (var subDir in subDirs)
				{
					try
					{
						ClearDirectory(subDir.FullName);
						// The non-recursive delete fails on a subfolder that still holds
						// undeletable items; that error is ignored and the subfolder stays.
						Directory.Delete(subDir.FullName, false);
					}
					catch { }
				}
			}
		}

		#endregion
	}
}
