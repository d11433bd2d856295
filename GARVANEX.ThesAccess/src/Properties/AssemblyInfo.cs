using System.Runtime.CompilerServices;

// ClassifierServiceBase (GARVANEX.ThesAccess.Local) keeps classifiers in ThesAccesCache/CacheItem.
[assembly: InternalsVisibleTo("GARVANEX.ThesAccess.Local")]
