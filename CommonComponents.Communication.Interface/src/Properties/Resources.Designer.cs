namespace CommonComponents.Communication.Properties {
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;

	/// <summary>
	///     Строго типизированный класс ресурсов для поиска локализованных строк.
	/// </summary>
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources {
		private static global::System.Resources.ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources() { }

		/// <summary>
		///     Получает кэшированный экземпляр диспетчера ресурсов.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (Object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager manager =
						new global::System.Resources.ResourceManager("CommonComponents.Communication.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = manager;
				}

				return resourceMan;
			}
		}

		/// <summary>
		///     Получает или задает культуру, используемую для поиска ресурсов.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		///     Получает сообщение о том, что текущий контекст взаимодействия уже установлен.
		/// </summary>
		internal static string EM_CurrentCummunicationContext_AlreadySet {
			get { return ResourceManager.GetString("EM_CurrentCummunicationContext_AlreadySet", resourceCulture); }
		}
	}
}
