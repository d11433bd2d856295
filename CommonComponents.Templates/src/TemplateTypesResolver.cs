/*
 * Keeps a tree of type registries that map a template name and a tag name to the .NET types and
 * constructor parameters declared for that tag, and resolves and creates those types by name. Each
 * resolver holds its own template → tag → container table and a cache of named children. A lookup
 * that misses locally is retried along the Parent chain, and each tag container can also fall back
 * to the same template and tag in the resolver above the one that loaded it. Tables are filled by
 * RegisterSystemType, which stores types under empty template and tag names, or by ImportTypes and
 * LoadTypes, which open a declarations template through the engine and turn its tag entries into
 * TypeContainer and ParameterContainer objects. Declaration errors go to the
 * TemplateValidationTransaction instead of being thrown, so an entry can be stored with a null
 * Type or TypedValue.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	using System;
	using Array = System.Array;

	[SuppressMessage( "Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable" )]
	public sealed class TemplateTypesResolver
	{
		public const string UserRootTypesResolverName = "UserRootTypesResolver";

		/// <summary>
		/// A resolver made here is a root: Name and Parent stay null, so its misses end the lookup
		/// chain. Children get Name and Parent only through GetSubResolver and
		/// GetDetachedSubResolver, because both setters are private.
		/// </summary>
		public TemplateTypesResolver()
		{
		}

		/// <summary>
		/// Null for a root; otherwise the name passed to GetSubResolver or GetDetachedSubResolver.
		/// </summary>
		public string Name
		{
			get;
			private set;
		}

		/// <summary>
		/// The next resolver asked by TryResolveTag when a template or tag is missing here; null
		/// ends the chain.
		/// </summary>
		public TemplateTypesResolver Parent
		{
			get;
			private set;
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public bool HasSubResolver( string name )
		{
			// Only cached children count here; a resolver from GetDetachedSubResolver is never
			// registered, so this stays false for its name.
			if ( name == null )
				throw new ArgumentNullException( "name" );

			return namedResolvers.ContainsKey( name );
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public TemplateTypesResolver GetSubResolver( string name )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			TemplateTypesResolver templateTypesResolver;

			// Get-or-create: the first call with a name creates and caches the child, and later
			// calls return that same instance, so two calls with "a" give one object.
			if ( !namedResolvers.TryGetValue( name, out templateTypesResolver ) )
			{
				templateTypesResolver = new TemplateTypesResolver { Name = name, Parent = this };
				namedResolvers.Add( name, templateTypesResolver );
			}

			return templateTypesResolver;
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public TemplateTypesResolver GetSubResolver( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, string name, TemplateAddress baseTemplateAddress, IEnumerable<TemplateImportDeclarationType> importList )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			if ( baseTemplateAddress == null )
				throw new ArgumentNullException( "baseTemplateAddress" );

			if ( importList == null )
				throw new ArgumentNullException( "importList" );

			if ( engine == null )
				throw new ArgumentNullException( "engine" );

			if ( validationTransaction == null )
				throw new ArgumentNullException( "validationTransaction" );

			if ( policyContainer == null )
				throw new ArgumentNullException( "policyContainer" );

			TemplateTypesResolver templateTypesResolver;

			// Imports run only when the child is first created; if a child with this name is
			// already cached, importList and the other arguments are ignored and the existing
			// child is returned unchanged.
			if ( !namedResolvers.TryGetValue( name, out templateTypesResolver ) )
			{
				templateTypesResolver = new TemplateTypesResolver { Name = name, Parent = this };
				// The child is cached before ImportTypes runs, so if loading throws, for example
				// on a duplicate template name, the child stays cached with whatever was loaded
				// before the exception.
				namedResolvers.Add( name, templateTypesResolver );
				templateTypesResolver.ImportTypes( policyContainer, validationTransaction, engine, baseTemplateAddress, importList );
			}


			return templateTypesResolver;
		}

		/// <summary>
		/// Создает дочерний, не привязанный к этому же ресолверу
		/// </summary>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public TemplateTypesResolver GetDetachedSubResolver( string name )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			// Each call returns a new resolver that is not stored in namedResolvers, so it can't
			// be found again by name or removed with RemoveSubResolver, yet its Parent still links
			// it here for lookups.
			return new TemplateTypesResolver { Name = name, Parent = this };
		}

		/// <summary>
		/// Создает дочерний, не привязанный к этому же ресолверу
		/// </summary>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public TemplateTypesResolver GetDetachedSubResolver( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, string name, TemplateAddress baseTemplateAddress, IEnumerable<TemplateImportDeclarationType> importList )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			if ( baseTemplateAddress == null )
				throw new ArgumentNullException( "baseTemplateAddress" );

			if ( importList == null )
				throw new ArgumentNullException( "importList" );

			if ( engine == null )
				throw new ArgumentNullException( "engine" );

			if ( validationTransaction == null )
				throw new ArgumentNullException( "validationTransaction" );

			// Imports are loaded on every call because a fresh resolver is made each time; a null
			// policyContainer is rejected inside ImportTypes.
			var templateTypesResolver = new TemplateTypesResolver { Name = name, Parent = this };

			templateTypesResolver.ImportTypes( policyContainer, validationTransaction, engine, baseTemplateAddress, importList );

			return templateTypesResolver;
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public void RemoveSubResolver( string name )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			// Removing an unknown name does nothing. A removed child keeps working with this
			// resolver as Parent; only the cache entry goes, so the next GetSubResolver with that
			// name builds a new child.
			namedResolvers.Remove( name );
		}

		/// <summary>
		/// Регистрирует общесистемные типы для ресолвера
		/// </summary>
		public void RegisterSystemType( string typeName, Type type )
		{
			Dictionary<string, ITagContainer> tagDictionary;

			// System types live under the empty template name and the empty tag name, which is
			// where ResolveSystemType looks; both levels are created on first use.
			if ( !templates.TryGetValue( string.Empty, out tagDictionary ) )
			{
				tagDictionary = new Dictionary<string, ITagContainer>();
				templates.Add( string.Empty, tagDictionary );
			}

			ITagContainer tagDictionaries;

			if ( !tagDictionary.TryGetValue( string.Empty, out tagDictionaries ) )
			{
				// Because parentResolver is null, once a resolver has its own system-type
				// container, a name missing there is not looked up in ancestors' system types;
				// only a resolver without that container defers to its Parent.
				tagDictionaries = new TagContainerInternal( string.Empty, string.Empty, null );
				tagDictionary.Add( string.Empty, tagDictionaries );
			}

			( ( TagContainerInternal ) tagDictionaries ).Types.Add( typeName, new TypeContainer( typeName, type ) );
		}

		/// <summary>
		/// Резолв системного типа
		/// </summary>
		public Type ResolveSystemType( string typeName )
		{
			// Walks up the Parent chain like any lookup and throws InvalidOperationException if no
			// resolver has the type.
			return ResolveType( string.Empty, string.Empty, typeName );
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public void ImportTypes( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress baseTemplateAddress, IEnumerable<TemplateImportDeclarationType> importList )
		{
			if ( baseTemplateAddress == null )
				throw new ArgumentNullException( "baseTemplateAddress" );

			if ( importList == null )
				throw new ArgumentNullException( "importList" );

			if ( engine == null )
				throw new ArgumentNullException( "engine" );

			if ( validationTransaction == null )
				throw new ArgumentNullException( "validationTransaction" );

			if ( policyContainer == null )
				throw new ArgumentNullException( "policyContainer" );

			// Imports are handled in order. A missing reference or an unparsable address only
			// records an error and skips that one import, and the loop goes on with the next.
			foreach ( var import in importList )
			{
				ImportTypes( policyContainer, validationTransaction, engine, baseTemplateAddress, import );
			}
		}

		void ImportTypes( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress baseTemplateAddress, TemplateImportDeclarationType import )
		{
			if ( baseTemplateAddress == null )
				throw new ArgumentNullException( "baseTemplateAddress" );

			if ( import == null )
				throw new ArgumentNullException( "import" );

			if ( policyContainer == null )
				throw new ArgumentNullException( "policyContainer" );

			// Параметр содержит Reference
			if ( String.IsNullOrEmpty( import.reference ) )
			{
				validationTransaction.AddErrorMessage( "Ошибка в теге импорта типов. Не задана ссылка на шаблон типов." );
				return;
			}

			// Формируем адрес, для указаной ссылки
			var address = new TemplateAddress();
			// TemplateAddress.Parse resolves the reference against baseTemplateAddress; on a false
			// result nothing is loaded for this import.
			if ( !address.Parse( import, baseTemplateAddress ) )
			{
				validationTransaction.AddErrorMessage( "Ошибка разбора адреса [{0}] ссылки на шаблон типов.", import.reference );
				return;
			}

			// Первичная загрузка импортируемого шаблона типов
			var importedTemplateDepot = engine.OpenTemplate( policyContainer, address.MakeUri(), true );

			// Debug.Assert runs only in debug builds; elsewhere a container of another type makes
			// the cast on the next line throw InvalidCastException.
			System.Diagnostics.Debug.Assert( importedTemplateDepot.TemplateContainer is DeclarationsTemplateListType, "Шаблоном типов может являться только typedefinitions.complete.xml." );

			// import.ns becomes the key prefix for every type and parameter loaded from this
			// template.
			LoadTypes( policyContainer, validationTransaction, import.ns, ( DeclarationsTemplateListType ) importedTemplateDepot.TemplateContainer );
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public void LoadTypes( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, DeclarationsTemplateListType dtlt )
		{
			if ( policyContainer == null )
				throw new ArgumentNullException( "policyContainer", "policyContainer is null." );

			if ( dtlt == null )
				throw new ArgumentNullException( "dtlt" );

			if ( validationTransaction == null )
				throw new ArgumentNullException( "validationTransaction" );

			// The public entry loads with no namespace, so keys are the declared names as written.
			LoadTypes( policyContainer, validationTransaction, null, dtlt );
		}

		private void LoadTypes( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, string importNamespace, DeclarationsTemplateListType dtlt )
		{
			// A non-empty namespace gets a trailing dot: ns "Ui" with item "Button" gives the key
			// "Ui.Button"; null or empty ns leaves "Button".
			if ( string.IsNullOrEmpty( importNamespace ) )
			{
				importNamespace = string.Empty;
			}
			else
			{
				importNamespace += '.';
			}

			if ( dtlt.Templates == null )
				return;

			foreach ( DeclarationsTemplateType templateType in dtlt.Templates )
			{
				var tagDictionary = new Dictionary<string, ITagContainer>();
				// Dictionary.Add throws ArgumentException if this resolver already holds the
				// template name, so ClearTypes(templateName) must run before a reload; templates
				// added earlier in this loop stay in place.
				templates.Add( templateType.name, tagDictionary );

				// A template without tags still keeps its empty entry; in a root resolver, lookups
				// of its tags then return UnknownTagName rather than UnknownTemplateName.
				if ( templateType.Tag == null )
					continue;

				foreach ( var tag in templateType.Tag )
				{
					// The container's fallback is this resolver's Parent, not this resolver, so a
					// key missing from the tag is searched in the same template and tag higher up;
					// for a root it is null and there is no fallback.
					var tagDictionaries = new TagContainerInternal( templateType.name, tag.name, Parent );
					// A duplicate tag name within one template makes Add throw ArgumentException.
					tagDictionary.Add( tag.name, tagDictionaries );

					// Обработка коллекции параметров
					if ( tag.Items != null )
					tag.Items.ForEach( // На каждый элемент колекции
						item => // вызывает код:
							tagDictionaries.Parameters	// коллекция параметров
										.Add( importNamespace + item.name,	// добавить к имени в коллекции
											  new ParameterContainer( item, validationTransaction ) ) ); // Создать новый тип согласно параметрам

					// Обработка коллекции типов
					if ( tag.Type != null )
					tag.Type.ForEach( // На каждый элемент колекции
						item => // вызывает код:
							tagDictionaries.Types
									.Add( importNamespace + item.name, // добавить к имени в коллекции
										  new TypeContainer( item, validationTransaction ) ) ); // Создать новый тип с именем параметра
				}
			}
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="InvalidOperationException">InvalidOperationException</exception>
		public Type ResolveType( string templateName, string tagName, string typeName )
		{
			ITypeContainer container;

			// Any result other than Success ends in the same exception. A null name fails earlier
			// in the dictionary lookup with ArgumentNullException.
			var resolveTypeContainerResult = TryResolveTypeContainer( templateName, tagName, typeName, out container );

			if ( resolveTypeContainerResult == TypeResolvingResult.Success )
				return container.Type;

			throw new InvalidOperationException( "Couldn't resolve type." );
		}

		/// <summary>
		/// Never throws on a miss: type is null and false is returned. A found container whose Type
		/// is null, from a declaration that failed to load, still returns true with a null type.
		/// </summary>
		public bool TryResolveType( string templateName, string tagName, string typeName, out Type type )
		{
			ITypeContainer container;

			var resolveTypeContainerResult = TryResolveTypeContainer( templateName, tagName, typeName, out container );

			if ( resolveTypeContainerResult == TypeResolvingResult.Success )
			{
				type = container.Type;
				return true;
			}

			type = null;
			return false;
		}

		public TypeResolvingResult TryResolveTag( string templateName, string tagName, out ITagContainer tagContainer )
		{
			Dictionary<string, ITagContainer> tagDictionary;
			TypeResolvingResult result = TypeResolvingResult.UnknownTemplateName;
			tagContainer = null;

			// Checks the local table first. On a miss, Parent's result replaces the local one, so
			// the code returned describes the last resolver asked. For example, a child lacking
			// template "T" under a root that has "T" but not tag "x" gets UnknownTagName from the
			// root.
			if ( templates.TryGetValue( templateName, out tagDictionary ) )
			{
				if ( tagDictionary.TryGetValue( tagName, out tagContainer ) )
				{
					return TypeResolvingResult.Success;
				}
				result = TypeResolvingResult.UnknownTagName;
			}
			else
			{
				result = TypeResolvingResult.UnknownTemplateName;
			}

			if ( Parent != null )
				return Parent.TryResolveTag( templateName, tagName, out tagContainer );

			return result;
		}

		public TypeResolvingResult TryResolveTypeContainer( string templateName, string tagName, string typeName, out ITypeContainer container )
		{
			container = null;
			ITagContainer tagDictionaries;

			var result = TryResolveTag( templateName, tagName, out tagDictionaries );
			if ( result == TypeResolvingResult.Success )
			{
				// TryGetType checks the tag's own types and then the same template and tag in the
				// resolver above the loader, so a type can come from an ancestor even when the tag
				// itself was found here.
				if ( tagDictionaries.TryGetType( typeName, out container ) )
					return TypeResolvingResult.Success;

				return TypeResolvingResult.UnknownTypeName;
			}

			return result;
		}

		/// <summary>
		/// The same lookup as TryResolveTypeContainer but over parameters; a missing parameter is
		/// also reported as UnknownTypeName.
		/// </summary>
		public TypeResolvingResult TryResolveParameterContainer( string templateName, string tagName, string typeName, out IParameterContainer container )
		{
			container = null;
			ITagContainer tagDictionaries;

			var result = TryResolveTag( templateName, tagName, out tagDictionaries );
			if ( result == TypeResolvingResult.Success )
			{
				if ( tagDictionaries.TryGetParameter( typeName, out container ) )
					return TypeResolvingResult.Success;

				return TypeResolvingResult.UnknownTypeName;
			}

			return result;
		}

		public TypeResolvingResult ActivateType<TType>( string templateName, string tagName, string typeName, out TType instance )
		{
			ITypeContainer container;

			var result = TryResolveTypeContainer( templateName, tagName, typeName, out container );

			instance = default( TType );

			// Если не удалось распознать тип
			if ( result != TypeResolvingResult.Success )
				return result;

			// если не был найден необходимый тип
			if ( container.Type == null )
			{
				result = TypeResolvingResult.CouldNotLoadType;
				return result;
			}

			// если тип не является дочерним для TType
			if ( !typeof( TType ).IsAssignableFrom( container.Type ) )
			{
				result = TypeResolvingResult.TypeCastError;
				return result;
			}

			// создание типизированного объекта
			instance = container.Activate<TType>();

			return result;
		}


		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public void ForEachTypes( string templateName, string tagName, Action<KeyValuePair<string, ITypeContainer>> action )
		{
			if ( templateName == null )
				throw new ArgumentNullException( "templateName" );

			if ( tagName == null )
				throw new ArgumentNullException( "tagName" );

			if ( action == null )
				throw new ArgumentNullException( "action" );

			Dictionary<string, ITagContainer> tagsDictionary;
			ITagContainer tagDictionaries;

			// Reads only this resolver's own table, with no Parent walk and no container fallback.
			// A missing template or tag runs the action zero times, and the tag's parameters are
			// not visited.
			if ( templates.TryGetValue( templateName, out tagsDictionary ) )
			{
				if ( tagsDictionary.TryGetValue( tagName, out tagDictionaries ) )
				{
					// The cast holds because this class only ever stores TagContainerInternal
					// instances.
					foreach ( var item in ( ( TagContainerInternal ) tagDictionaries ).Types )
					{
						action( item );
					}
				}
			}
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public void ClearTypes( string templateName )
		{
			if ( templateName == null )
				throw new ArgumentNullException( "templateName" );

			// Drops the whole template from this resolver only; lookups for it then fall through
			// to Parent, and LoadTypes may add it again. An unknown name is a no-op.
			templates.Remove( templateName );
		}

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		public void ClearTypes( string templateName, string tagName )
		{
			if ( templateName == null )
				throw new ArgumentNullException( "templateName" );

			if ( tagName == null )
				throw new ArgumentNullException( "tagName" );

			Dictionary<string, ITagContainer> tagsDictionary;
			// The template entry stays even when its last tag is removed.
			if ( templates.TryGetValue( templateName, out tagsDictionary ) )
				tagsDictionary.Remove( tagName );
		}

		/// <summary>
		/// Child cache for GetSubResolver, keyed with the default ordinal, case-sensitive string
		/// comparer.
		/// </summary>
		private Dictionary<string, TemplateTypesResolver> namedResolvers = new Dictionary<string, TemplateTypesResolver>();
		/// <summary>
		/// Template name → tag name → container. Empty strings at both levels hold the entries
		/// added by RegisterSystemType.
		/// </summary>
		private Dictionary<string, Dictionary<string, ITagContainer>> templates = new Dictionary<string, Dictionary<string, ITagContainer>>();

		/// <summary>
		/// Holds a tag's types and parameters keyed by their possibly namespace-prefixed names,
		/// plus the template and tag names needed to ask parentResolver for the same tag when a key
		/// is missing.
		/// </summary>
		private class TagContainerInternal : ITagContainer
		{
			private TemplateTypesResolver parentResolver;
			private string tagName;
			private string templateName;

			public TagContainerInternal( string templateName, string tagName, TemplateTypesResolver parentResolver )
			{
				this.tagName = tagName;
				this.templateName = templateName;
				this.parentResolver = parentResolver;

				types = new Dictionary< string, ITypeContainer>();
				parameters = new Dictionary< string, IParameterContainer>();
			}

			/// <summary>
			/// Returns the live dictionary; LoadTypes adds entries to it directly.
			/// </summary>
			public Dictionary<string, IParameterContainer> Parameters
			{
				get { return parameters; }
			}
			private Dictionary<string, IParameterContainer> parameters;

			/// <summary>
			/// Returns the live dictionary; LoadTypes and RegisterSystemType add to it directly.
			/// </summary>
			public Dictionary<string, ITypeContainer> Types
			{
				get { return types; }
			}
			private Dictionary<string, ITypeContainer> types;

			public bool TryGetParameter( string name, out IParameterContainer container )
			{
				ITagContainer keyValuePair;
				if ( parameters.TryGetValue( name, out container ) )
					return true;

				// parentResolver.TryResolveTag may climb further, and the found container's
				// TryGetParameter repeats this step, so the search goes up until a match or a null
				// parentResolver. A child's container lacking "p" finds "p" in the root's
				// container for the same tag.
				return ( parentResolver != null && parentResolver.TryResolveTag( templateName, tagName, out keyValuePair ) == TypeResolvingResult.Success && keyValuePair.TryGetParameter( name, out container ) );
			}

			public bool TryGetType( string name, out ITypeContainer container )
			{
				ITagContainer keyValuePair;
				if ( types.TryGetValue( name, out container ) )
					return true;

				// Same upward search as TryGetParameter, over types.
				return ( parentResolver != null && parentResolver.TryResolveTag( templateName, tagName, out keyValuePair ) == TypeResolvingResult.Success && keyValuePair.TryGetType( name, out container ) );
			}
		}

		/// <summary>
		/// Name is set only by the derived constructors.
		/// </summary>
		private class TagItemContainer : ITagItemContainer
		{
			public string Name
			{
				get;
				protected set;
			}
		}

		/// <summary>
		/// A resolved type plus the ordered parameters whose values become constructor arguments in
		/// Activate.
		/// </summary>
		private sealed class TypeContainer : TagItemContainer, ITypeContainer
		{
			private List<IParameterContainer> parameters;

			/// <summary>
			/// Used by RegisterSystemType: with no parameters, Activate calls the parameterless
			/// constructor.
			/// </summary>
			internal TypeContainer( string name, Type type ) : this( name, type, new List<IParameterContainer>( 0 ) )
			{
			}

			internal TypeContainer( string name, Type type, List<IParameterContainer> parameters )
			{
				if ( string.IsNullOrEmpty( name ) )
					throw new ArgumentException( "typeName is null or empty.", "typeName" );
				if ( type == null )
					throw new ArgumentNullException( "type", "type is null." );
				if ( parameters == null )
					throw new ArgumentNullException( "parameters", "parameters is null." );

				Type = type;
				Name = name;
				this.parameters = parameters;
			}

			/// <summary>
			/// Problems are recorded in the transaction, not thrown, and construction goes on, so
			/// the container can end up with a null Type.
			/// </summary>
			internal TypeContainer( DeclarationsTagItemTypeType t, TemplateValidationTransaction validationTransaction )
			{
				if ( string.IsNullOrEmpty( t.type ) )
				{
					validationTransaction.AddErrorMessage( "Для записи с именем: [{0}] имя типа не задано или пустое. Необходимо задать правильное имя типа.", t.name );
				}

				// Name holds the type string, not the declaration's name; LoadTypes uses the
				// declaration's name as the dictionary key.
				Name = t.type;
				// With throwOnError false, Type.GetType returns null for unknown names; without an
				// assembly-qualified name it only finds types in the calling assembly and the core
				// library.
				Type = string.IsNullOrEmpty( t.type ) ? null : Type.GetType( t.type, false );

				if ( Type == null )
				{
					validationTransaction.AddErrorMessage( "Ошибка при попытке создать тип с именем: [{0}]; Проверте правильноcсть указания имени типа и наличие необходимых сборок. Имя типа в записи: [{1}].", t.type, t.name );
				}

				if ( t.Parameter != null )
				{
					// Declaration order is kept; it is the argument order Activate passes to the
					// constructor.
					parameters = new List<IParameterContainer>( t.Parameter.Count );

					foreach ( DeclarationsParameterType parameterType in t.Parameter )
					{
						parameters.Add( new ParameterContainer( parameterType, validationTransaction ) );
					}
				}
				else
				{
					parameters = new List<IParameterContainer>();
				}
			}

			public Type Type
			{
				get;
				private set;
			}

			public ICollection<IParameterContainer> Parameters
			{
				// Wraps the internal list in a read-only view, so callers can't change the
				// constructor arguments.
				get { return new System.Collections.ObjectModel.ReadOnlyCollection<IParameterContainer>( parameters ); }
			}

			public T Activate<T>()
			{
				// Collects each parameter's TypedValue in order and lets Activator.CreateInstance
				// pick the public constructor matching their runtime types; parameters "a" and 5
				// need a (String, Int32) constructor. A parameter that failed to build contributes
				// null.
				var toArray = new List<object>( parameters.Count );
				foreach ( var parameter in parameters )
				{
					toArray.Add( parameter.TypedValue );
				}

				try
				{
					return ( T ) Activator.CreateInstance( Type, toArray.ToArray() );
				}
				catch ( Exception )
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Evaluates one declared parameter into ParameterType and TypedValue while constructing,
		/// recursing for nested parameters and call arguments; errors go to the transaction and
		/// leave TypedValue null.
		/// </summary>
		private sealed class ParameterContainer : TagItemContainer, IParameterContainer
		{
			internal ParameterContainer( DeclarationsParameterType p, TemplateValidationTransaction validationTransaction )
			{
				if ( p == null )
					throw new ArgumentNullException( "p", "p is null." );

				if ( validationTransaction == null )
					throw new ArgumentNullException( "validationTransaction", "validationTransaction is null." );

				Name = p.name;
				Value = p.value;

				// Если имя типа не задано, значит тип тега - System.String
				Type parameterType = Type.GetType( p.type ?? "System.String", false, false );

				// A null type name means System.String. An unknown name leaves ParameterType and
				// TypedValue null and stops here.
				if ( parameterType == null )
				{
					validationTransaction.AddErrorMessage( "Заданное имя: [{0}] типа не известно, параметр с именем: [{1}].", p.type, p.name );
					return;
				}

				// если имеем типы коллекций, создаем параметры в соотвествии с типом коллекции этих параметров
				// Если параметр является коллекцией, создаем параметр в согласно типу коллекции
				bool proccessDeclaredParameterType = true;
				// For set declarations, the declared type is the element type and gets wrapped:
				// System.Int32 becomes Collection<Int32>, List<Int32> or Dictionary<String,
				// Int32>. A declared type already implementing ICollection, IList or IDictionary
				// is used as the container itself, and the flag turns false so children don't
				// inherit it.
				if ( p is DeclarationsParameterCollectionType )
				{
					if ( !typeof( System.Collections.ICollection ).IsAssignableFrom( parameterType ) )
						parameterType = typeof( System.Collections.ObjectModel.Collection<> ).MakeGenericType( new[] { parameterType } );
					else
						proccessDeclaredParameterType = false;
				}

				// если параметр имеет тип DeclarationsParameterListType, создаем параметры в соотвествии с типом IList этих параметров
				else if ( p is DeclarationsParameterListType )
				{
					if ( !typeof( System.Collections.IList ).IsAssignableFrom( parameterType ) )
						parameterType = typeof( List<> ).MakeGenericType( new[] { parameterType } );
					else
						proccessDeclaredParameterType = false;
				}

				// если параметр имеет тип DeclarationsParameterDictionaryType, создаем параметры в соотвествии с типом IDictionary этих параметров
				else if ( p is DeclarationsParameterDictionaryType )
				{
					if ( !typeof( System.Collections.IDictionary ).IsAssignableFrom( parameterType ) )
						parameterType = typeof( Dictionary<,> ).MakeGenericType( new[] { typeof( string ), parameterType } );
					else
						proccessDeclaredParameterType = false;
				}

				ParameterType = parameterType;

				// Если параметр определен как значение и включающий набор параметров, то возникнет неразрешимая ситуация
				if ( p.value != null
					&& p.Items != null
					&& p.Items.Count > 0 )
				{
					// ParameterType is already set here, but TypedValue stays null.
					validationTransaction.AddErrorMessage( "Не допустимо одновременное присутствие атрибута value и вложенных параметров, параметр с именем: [{0}].", p.name );
					return;
				}

				// Если параметр задан иммеет значение параметра, определяем его тип
				if ( p.value != null )
				{
					try
					{
						// Convert.ChangeType turns the string into the target type, so "42" with
						// System.Int32 gives a boxed 42; conversion errors are recorded and
						// TypedValue stays null.
						TypedValue = Convert.ChangeType( Value, ParameterType );
					}
					catch ( FormatException e )
					{
						validationTransaction.AddErrorMessage( e, "Ошибка формата значения параметра с именем: [{0}].", p.name );
					}
					catch ( InvalidCastException e )
					{
						validationTransaction.AddErrorMessage( e, "Ошибка приведения типа значения параметра с именем: [{0}].", p.name );
					}
					catch ( OverflowException e )
					{
						validationTransaction.AddErrorMessage( e, "Ошибка формата значения параметра с именем: [{0}].", p.name );
					}

					// Parameters with a value return here, so Call entries are processed only for
					// parameters built from nested items.
					return;
				}

				// Параметр имеет вложенные параметры
				else
				{
					// если вложенные параметры является списком - коллекцией, рекурсивно вызываем метод
					if ( p.Items != null )
					{
						// если вложенные параметры объявлены, как наборы,
						// переопределяем в этих параметрах типы в соответствии с типом родительского параметра
						if ( p is DeclarationsParameterCollectionType || p is DeclarationsParameterListType || p is DeclarationsParameterDictionaryType )
						{
							// Non-set children with no type of their own take the parent's
							// declared type string, the element type before wrapping. This writes
							// into the declaration objects, so the inherited type stays on them.
							foreach ( DeclarationsParameterType i in p.Items )
							{
								if ( !( i is DeclarationsParameterCollectionType ) && !( i is DeclarationsParameterListType ) && !( i is DeclarationsParameterDictionaryType ) )
								{
									if ( string.IsNullOrEmpty( i.type ) ) // если тип явно не задан, определяем его из родительского
									{
										if ( proccessDeclaredParameterType )
											i.type = p.type;
									}
								}
							}

							// Children are built first through this same constructor; a child's
							// error is only recorded, and its null TypedValue still goes into the
							// container.
							var parameters = CreateParameters( p.Items, validationTransaction );
							try
							{
								// Если парамерт является ключевой коллекцией (Dictionary)
								if ( p is DeclarationsParameterDictionaryType )
								{
									// Needs a parameterless constructor. Each child's Name is the
									// key, so for Dictionary<,> two children with one name make
									// Add throw, which the catch below records.
									var typedValue = ( System.Collections.IDictionary ) Activator.CreateInstance( ParameterType );
									foreach ( var parameterContainer in parameters )
									{
										typedValue.Add( parameterContainer.Name, parameterContainer.TypedValue );
									}
									TypedValue = typedValue;
								}
								// Параметр является коллекцией либо списком
								else
								{
									// Collection<T> and List<T> both implement IList; children are
									// added in declaration order.
									var typedValue = ( System.Collections.IList ) Activator.CreateInstance( ParameterType );
									foreach ( var parameterContainer in parameters )
									{
										typedValue.Add( parameterContainer.TypedValue );
									}
									TypedValue = typedValue;
								}
							}
							catch ( Exception e )
							{
								validationTransaction.AddErrorMessage( e, "Ошибка создания типизированного параметра с именем: [{0}].", p.name );
								// Если не удалось создать дочерний параметр, корректное создание родительского невозможно
								return;
							}
						}

						else
						{
							// Non-set type: the children's values become constructor arguments in
							// order, and Activator.CreateInstance chooses the constructor by their
							// runtime types.
							var parameters = GetArgs( CreateParameters( p.Items, validationTransaction ) );

							try
							{
								TypedValue = Activator.CreateInstance( ParameterType, parameters.ToArray() );
							}
							catch ( Exception e )
							{
								validationTransaction.AddErrorMessage( e, "Ошибка создания типизированного параметра с именем: [{0}].", p.name );
								// Если не удалось создать дочерний параметр, корректное создание родительского невозможно
								return;
							}
						}
					}

					// но если ни значение ни набора вложенных параметров не задано, завершаем
					if ( TypedValue == null )
						return;
				}

				// Calls run only on a value that was actually built.
				if ( p.Call == null || p.Call.Count == 0 )
					return;

				// Each Call names a public method on ParameterType. Its nested items are built
				// like parameters and give both the arguments and the types used to pick the
				// overload, so a call "Add" with one System.Int32 item looks up Add(Int32).
				foreach ( DeclarationsParameterCallType callType in p.Call )
				{
					if ( string.IsNullOrEmpty( callType.name ) )
					{
						validationTransaction.AddErrorMessage( "Вызов метода невозможен, т.к. не задано его имя: [{0}].", p.name );
						return;
					}

					var parameters = CreateParameters( callType.Items, validationTransaction );
					var typedValues = GetArgs( parameters );
					var types = GetTypes( parameters );

					MethodInfo methodInfo = ParameterType.GetMethod( callType.name, types.ToArray() );

					if ( methodInfo == null )
					{
						validationTransaction.AddErrorMessage(
							"Вызов метода невозможен, т.к. не найден метод с именем: [{0}] в типе: [{1}] в параметре: [{2}].", callType.name,
							ParameterType, Name );
						return;
					}

					// Any error already in the transaction, even from an unrelated parameter,
					// stops the remaining calls before anything is invoked.
					if ( !validationTransaction.Result.IsValid )
						return;

					try
					{
						// Methods run on TypedValue in declaration order; the first failure is
						// recorded and skips the rest.
						methodInfo.Invoke( TypedValue, typedValues.ToArray() );
					}
					catch ( Exception e )
					{
						validationTransaction.AddErrorMessage( e,
													"Ошибка вызова метода, т.к. не найден метод с именем: [{0}] в типе: [{1}] в параметре: [{2}].",
													callType.name, ParameterType, Name );
						return;
					}
				}
			}

			/// <summary>
			/// Builds each declaration in order; failed ones are kept, so positions match the
			/// declarations.
			/// </summary>
			private static List<ParameterContainer> CreateParameters( List<DeclarationsParameterType> parameter, TemplateValidationTransaction validationTransaction )
			{
				var list = new List<ParameterContainer>();
				foreach ( DeclarationsParameterType item in parameter )
				{
					list.Add( new ParameterContainer( item, validationTransaction ) );
				}
				return list;
			}

			/// <summary>
			/// Values in declaration order, null for parameters that failed to build.
			/// </summary>
			private static List<object> GetArgs( List<ParameterContainer> parameters )
			{
				var list = new List<object>();

				foreach ( ParameterContainer parameteR in parameters )
				{
					list.Add( parameteR.TypedValue );
				}

				return list;
			}

			/// <summary>
			/// Each parameter's ParameterType in the same order, used as the signature in the Call
			/// lookup.
			/// </summary>
			private static List<Type> GetTypes( List<ParameterContainer> parameters )
			{
				var list = new List<Type>();

				foreach ( ParameterContainer item in parameters )
				{
					list.Add( item.ParameterType );
				}

				return list;
			}

			/// <summary>
			/// The raw string from the declaration; null when the parameter is built from nested
			/// items.
			/// </summary>
			public string Value
			{
				get;
				private set;
			}

			public Type ParameterType
			{
				get;
				private set;
			}

			/// <summary>
			/// A converted literal, a filled collection or dictionary, or a constructed object;
			/// null whenever building failed or nothing was declared.
			/// </summary>
			public object TypedValue
			{
				get;
				private set;
			}
		}
	}
}
