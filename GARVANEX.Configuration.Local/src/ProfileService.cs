using System;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using System.IO;
using CommonComponents.Instrumentation;

namespace GARVANEX.Configuration.Local
{
	/// <summary>
	/// Обработчик сервиса профилей
	/// </summary>
	public class ProfileService : IProfileService
	{
		/// <summary>
		/// Обработчикик хоста, логического хоста или сервиса
		/// </summary>
		IHostEngineService _rootHostEngineService;

		/// <summary>
		/// Конструктор
		/// </summary>
		public ProfileService()
		{
			IHostEngineService currentHostEngineService;
			try
			{
				currentHostEngineService = Host.HostEngineService;

				// Walks up to the topmost host, because the configuration loader is published
				// there and not in nested hosts.
				while(true)
				{
					var parentHostEngineService = currentHostEngineService.ParentHostEngine;
					if(parentHostEngineService == null)
					{
						break;
					}

					currentHostEngineService = parentHostEngineService;
				}
			}
			catch (Exception ex)
			{
				Logger.Write(
					Logger.AddExceptionToEntry(
					new CommonComponents.Instrumentation.LogEntry(
						(short)1
						, "Механизм доступа к конфигурационной информации."
						, "Невозможно получить HostEngineService нулевого хоста"){Level = CommonComponents.Instrumentation.InstrumentationLevel.Critical}
						, ex
						, false)
					);
				// Logged as critical and rethrown, so the service cannot be created without a root
				// host.
				throw;
			}

			_rootHostEngineService = currentHostEngineService;
		}

		/// <summary>
		/// Возвращает загрузчик конфигурации
		/// </summary>
		/// <returns></returns>
		IConfigurationLoader GetConfigurationLoader()
		{
			// The cast to ILocalConfigurationLoader below relies on the published loader
			// implementing both interfaces.
			return _rootHostEngineService.HostPublishedServices.GetService<IConfigurationLoader>();
		}

		/// <summary>
		/// Загруженный профиль
		/// </summary>
		private sealed class ProfileProperties : ProfileData
		{
			/// <summary>
			/// Является ли динамический профиль статическим
			/// </summary>
			public bool IsStatic { get; private set; }

			/// <summary>
			/// Имя конфигурационного файла
			/// </summary>
			public string FullFileName { get; set; }

			public ProfileProperties(bool isStatic, string fullFileName)
			{
				IsStatic = isStatic;
				FullFileName = fullFileName;
			}

			public override bool Validate(out Exception ex)
			{
				throw new NotImplementedException();
			}
		}

		#region IProfileService Members

		/// <summary>
		/// Возвращает true, если профиль загружен
		/// </summary>
		/// <param name="profileInfo"></param>
		/// <returns></returns>
		bool IProfileService.IsDownloaded(ProfileInfo profileInfo)
		{
			ProfileProperties profileProperties;
			// Downloaded means resolved properties are already attached; the file content itself
			// may not be loaded.
			return profileInfo.TryGetData<ProfileProperties>(out profileProperties);
		}

		/// <summary>
		/// Загружает профиль
		/// </summary>
		/// <param name="profileInfo"></param>
		void IProfileService.Download(ProfileInfo profileInfo)
		{
			InternalDownload(profileInfo);
		}

		/// <summary>
		/// Загружает профиль
		/// </summary>
		/// <param name="profileInfo"></param>
		/// <param name="dataProvider"></param>
		void IProfileService.Download(ProfileInfo profileInfo, IProfileDataProvider dataProvider)
		{
			ProfileProperties profileProperties = InternalDownload(profileInfo);

			ProfileData data;
			// The data provider reads the resolved file; for an unnamed profile that path is
			// empty, so the default configuration's file, the domain's own, is passed.
			data = dataProvider.CreateProfileData(profileInfo, new FileInfo(String.IsNullOrEmpty(profileProperties.FullFileName)
				? AppDomain.CurrentDomain.SetupInformation.ConfigurationFile : profileProperties.FullFileName));

			profileInfo.AttachData(data);
		}

		/// <summary>
		/// Проверяет, является ли профиль статическим
		/// </summary>
		/// <param name="profileInfo"></param>
		/// <returns></returns>
		bool IProfileService.IsStatic(ProfileInfo profileInfo)
		{
			// Resolving the profile is needed to know whether it is static, so this call may
			// contact the server.
			var profile = InternalDownload(profileInfo);
			return profile.IsStatic;
		}

		/// <summary>
		/// Загружает конфигурационный профиль по его идентификационным данным
		/// </summary>
		/// <param name="profileInfo"></param>
		/// <returns></returns>
		private ProfileProperties InternalDownload(ProfileInfo profileInfo)
		{
			ProfileProperties profileProperties;

			// Resolution happens once per ProfileInfo; later calls reuse the attached result, so a
			// dynamic file path stays fixed for that ProfileInfo even after it expires.
			if (profileInfo.TryGetData<ProfileProperties>(out profileProperties) == false)
			{
				bool isStatic;
				string configFileName;

				// An unnamed profile is treated as static with no file and never reaches the
				// loader.
				if (profileInfo.Name.Length != 0)
				{
					configFileName = ((ILocalConfigurationLoader)GetConfigurationLoader()).GetProfileFileName(GetHostName(), profileInfo.Name, out isStatic);
				}
				else
				{
					isStatic = true;
					configFileName = String.Empty;
				}

				// Attached via a factory; if another caller attached first, the returned instance
				// may be that one.
				profileProperties = profileInfo.AttachData<ProfileProperties>(
					(pi) => new ProfileProperties(isStatic, configFileName));
			}

			return profileProperties;
		}

		/// <summary>
		/// Возвращает текущее имя хоста
		/// </summary>
		/// <returns></returns>
		private String GetHostName()
		{
			return Host.Current.CurrentStatusInfo.HostName;
		}

		#endregion
	}
}
