/*
 * Answers Exist and LookUp requests from an in-memory copy of the whole classifier. Every request
 * goes through GetCacheItem, which finds the named configuration from the context and checks that
 * it and the classifier exist. It then either takes the cached entry or creates the configured
 * provider, fetches all records and caches them. Derived classes supply only the reader-style
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Cache;
using GARVANEX.ThesAccess.Config.Service;
using GARVANEX.ThesAccess.Properties;

namespace GARVANEX.ThesAccess.Library
{
	/// <summary>
	/// Classifier service over the "thesaccess.service" section of a configuration profile: a classifier is read
	/// whole from the provider of its named configuration, kept in that configuration's cache manager, and every
	/// request is answered from the cached copy.
	/// </summary>
	public abstract class ClassifierServiceBase : IClassifierService
	{
		/// <summary>
		/// Static, so every instance shares one cache. Entries are kept apart by cache manager name
		/// and by a key built from the named configuration and the classifier.
		/// </summary>
		private static readonly ThesAccesCache cache = new ThesAccesCache();
		private readonly string _configProfileName;

		protected ClassifierServiceBase(string configProfileName)
		{
			_configProfileName = configProfileName;
		}

		public bool Exist(IRequest request, object context)
		{
			return GetCacheItem(request, context).Exist(request);
		}

		public IFetch<IDataItem> LookUp(IRequest request, object context)
		{
			CacheItem item = GetCacheItem(request, context);
			// When FetchFields is null, every configured field is returned. A requested name that
			// is not configured throws KeyNotFoundException from the dictionary indexer.
			IEnumerable<string> fields = request.FetchFields ?? item.FieldDesc.Keys;
			return new DataItemFetch(item.LookUp(request), fields.Select(name => (IDisplayColumn)new DisplayColumn(
				name, item.FieldDesc[name].PropertyType.FullName, item.FieldDesc[name].Caption)).ToList());
		}

		public IFetch<T> LookUp<T, TM>(IRequest request, object context)
			where TM : T, IAccessorInitializer, new()
		{
			var fetch = new ClassifierItemFetch<T, TM>();
			fetch.AddRange(GetCacheItem(request, context).LookUp(request));
			return fetch;
		}

		public abstract IItemReader<T> LookUpReader<T, TM>(IRequest request, object context)
			where TM : T, IAccessorInitializer, new();

		public abstract IItemReader<IDataItem> LookUpReader(IRequest request, object context);

		/// <summary>
		/// The context is the named configuration, as a string or an IThesContext (whose IgnoreCache reloads).
		/// </summary>
		private CacheItem GetCacheItem(IRequest request, object context)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}
			IThesContext thesContext = context as IThesContext;
			// A context that is neither an IThesContext nor a string gives null here and is
			// refused below, as is an empty name.
			string namedConfig = thesContext != null ? thesContext.NamedConfig : context as string;
			if (string.IsNullOrEmpty(namedConfig))
			{
				throw new ArgumentException(Resource.InvalidThesContext, "context");
			}

			ServiceNamedConfigElement config = Utils.GetConfigurationSection<ServiceSection>(_configProfileName).NamedConfigs[namedConfig];
			if (config == null)
			{
				throw new InvalidOperationException(string.Format(Resource.uniNamedConfigNotFound, namedConfig));
			}
			ServiceClassifierElement classifier = config.Classifiers[request.ClassifierName];
			if (classifier == null)
			{
				throw new InvalidOperationException(string.Format(Resource.uniClassifierNotFound, request.ClassifierName));
			}

			CacheSettingsElement settings = config.CacheSettings;
			string key = ThesAccesCache.GetClassifierCacheKey(namedConfig, classifier.Name);
			// With IgnoreCache set, the lookup is skipped, so the classifier is reloaded from the
			// provider and added to the cache again under the same key.
			CacheItem item = thesContext != null && thesContext.IgnoreCache ? null : cache.GetData(settings.CacheManagerName, key);
			if (item == null)
			{
				// ToDictionary throws if two properties share a name. Each property's type
				// description is converted to a Type here.
				var fields = classifier.Properties.Cast<ServiceClassifierPropertyElement>().ToDictionary(p => p.Name,
					p => new FieldDescription(p.Name, Utils.ConvertTypeDescriptionToTypeObject(p.Type), p.Index, p.Caption));
				// A new provider is created and initialised for every load. Its request names only
				// the classifier, so all of the classifier's records are fetched.
				item = new CacheItem(namedConfig, fields, CreateProvider(config).LookUp(new Request(classifier.Name), namedConfig));
				cache.Add(settings.CacheManagerName, key, item, settings.DefaultCacheExpirationType, settings.DefaultCacheExpirationTimeInSeconds);
			}
			return item;
		}

		private IProvider CreateProvider(ServiceNamedConfigElement config)
		{
			IProvider provider;
			try
			{
				// Type.GetType with true throws when the type is not found. That failure, a
				// constructor failure or a failed cast all come out as InvalidOperationException,
				// with the original exception as the inner one.
				provider = (IProvider)Activator.CreateInstance(Type.GetType(config.ProviderType, true));
			}
			catch (Exception e)
			{
				throw new InvalidOperationException(Resource.LoadProviderFailed, e);
			}
			// The provider receives the profile name and its parameters as a plain key-to-value
			// dictionary.
			provider.Init(_configProfileName, config.ProviderParameters.AllKeys.ToDictionary(k => k, k => config.ProviderParameters[k].Value));
			return provider;
		}
	}
}
