/*
 * Declares lookups of typed configuration sections scoped to a profile: single-section or list
 * forms, each with an optional predicate filter, plus Try forms that report the outcome through a
 * Boolean with the section in an out parameter, and HasProfile to check a profile first.
 */
namespace CommonComponents.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;

	public interface IConfigurationDataService
	{
		bool HasProfile(ProfileInfo profileInfo);

		TSection GetSection<TSection>(ProfileInfo profileInfo)
			where TSection : ConfigurationSection;

		TSection GetSection<TSection>(ProfileInfo profileInfo, Predicate<TSection> predicate)
			where TSection: ConfigurationSection;

		IList<TSection> GetSectionList<TSection>(ProfileInfo profileInfo)
			where TSection : ConfigurationSection;

		IList<TSection> GetSectionList<TSection>(ProfileInfo profileInfo, Predicate<TSection> predicate)
			where TSection : ConfigurationSection;

		Boolean TryGetSection<TSection>(ProfileInfo profileInfo, out TSection section)
			where TSection : ConfigurationSection;

		Boolean TryGetSection<TSection>(ProfileInfo profileInfo, Predicate<TSection> predicate, out TSection section)
			where TSection : ConfigurationSection;
	}
}
