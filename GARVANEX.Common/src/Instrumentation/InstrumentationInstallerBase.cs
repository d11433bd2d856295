/*
 * Installs and removes event log sources and performance counter categories declared by attributes
 * in other assemblies. Install reads assembly paths from command-line arguments with the keys
 * built by CreateParametrKeys and saves them in the installer state. It then loads each assembly
 * and adds EventLogInstaller and PerformanceCounterInstaller children before the base Installer
 * runs them. Uninstall rebuilds the same children from the saved paths so the base class can
 * remove them. Event sources come from public static string fields of the one type marked
 * EventSourcesAttribute; counters come from types marked PerformanceCounterAttribute, grouped by
 * category.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

using CommonComponents.Instrumentation;

namespace GARVANEX.Common.Instrumentation {
	///<summary> Базовый класс для инсталлера библиотеки. </summary>
	[RunInstaller(true)]
	public class InstrumentationInstallerBase : Installer {

		/// <summary> Назавание для параметра пути сборок. </summary>
		private const string assembliesPath = "GARVANEX.Assemblies.Path";

		/// <summary> Массив назаний ключей входных параметров. </summary>
		private string[] _parametrKeys;

		/// <summary> Допустимые форматы ключей параметров. </summary>
		private readonly string[] _keyFormat = new[] { "/{0}:", "-{0}:" };

		/// <summary> Стринги для параметров обрабатываемых сборок.</summary>
		private readonly string[] _keyAssemblyNames = new[] { "DATA", "D" };

		#region Constructor
		/// <summary> Конструктор.</summary>
		public InstrumentationInstallerBase() { }

		#endregion Constructor

		#region Methods
		#region overrides
		///<summary>See <see cref="Installer.Install"/>.</summary>
		public override void Install(IDictionary stateSaver) {
			// The keys must exist before GetAssembliesPaths, which matches each argument against
			// them; Uninstall skips this because it reads its paths from saved state.
			_parametrKeys = this.CreateParametrKeys();

			// получение путей устанавливаемых сборок 
			var assembliesPaths = GetAssembliesPaths();
			if (assembliesPaths != null) {
				// Stored as a string array, the type Uninstall casts it back to; an empty list is
				// saved as an empty array.
				stateSaver[assembliesPath] = assembliesPaths.ToArray();
			}

			// получение устанавливаемых сборок
			var instaledAssemblies = GetInstaledAssemblies(assembliesPaths);

			// Children must be added before base.Install, which is what runs them.
			CreateInstallers(instaledAssemblies);
			base.Install(stateSaver);
		}

		///<summary>See <see cref="Installer.Uninstall"/>.</summary>
		public override void Uninstall(IDictionary savedState) {
			if (savedState.Contains(assembliesPath)) {
				var rawArray = savedState[assembliesPath];
				// A value of any other type becomes null here, which GetInstaledAssemblies treats
				// as no assemblies, so only base.Uninstall runs.
				var array = rawArray as string[];
				savedState.Remove(assembliesPath);

				var instaledAssemblies = GetInstaledAssemblies(array);
				CreateInstallers(instaledAssemblies);
			}
			base.Uninstall(savedState);
		}
		#endregion overrides

		/// <summary> Нормализует имя: символы, кроме латинских букв, приводит к нижнему регистру. </summary>
		private static string NormalizeName(string name) {
			var sb = new StringBuilder();
			foreach (var character in name) {
				// Latin letters keep their case and all other characters are lowercased, so
				// "Очередь A" becomes "очередь A"; digits and punctuation pass through unchanged.
				if ((character >= 'A' && character <= 'Z') || (character >= 'a' && character <= 'z')) {
					sb.Append(character);
					continue;
				}
				sb.Append(Char.ToLower(character));
			}

			return sb.ToString();
		}

		/// <summary> Создает инсталлеры. </summary>
		/// <param name="instaledAssemblies">Инсталируемые сборки.</param>
		private void CreateInstallers(ICollection<Assembly> instaledAssemblies) {
			if (instaledAssemblies == null || instaledAssemblies.Count == 0) {
				return;
			}
			// создание установщиков для источников событий
			var eventLogInstallers = this.CreateEventLogInstallers(instaledAssemblies);

			if (eventLogInstallers != null && eventLogInstallers.Count > 0) {
				// Event log installers are added ahead of counter installers, so they run first.
				Installers.AddRange(eventLogInstallers.ToArray());
			}

			// создание установщиков для счетчиков
			var performanceCounterInstallers = this.CreatePerformanceCounterInstallers(instaledAssemblies);

			if (performanceCounterInstallers != null && performanceCounterInstallers.Count > 0) {
				Installers.AddRange(performanceCounterInstallers.ToArray());
			}
		}

		/// <summary> Получение пути сборок.</summary>
		private List<string> GetAssembliesPaths() {
			// The argument list includes the executable path, so with two or fewer arguments this
			// returns null and no paths are saved.
			if (Environment.GetCommandLineArgs().Length <= 2) {
				return null;
			}

			var args = new List<string>();
			foreach (var arg in Environment.GetCommandLineArgs()) {
				foreach (var item in _parametrKeys) {
					// Compares only the first item.Length characters, case-insensitively; for
					// "/d:lib.dll" the key "/D:" matches and "lib.dll" is kept, while an argument
					// shorter than a key is compared whole and cannot match it.
					var temp = arg.Substring(0, (item.Length > arg.Length) ? arg.Length : item.Length);

					if (String.Compare(temp, item, true) != 0) {
						continue;
					}

					var data = arg.Substring(item.Length);
					args.Add(data);
				}
			}

			return args;
		}

		/// <summary> Получение устанавливаемых сборок. </summary>
		/// <param name="assembliesPaths">Пути к сборкам.</param>
		private List<Assembly> GetInstaledAssemblies(ICollection<string> assembliesPaths) {
			// Returns null rather than an empty list when there are no paths; CreateInstallers
			// treats both the same.
			if (assembliesPaths == null || assembliesPaths.Count == 0) {
				return null;
			}

			var result = new List<Assembly>();
			foreach (string path in assembliesPaths) {
				// A path that cannot be loaded throws out of Install or Uninstall.
				result.Add(Assembly.LoadFrom(path));
			}
			
			return result;
		}

		/// <summary> Создание установщиков для источников событий. </summary>
		/// <param name="instaledAssemblies">Сборки, для которых необходимо создать установщики.</param>
		private List<EventLogInstaller> CreateEventLogInstallers(ICollection<Assembly> instaledAssemblies) {
			if (instaledAssemblies == null || instaledAssemblies.Count == 0) {
				return null;
			}

			var eventLogInstallers = new List<EventLogInstaller>();
			foreach (var assembly in instaledAssemblies) {
				var createdInstallers = this.CreateEventLogInstallerFromAssembly(assembly);

				if (createdInstallers != null && createdInstallers.Count > 0) {
					eventLogInstallers.AddRange(createdInstallers);
				}
			}
			return eventLogInstallers;
		}

		/// <summary> Создание установщика для источников событий. </summary>
		/// <param name="assembly">Сборка, для которой необходимо создать установщик.</param>
		private List<EventLogInstaller> CreateEventLogInstallerFromAssembly(Assembly assembly) {
			Type eventSources = null;
			foreach (var exportedType in assembly.GetExportedTypes()) {
				if (exportedType.IsDefined(typeof(EventSourcesAttribute), false) == false) {
					continue;
				}

				var attrs = exportedType.GetCustomAttributes(typeof(EventSourcesAttribute), false);
				if (attrs == null || attrs.Length <= 0) {
					continue;
				}
				// Only one exported type per assembly may carry EventSourcesAttribute; a second
				// throws InvalidOperationException naming both types.
				if (eventSources != null) {
					throw new InvalidOperationException(
						"Атрибут EventSources указан у более чем одного класса (" + eventSources.FullName + " и " + exportedType + ")");
				}
				eventSources = exportedType;
			}

			var result = new List<EventLogInstaller>();
			if (eventSources == null) {
				return result;
			}
			// Only public static fields declared on that type itself are read, not inherited ones;
			// the FieldInfo cast below holds because only fields are requested.
			var members = eventSources.FindMembers(MemberTypes.Field, BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Static, null, null);
			foreach (var memberInfo in members) {
				var fieldInfo = (FieldInfo)memberInfo;
				// Non-string fields are skipped; each string field's value becomes one source
				// registered in the Application log.
				if (fieldInfo.FieldType != typeof(string)) {
					continue;
				}
				var sourceName = (string)fieldInfo.GetValue(null);
				var elinr = new EventLogInstaller {
					Source = sourceName,
					Log = "Application",
				};
				result.Add(elinr);
			}
			return result;
		}

		/// <summary> Создание установщика для счетчиков. </summary>
		/// <param name="instaledAssemblies">Сборки, для которых необходимо создать установщики.</param>
		private List<PerformanceCounterInstaller> CreatePerformanceCounterInstallers(ICollection<Assembly> instaledAssemblies) {
			if (instaledAssemblies == null || instaledAssemblies.Count == 0) {
				return null;
			}

			var performanceCounterInstallers = new List<PerformanceCounterInstaller>();
			foreach (var assembly in instaledAssemblies) {
				var installers = CreatePerformanceCounterInstallerFromAssembly(assembly);

				if (installers != null && installers.Count > 0) {
					performanceCounterInstallers.AddRange(installers);
				}
			}
			return performanceCounterInstallers;
		}

        /// <summary> Создание установщика для счетчиков для указанной сборки.</summary>
		/// <param name="assembly"> Исследуемая сборка.</param>
		private List<PerformanceCounterInstaller> CreatePerformanceCounterInstallerFromAssembly(Assembly assembly) {
			// получение информации об установщиках для доступных типов
			var attrs = new List<PerformanceCounterAttribute>();

			foreach (var exportedType in assembly.GetExportedTypes()) {
				if (exportedType.IsDefined(typeof(PerformanceCounterAttribute), false) == false) {
					continue;
				}

				var attr = exportedType.GetCustomAttributes(typeof(PerformanceCounterAttribute), false);
				if (attr == null || attr.Length <= 0) {
					continue;
				}

				// Only the first PerformanceCounterAttribute on a type is used.
				var perfomanceCounterAttribute = (PerformanceCounterAttribute)attr[0];
				attrs.Add(perfomanceCounterAttribute);
			}

			// Returns null rather than an empty list when the assembly declares no counters; the
			// caller checks for both.
			if (attrs.Count == 0) {
				return null;
			}

			// линк счетчиков
			foreach (var perfCounter in attrs.ToArray()) {
				// A counter naming a base type links to that type's attribute, and the base type
				// must itself carry PerformanceCounterAttribute, or InvalidOperationException is
				// thrown.
				if (perfCounter.BaseCounterType != null) {
					if (perfCounter.BaseCounterType.IsDefined(typeof(PerformanceCounterAttribute), false) == false) {
						throw new InvalidOperationException(
							string.Format("Для класса \"{0}\" не указан атрибут PerformanceCounterAttribute.", perfCounter.BaseCounterType.FullName));
					}

					var attr = perfCounter.BaseCounterType.GetCustomAttributes(typeof(PerformanceCounterAttribute), false);
					var perfomanceCounterAttribute = (PerformanceCounterAttribute)attr[0];
					// The base attribute is attached here and then removed from attrs, so it is
					// installed together with the counter that references it rather than as its
					// own entry.
					perfCounter.BaseCounterTypeAttr = perfomanceCounterAttribute;

					// удаление счетчика _Base
					attrs.Remove(perfomanceCounterAttribute);
				}
			}

			// создание установщиков
			var performanceCounterInstallers = new List<PerformanceCounterInstaller>();

			foreach (var attr in attrs) {
				var installer = CreatePerformanceCounterInstaller(attr);
				// Categories are compared case-insensitively. If counters A and B are both in
				// category "svc", B's counters are appended to A's installer, which keeps A's
				// CategoryHelp and CategoryType.
				var existing = performanceCounterInstallers.FirstOrDefault(i => String.Compare(i.CategoryName, installer.CategoryName, true) == 0);
				if (existing != null) {
					foreach (CounterCreationData counter in installer.Counters) {
						existing.Counters.Add(counter);
					}
					continue;
				}
				performanceCounterInstallers.Add(installer);
			}

			return performanceCounterInstallers;
		}

		/// <summary> Создание установщика для конкретного счетчика. </summary>
		/// <param name="attr"> Атрибут счетчика. </param>
		private PerformanceCounterInstaller CreatePerformanceCounterInstaller(PerformanceCounterAttribute attr) {
			var performansCounterInstaler = new PerformanceCounterInstaller();
			// Category and counter names are normalized; help texts and types are copied as given.
			performansCounterInstaler.CategoryName = NormalizeName(attr.CategoryName);
			performansCounterInstaler.CategoryHelp = attr.CategoryHelp;
			performansCounterInstaler.CategoryType = attr.CategoryType;

			var counterData = new CounterCreationData(NormalizeName(attr.CounterName), attr.CounterHelp, attr.CounterType);
			performansCounterInstaler.Counters.Add(counterData);

			if (attr.BaseCounterTypeAttr != null) {
				var baseCounterData = new CounterCreationData(
					NormalizeName(attr.BaseCounterTypeAttr.CounterName), 
					attr.BaseCounterTypeAttr.CounterHelp, 
					attr.BaseCounterTypeAttr.CounterType);

				// The base counter is added directly after the counter it supports, the position
				// Windows requires for base counters.
				performansCounterInstaler.Counters.Add(baseCounterData);
			}

			return performansCounterInstaler;
		}

		/// <summary> Получение ключей параметров.</summary>
		private string[] CreateParametrKeys() {
			// Two formats times two names gives four keys, produced format-first: "/DATA:", "/D:",
			// "-DATA:", "-D:".
			var keys = new string[this._keyFormat.Length * this._keyAssemblyNames.Length];

			var j = 0;
			foreach (var format in this._keyFormat) {
				foreach (var assemblyName in this._keyAssemblyNames) {
					keys[j] = String.Format(format, assemblyName);
					j++;
				}
			}
			return keys;
		}
		#endregion Methods
	}
}
