/*
 * Holds one template together with its address, owning container, utilities and types resolver,
 * and the constructor requires all of them to be non-null. Each depot starts with an empty
 * References map and a new DataContext named after the address's string form. IsDefault and
 * IsSelected can be set only by derived types or code in the same assembly.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
    public class TemplateDepot : ITemplateDepot
    {
        internal protected TemplateDepot(TemplateAddress address, ITemplateContainerDepot container, TemplateType template, TemplateUtilities utilities, TemplateTypesResolver typesResolver)
        {
            if (utilities == null) throw new ArgumentNullException("utilities", "utilities is null.");
            if (container == null) throw new ArgumentNullException("container", "Container is null.");
            if (address == null) throw new ArgumentNullException("address", "address is null.");
            if (template == null) throw new ArgumentNullException("template", "template is null.");
            if (typesResolver == null) throw new ArgumentNullException("typesResolver", "typesResolver is null."); 

            this.Address = address;
            this.Template = template;
            this.Utilities = utilities;
            this.TypesResolver = typesResolver;

            this.Container = container;
            // Starts empty here, and nothing in this class adds entries to it.
            this.References = new Dictionary<string, TemplateAddress>();
            // The context is named from address.ToString(), so depots built with equal addresses
            // get contexts with equal names.
            this.Context = new DataContext(address.ToString());
        }

        public string TemplateName
        {
            // Reads through to the template's name on every call, with nothing cached.
            get { return this.Template.name; }
        }
        public bool IsDefault { get; internal protected set; }
        public bool IsSelected { get; internal protected set; }
        public TemplateAddress Address { get; private set; }
        public TemplateType Template { get; private set; }
        public ITemplateContainerDepot Container { get; private set; }
        public TemplateUtilities Utilities { get; private set; }
        public IDataContext Context { get; private set; }
        public TemplateTypesResolver TypesResolver { get; private set; }
        public Dictionary<string, TemplateAddress> References { get; private set; }
    }
}
