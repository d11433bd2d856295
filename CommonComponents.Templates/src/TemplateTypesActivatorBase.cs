/*
 * Activator for DeclarationsTemplateListType containers. Its main work is LoadSystemTypes, which
 * reads a declarations template into a temporary sub-resolver of the engine's type resolver. It
 * then registers with the engine the services, container activators and template resolvers that
 * template declares. The sections are read in a fixed order, Contracts, Services, Activators,
 * Resolvers, and the temporary resolver is removed whether loading succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CommonComponents.Shared;

using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Базовый класс для реализации активатора контейнера шаблонов типов.
    /// </summary>
    public class TemplateTypesActivatorBase : TemplateContainerActivatorBase<DeclarationsTemplateListType>
    {
        /// <exclude/>
        protected override IEnumerable<TemplateType> GetTemplates( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, TemplateContainerType templateContainer )
        {
            // Because this list is empty, CreateContainerDepot builds no template depots for a
            // declarations container.
            List<TemplateType> templates = new List<TemplateType>();

            return templates;
        }

        #region ITemplateContainerActivator Members

        /// <exclude/>
        public override ITemplateActivator GetTemplateActivator( string templateTypeName )
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Выполняет проверку синтаксиса шаблона.
        /// </summary>
        ///<param name="policyContainer">Контейнер политик шаблона.</param>
        /// <param name="validationTransaction">Контейнер результатов обработки шаблона.</param>
        /// <param name="engine">Сервис обработки шаблонов в котором производится проверка.</param>
        /// <param name="templateContainerDepot">Контейнер шаблонов, шаблоны которого необходимо проверить.</param>
        public override void ValidateTemplate( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, ITemplateContainerDepot templateContainerDepot )
        {}

        #endregion

        /// <summary>
        /// In every section, entries with an empty key, no container or no resolved Type are
        /// skipped without any message.
        /// </summary>
        private bool IsValidItem( KeyValuePair<String, ITypeContainer> item )
        {
            return
                !String.IsNullOrEmpty( item.Key ) &&
                item.Value != null &&
                item.Value.Type != null;
        }

        /// <summary>
        /// Выполняет инициализацию системных типов шаблона.
        /// </summary>
        ///<param name="policyContainer">Контейнер политик шаблона.</param>
        /// <param name="validationTransaction">Транзакция результатов обработки типов.</param>
        /// <param name="engine">Сервис обработки шаблонов.</param>
        /// <param name="template">Шаблон.</param>
        public virtual void LoadSystemTypes( PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, DeclarationsTemplateListType template )
        {
            if ( template == null )
                throw new ArgumentNullException( "template" );

            if ( validationTransaction == null )
                throw new ArgumentNullException( "validationTransaction" );

            // The sub-resolver named LoadSystemTypes holds the declarations only for this call;
            // the finally block removes it by the same name.
            TemplateTypesResolver typeResolver = engine.TypeResolver.GetSubResolver( "LoadSystemTypes" );
            try
            {
                typeResolver.LoadTypes( policyContainer, validationTransaction, template );

                // Contracts are collected first because the Services pass looks up each service's
                // interface here by key. A key added twice would make Dictionary.Add throw
                // ArgumentException.
                Dictionary<String, Type> contracts = new Dictionary<String, Type>();
                typeResolver.ForEachTypes(
                    "TemplateTypes", "Contracts",
                    item =>
                    {
                        if ( IsValidItem( item ) )
                            contracts.Add( item.Key, item.Value.Type );
                    } );

                typeResolver.ForEachTypes(
                    "TemplateTypes", "Services",
                    item =>
                    {
                        if ( IsValidItem( item ) )
                        {
                            Type iface;
                            // For example, a Services entry named Cache is registered only if
                            // Contracts also has an entry named Cache; that contract's type is the
                            // interface it is registered under.
                            if ( !contracts.TryGetValue( item.Key, out iface ) )
                                throw new InvalidOperationException( String.Format(
                                    "Type in section: [ <Template name=\"TemplateTypes\"><Tag name=\"Services\"><Type name=\"{0}\" ... ]  has invalid contract name. The name [{0}] must be declared in Contracts section.",
                                    item.Key ) );

                            engine.TemplateServices.AddNew( item.Value.Type, iface );
                        }
                    } );

                typeResolver.ForEachTypes(
                    "TemplateTypes", "Activators",
                    item =>
                    {
                        if ( IsValidItem( item ) )
                        {
                            ITemplateContainerActivator activator = item.Value.Activate<ITemplateContainerActivator>();

                            if ( activator == null )
                                throw new InvalidOperationException( String.Format(
                                    "Type in section: [ <Template name=\"TemplateTypes\"><Tag name=\"Activators\"><Type name=\"{0}\" ... ]  has invalid activator type. TemplateTypesActivator could not construct activator type associated with [{0}].",
                                    item.Key ) );

                            // For activators built on TemplateContainerActivatorBase, this name is
                            // typeof(T).Name. An activator deriving from
                            // TemplateContainerActivatorBase<DeclarationsTemplateListType> must
                            // therefore be declared under the key DeclarationsTemplateListType.
                            if ( activator.TemplateContainerTypeName != item.Key )
                                throw new InvalidOperationException( String.Format(
                                    "Type in section: [ <Template name=\"TemplateTypes\"><Tag name=\"Activators\"><Type name=\"{0}\" ... ]  has invalid activator type. Activator container type must be equal with type name. Activator type is : [{1}].",
                                    item.Key, activator.TemplateContainerTypeName ) );

                            // A throw at any entry stops loading there; this method does not undo
                            // the services or activators it has already registered.
                            engine.RegisterTemplateActivator( activator );
                        }
                    } );

                typeResolver.ForEachTypes(
                    "TemplateTypes", "Resolvers",
                    item =>
                    {
                        if ( IsValidItem( item ) )
                        {
                            ITemplateResolver resolver = item.Value.Activate<ITemplateResolver>();

                            if ( resolver == null )
                                throw new InvalidOperationException( String.Format(
                                    "Type in section: [ <Template name=\"TemplateTypes\"><Tag name=\"Resolvers\"><Type name=\"{0}\" ... ]  has invalid resolver type. Activator could not construct resolver type associated with [{0}].",
                                    item.Key ) );

                            engine.AddTemplateResolver( resolver );
                        }
                    } );
            }
            finally
            {
                // Runs even when a section throws, so the temporary resolver does not outlive the
                // call.
                engine.TypeResolver.RemoveSubResolver( "LoadSystemTypes" );
            }
        }
    }
}
