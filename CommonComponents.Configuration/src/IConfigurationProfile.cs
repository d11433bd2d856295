/*
 * An obsolete, profile-bound way to fetch typed configuration sections, where the implementing
 * object fixes the profile instead of each call passing a ProfileInfo, plus an IsStatic flag.
 */
namespace CommonComponents.Configuration
{
	using System;
	using System.Configuration;

	[Obsolete]
	public interface IConfigurationProfile
	{
		[Obsolete]
		TSection GetSection<TSection>()
			where TSection : ConfigurationSection;

		[Obsolete]
		TSection GetSection<TSection>(Predicate<TSection> predicate)
			where TSection : ConfigurationSection;

		[Obsolete]
		Boolean TryGetSection<TSection>(out TSection section)
			where TSection : ConfigurationSection;

		[Obsolete]
		Boolean TryGetSection<TSection>(Predicate<TSection> predicate, out TSection section)
			where TSection : ConfigurationSection;

		[Obsolete]
		Boolean IsStatic { get; }
	}
}
