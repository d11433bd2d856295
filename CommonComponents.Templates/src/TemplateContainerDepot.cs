using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	/// <summary>
	/// Holds one loaded container with the depots of its templates, in the order they were created.
	/// </summary>
	public class TemplateContainerDepot : List<ITemplateDepot>, ITemplateContainerDepot
	{
		private readonly Guid privateId;

		public TemplateContainerDepot(Guid privateId, TemplateAddress address, TemplateContainerType templateContainer, TemplateContainerUtilities utilities, TemplateTypesResolver typesResolver)
		{
			if (address == null) throw new ArgumentNullException("address");
			if (templateContainer == null) throw new ArgumentNullException("templateContainer");
			if (utilities == null) throw new ArgumentNullException("utilities");
			if (typesResolver == null) throw new ArgumentNullException("typesResolver");

			this.privateId = privateId;
			Address = address;
			TemplateContainer = templateContainer;
			Utilities = utilities;
			TypesResolver = typesResolver;
			References = new Dictionary<string, TemplateAddress>();
			Context = new DataContext(address.ToString());
		}

		public TemplateAddress Address { get; private set; }
		public TemplateContainerType TemplateContainer { get; private set; }
		public TemplateContainerUtilities Utilities { get; private set; }
		public IDataContext Context { get; private set; }
		public TemplateTypesResolver TypesResolver { get; private set; }
		public Dictionary<string, TemplateAddress> References { get; private set; }
		public ITemplateDepot CurrentTemplateDepot { get; set; }

		/// <summary>
		/// Creates the depot of one template of this container and adds it to the list; only the container's own id is accepted.
		/// </summary>
		public TemplateDepot CreateTemplateDepot(Guid privateId, TemplateAddress address, TemplateType template, TemplateUtilities utilities, TemplateTypesResolver typesResolver)
		{
			if (privateId != this.privateId)
				throw new ArgumentException("The depot belongs to another container.", "privateId");

			TemplateDepot depot = new TemplateDepot(address, this, template, utilities, typesResolver);
			Add(depot);
			return depot;
		}
	}
}
