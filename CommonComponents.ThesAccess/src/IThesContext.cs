/*
 * Carries a named configuration and a flag for ignoring the cache.
 */
namespace CommonComponents.ThesAccess
{
	public interface IThesContext
	{
		string NamedConfig {get; set;}
		bool IgnoreCache {get; set;}
	}
}
