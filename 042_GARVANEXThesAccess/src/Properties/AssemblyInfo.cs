using System.Runtime.CompilerServices;

// ClassifierServiceBase (043) keeps classifiers in ThesAccesCache/CacheItem.
[assembly: InternalsVisibleTo("GARVANEX.ThesAccess.Local")]
