/*
 * Hosts template loading. It keeps container activators keyed by container type name and template
 * resolvers keyed by host, and it owns its own service collection and type resolver. The protected
 * constructor fixes the order of setup: services and dictionaries are created, Initialize
 * registers activators and resolvers through virtual hooks, then Activate loads the default and
 * system type templates. Opening a template parses the address, picks the resolver by host, asks
 * it for a reader and lets that reader deserialize, build and validate the container.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using System.Xml.Serialization;
using CommonComponents.Shared;
using CommonComponents.Shared.Errors;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	public class TemplateEngineBase : ITemplateEngine
	{
		/// <summary>
		/// Container type segment used in both built-in type template addresses that Activate
		/// builds.
		/// </summary>
		private const string STR_DeclarationsTemplateListType = "DeclarationsTemplateListType";

		/// <summary>
		/// Host of the built-in resource reader and of the type template addresses built in
		/// Activate.
		/// </summary>
		public const string DefaultHost = "commoncomponents.templates";

		private ActivatorDictionary activators;

		private ResolverDictionary templateResolvers;

		private TemplateTypesResolver typesResolver;

		/// <summary>
		/// Set during activation to a sub-resolver of typesResolver that holds the default types;
		/// null until then.
		/// </summary>
		private TemplateTypesResolver userRootTypesResolver;

		private IServiceCollection templateServices;

		private ITemplateValidationLog validationLog;

		private ILoggerService loggerService;


		#region Ctor. Properties & Initialize


		/// <summary>
		/// Uses the global host's services and a new PolicyContainer, so constructing the engine
		/// also activates the built-in types at once.
		/// </summary>
		public TemplateEngineBase()
			: this(Host.Services, new PolicyContainer())
		{
		}

		protected TemplateEngineBase(IServiceCollection parentServiceCollection, PolicyContainer policyContainer)
		{
			if (parentServiceCollection == null)
			{
				throw new ArgumentNullException("parentServiceCollection");
			}

			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			// The parent collection must supply a factory and a logger; the engine's own services
			// live in a new collection from that factory, not in the parent.
			IServiceCollectionFactoryService serviceCollectionFactory = parentServiceCollection.Get<IServiceCollectionFactoryService>();

			this.loggerService = parentServiceCollection.Get<ILoggerService>();

			this.templateServices = serviceCollectionFactory.CreateServiceCollection();
			// A validation log found in the parent is shared; otherwise a new one is created and
			// registered only in the engine's own collection.
			if (!parentServiceCollection.TryGet<ITemplateValidationLog>(out this.validationLog))
			{
				this.validationLog = templateServices.AddNew<TemplateValidationLog, ITemplateValidationLog>();
			}
			this.activators = new ActivatorDictionary();
			this.templateResolvers = new ResolverDictionary();
			this.typesResolver = new TemplateTypesResolver();

			// Registered before the virtual hooks below run, so overrides already find the engine
			// and type resolver in TemplateServices.
			this.templateServices.Add<ITemplateEngine>(this);
			this.templateServices.Add<TemplateTypesResolver>(this.typesResolver);

			// Initialize and Activate reach virtual methods from the constructor; overrides in a
			// derived class run before that class's own constructor body, so they cannot rely on
			// its fields being set.
			Initialize(policyContainer);

			Activate(policyContainer);
		}

		/// <remarks>
		///  Инициализация шаблонизатора
		/// </remarks>
		public void Initialize(PolicyContainer policyContainer)
		{
			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			// Calling Initialize again registers another activator and resolver; a key already
			// present makes Dictionary.Add throw ArgumentException.
			RegisterTemplateActivators(policyContainer);
			RegisterTemplateResolvers(policyContainer);
		}

		protected virtual void RegisterTemplateActivators(PolicyContainer policyContainer)
		{
			RegisterTemplateActivator(new TemplateTypesActivatorBase());
		}

		protected virtual void RegisterTemplateResolvers(PolicyContainer policyContainer)
		{
			TemplateResolverBase resolver = new TemplateResolverBase();
			AddTemplateResolver(resolver);
			// The built-in reader serves templates from this assembly's resources under the
			// "assembly" scheme and DefaultHost.
			resolver.AddReader(new ResourceTemplateReader("assembly", DefaultHost, Templates.Properties.Resources.ResourceManager));
		}

		public IServiceCollection TemplateServices
		{
			get { return this.templateServices; }
		}

		#endregion


		#region Activate

		protected virtual void ActivateEngineInternal(PolicyContainer policyContainer, Uri defaultTypesTemplateAddress, Uri typesTemplateAddress)
		{
			if (defaultTypesTemplateAddress == null)
			{
				throw new ArgumentNullException("defaultTypesTemplateAddress");
			}

			if (typesTemplateAddress == null)
			{
				throw new ArgumentNullException("typesTemplateAddress");
			}

			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			TemplateValidationResult result = new TemplateValidationResult();
			// Both loads write into result. Opening errors throw at once from OpenTemplate because
			// throwIfErrors is true, while load errors are collected and thrown together after
			// this block.
			using (TemplateValidationTransaction primaryTransaction = TemplateValidationTransaction.Create<string>(result, this.validationLog, "Загрузка первичных типов", MethodBase.GetCurrentMethod().Name, ""))
			{
				// 1. Открываем шаблон с типами по умолчанию и загружаем через его активатор.
				ITemplateContainerDepot containerWithDefaultTypes = OpenTemplate(policyContainer, defaultTypesTemplateAddress, true);

				// Default types go straight into a sub-resolver named "UserRootTypesResolver", not
				// through an activator; a container that is not a DeclarationsTemplateListType
				// throws InvalidCastException.
				using (TemplateValidationTransaction t0 = primaryTransaction.CreateChild<string>("Загрузка шаблона типов", defaultTypesTemplateAddress.AbsoluteUri, "Контейнер шаблона: " + (containerWithDefaultTypes.TemplateContainer.Description ?? "<без описания>")))
				{
					userRootTypesResolver = typesResolver.GetSubResolver("UserRootTypesResolver");
					userRootTypesResolver.LoadTypes(policyContainer, t0, (DeclarationsTemplateListType)(containerWithDefaultTypes.TemplateContainer));
				}

				// 2. Открываем шаблон общих типов и загружаем через его активатор.
				ITemplateContainerDepot containerWithSystemTypes = OpenTemplate(policyContainer, typesTemplateAddress, true);
				// System types are loaded by the activator registered for the container's type,
				// cast to TemplateTypesActivatorBase, and that activator receives the engine
				// itself.
				using (TemplateValidationTransaction t0 = primaryTransaction.CreateChild<string>("Загрузка шаблона типов", typesTemplateAddress.AbsoluteUri, "Контейнер шаблона: " + (containerWithSystemTypes.TemplateContainer.Description ?? "<без описания>")))
				{
					((TemplateTypesActivatorBase)GetContainerActivator(containerWithSystemTypes.Address.ContainerType)).LoadSystemTypes(policyContainer, t0, this, (DeclarationsTemplateListType)(containerWithSystemTypes.TemplateContainer));
				}
			}

			// Checked after the using block has ended, so the messages from both loads are
			// gathered in ResultMessage.
			if (!result.IsValid)
			{
				throw new InvalidOperationException("Возникла ошибка активации системных шаблонов. Диагностика: " + result.ResultMessage);
			}
		}

		public void Activate(PolicyContainer policyContainer)
		{
			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			ActivateEngineInternal(
				policyContainer,
				new Uri(string.Format("assembly://{0}/{1}/{2}/1", DefaultHost, STR_DeclarationsTemplateListType, "DefaultTypes")),
				new Uri(string.Format("assembly://{0}/{1}/{2}/1", DefaultHost, STR_DeclarationsTemplateListType, "SystemTypes")));
		}

		public void Activate(PolicyContainer policyContainer, Uri typesTemplateAddress)
		{
			if (typesTemplateAddress == null)
			{
				throw new ArgumentNullException("typesTemplateAddress");
			}

			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			// Only the system types address can be replaced; the default types always come from
			// the built-in resource.
			ActivateEngineInternal(
				policyContainer,
				new Uri(string.Format("assembly://{0}/{1}/{2}/1", DefaultHost, STR_DeclarationsTemplateListType, "DefaultTypes")),
				typesTemplateAddress);
		}

		#endregion


		#region Resolvers (Management & Search)

		public void AddTemplateResolver(ITemplateResolver resolver)
		{
			if (resolver == null)
			{
				throw new ArgumentNullException("resolver");
			}

			// Keyed by the resolver's Host; a second resolver for the same host makes
			// Dictionary.Add throw ArgumentException.
			this.templateResolvers.Add(resolver.Host, resolver);
		}

		public ITemplateResolver GetTemplateResolver(Uri address)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			// The indexer throws KeyNotFoundException for an unregistered host, where the Try
			// methods return false instead.
			return this.templateResolvers[address.Host];
		}

		public ITemplateResolver GetTemplateResolver(string hostName)
		{
			if (hostName == null)
			{
				throw new ArgumentNullException("hostName");
			}

			return this.templateResolvers[hostName];
		}

		public bool TryGetTemplateResolver(Uri address, out ITemplateResolver resolver)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			return this.templateResolvers.TryGetValue(address.Host, out resolver);
		}

		public bool TryGetTemplateResolver(string hostName, out ITemplateResolver resolver)
		{
			if (hostName == null)
			{
				throw new ArgumentNullException("address");
			}

			return this.templateResolvers.TryGetValue(hostName, out resolver);
		}

		/// <summary>
		/// This overload uses the address as given, while the Uri overload below lets the chosen
		/// resolver parse it first; both throw InvalidOperationException for an unknown host.
		/// </summary>
		public ITemplateReader GetReaderForAddress(TemplateAddress address)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			ITemplateResolver resolver = null;
			if (!this.templateResolvers.TryGetValue(address.Host, out resolver))
			{
				throw new InvalidOperationException(String.Format(Properties.Resources.TMPL_UnknownResolver, address.Scheme, address.Host));
			}

			return resolver.ResolveReader(address);
		}

		public ITemplateReader GetReaderForAddress(Uri address)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			ITemplateResolver resolver = null;
			if (!this.templateResolvers.TryGetValue(address.Host, out resolver))
			{
				throw new InvalidOperationException(String.Format(Properties.Resources.TMPL_UnknownResolver, address.Scheme, address.Host));
			}
			
			// Parsing is delegated to the resolver found for the address's host.
			TemplateAddress templateAddress = resolver.ParseUri(address);

			return resolver.ResolveReader(templateAddress);
		}

		#endregion


		#region TypeResolver

		public TemplateTypesResolver TypeResolver
		{
			get { return this.typesResolver; }
		}

		#endregion


		#region Templates Activators

		public void RegisterTemplateActivator(ITemplateContainerActivator activator)
		{
			if (activator == null)
			{
				throw new ArgumentNullException("activator");
			}

			// Keyed by TemplateContainerTypeName, the name that TemplateReaderBase.ReadContainer
			// later passes to GetContainerActivator; a duplicate name throws ArgumentException.
			this.activators.Add(activator.TemplateContainerTypeName, activator);
		}

		public ITemplateContainerActivator GetContainerActivator(string containerTypeName)
		{
			if (String.IsNullOrEmpty(containerTypeName))
			{
				throw new ArgumentNullException("containerTypeName");
			}

			// A type name with no registered activator throws KeyNotFoundException.
			return this.activators[containerTypeName];
		}

		#endregion


		/// <summary>
		/// Adds one reader to every current resolver whose host it supports, skipping resolvers it
		/// reports as already attached; resolvers added later do not receive it.
		/// </summary>
		public void RegisterReaderInMultipleHost(ITemplateReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			foreach (ITemplateResolver item in this.templateResolvers.Values)
			{
				if (reader.CanSupportHost(item.Host) && !reader.IsAttachedTo(item))
				{
					item.AddReader(reader);
				}
			}
		}

		public ITemplateResolver AddHost(string hostName)
		{
			if (String.IsNullOrEmpty(hostName))
			{
				throw new ArgumentNullException("hostName");
			}

			// Registered under the new resolver's Host; a host already registered throws
			// ArgumentException from Dictionary.Add.
			TemplateResolverBase resolver = new TemplateResolverBase(hostName);

			AddTemplateResolver(resolver);

			return resolver;
		}

		public TemplateTypesResolver UserRootTypesResolver
		{
			// Falls back to the root typesResolver until activation has created the user root
			// sub-resolver.
			get { return userRootTypesResolver != null ? userRootTypesResolver : typesResolver; }
		}


		#region Open Template

		/// <summary>
		/// Runs its own validation scope. With throwIfErrors false, an invalid container is still
		/// returned and its errors stay in this local result.
		/// </summary>
		public ITemplateContainerDepot OpenTemplate(PolicyContainer policyContainer, Uri address, bool throwIfErrors)
		{
			TemplateValidationResult validationResult = new TemplateValidationResult();
			ITemplateContainerDepot context;

			using (TemplateValidationTransaction primaryTransaction = TemplateValidationTransaction.Create<Uri>(validationResult, this.validationLog, "Чтение контейнера шаблона.", address, null))
			{
				context = OpenTemplate(policyContainer, primaryTransaction, address);
			}

			// Checked only after the transaction's using block has ended.
			if (!validationResult.IsValid)
			{
				if (throwIfErrors)
				{
					throw new TemplateValidationException(address, validationResult.ResultMessage);
				}
			}

			return context;
		}

		public ITemplateContainerDepot OpenTemplate(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, Uri address)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			// Лог-скоуп на открытие шаблона.
			var openLogScopeArgs = new Dictionary<string, string>();
			openLogScopeArgs.Add("adress", address.ToString());
			// The open is wrapped in a log scope at Critical level that carries the address.
			using (var openLogScope = new LogScope2State(loggerService, new LogEntry(1, GetType().FullName, MethodBase.GetCurrentMethod().Name, openLogScopeArgs)
			{
				Level = InstrumentationLevel.Critical
			}))
			{
				TemplateAddress templateAddress = new TemplateAddress();
				// The address is parsed here by TemplateAddress itself, not by a resolver as in
				// GetReaderForAddress(Uri).
				templateAddress.Parse(address);
				ITemplateContainerDepot retval = this.GetReaderForAddress(templateAddress).ReadContainer(policyContainer, validationTransaction, this, templateAddress);

				// A named template that is missing or not selected is only recorded as an error,
				// and the depot is returned either way.
				if (!String.IsNullOrEmpty(templateAddress.TemplateName))
				{
					if ((retval.CurrentTemplateDepot == null) || (!retval.CurrentTemplateDepot.IsSelected))
					{
						validationTransaction.AddErrorMessage("Шаблон с именем [{0}] не найден в контейнере с адресом [{1}].", templateAddress.TemplateName, retval.Address);
					}
				}

				return retval;
			}
		}
		#endregion


		#region Support Types

		private class ActivatorDictionary : Dictionary<string, ITemplateContainerActivator>
		{
			#region Ctor & Misc

			public ActivatorDictionary()
			{
			}

			#endregion
		}

		/// <summary>
		/// Keys compare case-sensitively, and lookups by Uri use Uri.Host, which the Uri class
		/// returns in lower case.
		/// </summary>
		private class ResolverDictionary : Dictionary<string, ITemplateResolver>
		{
			#region Ctor & Misc

			public ResolverDictionary()
			{
			}

			#endregion
		}

		#endregion
	}
}
