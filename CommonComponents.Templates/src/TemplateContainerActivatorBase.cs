/*
 * Turns a deserialized template container of type T into a container depot. A derived activator
 * supplies the templates, a per-template activator and validation. CreateContainerDepot checks its
 * arguments and permissions, builds an import type resolver, records empty or duplicate template
 * names in the validation transaction, creates a template depot per template and picks the current
 * one. The XML serializer for T is built once, in the constructor, through the overridable
 * CreateUtilities, and is handed to every container depot this instance creates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using CommonComponents.Shared;

using CommonComponents.Templates.Types;
using CommonComponents.Templates.Dependence;
using CommonComponents.Templates.TemplateEngine.Policies;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Базовый класс для построения активаторов контейнеров шаблонов.
    /// </summary>
    /// <typeparam name="T">Тип шаблона обрабатываемый в классе активаторе.</typeparam>
    public abstract class TemplateContainerActivatorBase<T> : ITemplateContainerActivator
        where T : TemplateContainerType
    {
        /// <exclude/>
        public abstract ITemplateActivator GetTemplateActivator( String templateTypeName );
        /// <exclude/>
        protected abstract IEnumerable<TemplateType> GetTemplates( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, TemplateContainerType templateContainer );
        /// <exclude/>
        public abstract void ValidateTemplate( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, ITemplateContainerDepot templateContainerDepot );

        /// <summary>
        /// Создает объект активатора контейнеров шаблонов с типом шаблона <typeparamref name="T"/>.
        /// </summary>
        protected TemplateContainerActivatorBase()
        {
            // CreateUtilities is virtual and runs here, before any derived constructor body, so an
            // override must not rely on fields that a derived constructor sets.
            Utilities = CreateUtilities();
        }

        /// <summary>
        /// Создает объект хранитель инструментов позволяющих активатору обработать указанный тип шаблона.
        /// </summary>
        /// <returns>Созданный объект.</returns>
        protected virtual TemplateContainerUtilities CreateUtilities()
        {
            return new TemplateContainerUtilities( new XmlSerializer( typeof( T ) ) );
        }

        #region ITemplateContainerActivator Members

        /// <summary>
        /// Возвращает тип контейнера с которым работает активатор.
        /// </summary>
        /// <value>Тип контейнера.</value>
        public String TemplateContainerTypeName
        {
            // This is the short class name without its namespace, e.g.
            // DeclarationsTemplateListType. TemplateTypesActivatorBase.LoadSystemTypes requires it
            // to equal the key under which the activator is declared.
            get { return typeof( T ).Name; }
        }

        /// <summary>
        /// Возвращает тип контейнера с которым работает активатор.
        /// </summary>
        /// <value>Тип контейнера.</value>
        public Type TemplateContainerType
        {
            get { return typeof( T ); }
        }

        /// <summary>
        /// Возвращает объект инструментария контейнеров шаблонов.
        /// </summary>
        /// <value>Объект инструментария контейнеров шаблонов.</value>
        public TemplateContainerUtilities Utilities { get; private set; }

        /// <exclude/>
        public ITemplateContainerDepot CreateContainerDepot( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, TemplateContainerType templateContainer )
        {
            if ( validationTransaction == null )
                throw new ArgumentNullException( "validationTransaction", "validationTransaction is null." );

            if ( engine == null )
                throw new ArgumentNullException( "engine", "engine is null." );

            if ( address == null )
                throw new ArgumentNullException( "address" );

            if ( templateContainer == null )
                throw new ArgumentNullException( "templateContainer" );

            if( policyContainer == null )
                throw new ArgumentNullException( "policyContainer" );

            List<TemplatePermissionListTypePermission> permissions = templateContainer.Permissions;
            CheckPermissions( policyContainer, validationTransaction, engine, permissions );

            // A new identifier is made on each call, so loading the same address twice gives
            // depots with different identifiers. It is passed to the container depot and to every
            // template depot created from it.
            Guid containerUniqueIdentifier = Guid.NewGuid();

            TemplateTypesResolver loadedImports = engine.UserRootTypesResolver;

            String addressString = address.ToString();

            IPolicyList<IOptionPolicy> options = policyContainer.Acquire<IOptionPolicy>();
            IOptionPolicy iopTemp;
            // With IgnoreImportTypesPolicy present and enabled, the engine's root resolver is used
            // as is and no imports are loaded, neither the container's nor the templates'.
            // Otherwise a detached sub-resolver is built from the container imports, with null
            // treated as an empty list.
            bool bIgnoreImports = options.TryGet( typeof( IgnoreImportTypesPolicy ), out iopTemp ) && iopTemp.Enabled;
            if( bIgnoreImports )
                validationTransaction.AddInfoMessage( "IgnoreImportTypesPolicy: Загрузка ипортируемых типов пропущена." );
            else
                loadedImports = engine.UserRootTypesResolver.GetDetachedSubResolver( policyContainer, validationTransaction, engine, addressString, address, templateContainer.Imports ?? new List<TemplateImportDeclarationType>() );

            TemplateContainerDepot containerDepot =
                new TemplateContainerDepot(
                    containerUniqueIdentifier,
                    address,
                    templateContainer,
                    Utilities,
                    loadedImports );

            // GetTemplates is enumerated once into a list, so the name check and the depot loop
            // see the same sequence.
            List<TemplateType> templates = new List<TemplateType>( GetTemplates( policyContainer, validationTransaction, engine, address, templateContainer ) );

            bool ignoreDuplicateName = options.TryGet( typeof( IgnoreDuplicateNamePolicy ), out iopTemp ) && iopTemp.Enabled;

            // The sorted copy is used only for name checks; the depots below are created in the
            // original order.
            List<TemplateType> templateSorted = new List<TemplateType>( templates );
            templateSorted.Sort( delegate( TemplateType i, TemplateType j ) { return String.Compare( i.name, j.name ); } );

            // Seeded with a fresh GUID string so that the first template has no real predecessor
            // to match.
            String lastDuplicatedName = Guid.NewGuid().ToString();
            foreach( TemplateType srtJ in templateSorted )
            {

                if( String.IsNullOrEmpty( srtJ.name ) )
                    validationTransaction.AddErrorMessage( "В контейнере шаблона: [{0}], обнаружен шаблон с пустым именем, что не допустимо.", address );

                // Sorting puts equal names next to each other, so each name is compared only with
                // the one before it, ignoring case. For example, with two templates named Report
                // the second one is flagged. Two empty names also match each other.
                if( String.Compare( lastDuplicatedName, srtJ.name, true ) == 0 )
                {
                    // Messages are only recorded; processing goes on and the depot is still built
                    // and returned.
                    if( !ignoreDuplicateName )
                        validationTransaction.AddErrorMessage( "В контейнере шаблона: [{0}], обнаружены шаблоны с повторяющимися именами: [{1}].",
                            address, srtJ.name );
                    else
                        validationTransaction.AddInfoMessage( "В контейнере шаблона: [{0}], обнаружены шаблоны с повторяющимися именами: [{1}].",
                            address, srtJ.name );
                }

                lastDuplicatedName = srtJ.name;
            }

            foreach ( TemplateType template in templates )
            {
                // Each template address copies the container address and adds the template name.
                // Unless imports are ignored, a sub-resolver of the container resolver then adds
                // that template's own imports.
                TemplateAddress templateAddress = new TemplateAddress( address.ToString() );
                templateAddress.TemplateName = template.name;
                String templateAddressString = templateAddress.ToString();

                TemplateTypesResolver templateResolver = loadedImports;
                if( !bIgnoreImports )
                    templateResolver = loadedImports.GetSubResolver( policyContainer, validationTransaction, engine, templateAddressString, templateAddress, template.Imports ?? new List<TemplateImportDeclarationType>() );

                TemplateDepot templateDepot = containerDepot.CreateTemplateDepot(
                    containerUniqueIdentifier,
                    templateAddress,
                    template,
                    new TemplateUtilities(),
                    templateResolver );

                    // Both flags compare names exactly, case included, and they drive the choice
                    // of current depot below.
                    templateDepot.IsDefault = template.name == templateContainer.defaultTemplateName;
                    templateDepot.IsSelected = template.name == address.TemplateName;
            }

            // The first depot visited becomes current. A default depot replaces it unless the
            // current one is already selected, and a selected depot always replaces it. Trace with
            // A, B (default), C (selected): A, then B, then C. Without a selected depot the last
            // default visited wins; with neither, the first depot visited stays current.
            containerDepot.ForEach(
                delegate( ITemplateDepot i )
                {
                    containerDepot.CurrentTemplateDepot = containerDepot.CurrentTemplateDepot ?? i;

                    if( !containerDepot.CurrentTemplateDepot.IsSelected && i.IsDefault )
                        containerDepot.CurrentTemplateDepot = i;

                    if( i.IsSelected )
                        containerDepot.CurrentTemplateDepot = i;
                } );

            return containerDepot;
        }

        /// <summary>
        /// Проверка разрешения на загрузку контейнера шаблона.
        /// </summary>
        ///<param name="policyContainer">Контейнер политик шаблона.</param>
        /// <param name="validationTransaction">Контейнер результатов обработки шаблона.</param>
        /// <param name="engine">Сервис обработки шаблонов в котором производится проверка.</param>
        /// <param name="permissions">Список разрешений контейнера шаблона.</param>
        protected virtual bool CheckPermissions( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, List<TemplatePermissionListTypePermission> permissions )
        {
            if( policyContainer == null )
                throw new ArgumentNullException( "policyContainer" );

            bool allPermission = true;

            if ( permissions != null )
            {
                List<String> denyList = new List<String>();
                List<String> allowList = new List<String>();
                foreach ( TemplatePermissionListTypePermission permistionItem in permissions )
                {
                    // Each key has the form type:name.
                    String permessionItem = String.Format( "{0}:{1}", permistionItem.type, permistionItem.name );

                    // Only an access value of exactly "deny" goes to the deny list; any other
                    // value, including null or "Deny", goes to the allow list.
                    if ( permistionItem.access == "deny" )
                        denyList.Add( permessionItem );
                    else
                        allowList.Add( permessionItem );
                }
            }

            return allPermission;
        }

        #endregion
    }
}
