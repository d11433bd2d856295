#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
	/// <summary>
	/// Представляет объектную модель доступа к конфигурационному файлу.
	/// </summary>
	public interface IConfigurationSourceService
	{
		/// <summary>
		/// Возвращает последовательность указанных конфигурационных разделов.
		/// </summary>
		/// <typeparam name="TConfigSection">Тип конфигурационного раздела.</typeparam>
		IEnumerable<TConfigSection> GetSections<TConfigSection>() where TConfigSection : ConfigurationSection;
		/// <summary>
		/// Возвращает последовательность указанных конфигурационных разделов.
		/// </summary>
		/// <typeparam name="TConfigSection">Тип конфигурационного раздела.</typeparam>
		/// <param name="localPredicate">Выражение обратного вызова, определяющее критерий поиска конфигурационных секций.</param>
		IEnumerable<TConfigSection> GetSections<TConfigSection>(Predicate<TConfigSection> localPredicate) where TConfigSection : ConfigurationSection;
		/// <summary>
		/// Возвращает первый элемент указанного конфигурационного раздела.
		/// </summary>
		/// <typeparam name="TConfigSection">Тип конфигурационного раздела.</typeparam>
		TConfigSection GetFirstSection<TConfigSection>() where TConfigSection : ConfigurationSection;
		/// <summary>
		/// Возвращает первый элемент указанного конфигурационного раздела.
		/// </summary>
		/// <typeparam name="TConfigSection">Тип конфигурационного раздела.</typeparam>
		/// <param name="localPredicate">Выражение обратного вызова, определяющее критерий поиска конфигурационной секций.</param>
		TConfigSection GetFirstSection<TConfigSection>(Predicate<TConfigSection> localPredicate) where TConfigSection : ConfigurationSection;
		/// <summary>
		/// Возвращает значение, указывающее, удалось ли найти в конфигурационных файлах указанный конфигурационный раздел.
		/// </summary>
		/// <typeparam name="TConfigSection">Тип конфигурационного раздела.</typeparam>
		/// <param name="section">Параметр, представляющий найденный раздел конфигурации.</param>
		bool TryGetFirstSection<TConfigSection>(out TConfigSection section) where TConfigSection : ConfigurationSection;
		/// <summary>
		/// Возвращает значение, указывающее, удалось ли найти в конфигурационных файлах указанный конфигурационный раздел.
		/// </summary>
		/// <typeparam name="TConfigSection">Тип конфигурационного раздела.</typeparam>
		/// <param name="section">Параметр, представляющий найденный раздел конфигурации.</param>
		/// <param name="localPredicate">Выражение обратного вызова, определяющее критерий поиска конфигурационной секции.</param>
		bool TryGetFirstSection<TConfigSection>(Predicate<TConfigSection> localPredicate, out TConfigSection section) where TConfigSection : ConfigurationSection;
	}
}
