using System;
using System.Collections.Generic;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// Stores information about a <see cref="Subsystem"/> reference (associated with smart part placeholders and is used upon subsystem activation).
	/// </summary>
	[Serializable]
	public class SubsystemReference
	{
		private List<NavigationNodeReference> nodes;

		#region Ctors

		/// <summary>
		/// Creates a <see cref="T:SubsystemReference"/> instance.
		/// </summary>
		public SubsystemReference(string name, string reference, bool required, IEnumerable<NavigationNodeReference> nodes)
		{
			// An empty name is rejected too, and it is reported as ArgumentNullException.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			if (nodes == null)
			{
				throw new ArgumentNullException("nodes");
			}

			this.Name = name;
			// A null reference falls back to the name; an empty string is kept as given.
			this.Reference = reference ?? name;
			this.Required = required;
			// Copies the nodes, so later changes to the caller's sequence do not affect this
			// instance.
			this.nodes = new List<NavigationNodeReference>(nodes);
		}

		#endregion Ctors

		#region Public methods

		/// <summary>
		/// Adds a new <see cref="NavigationNodeReference"/> instance to the internal list.
		/// </summary>
		/// <param name="node">The <see cref="NavigationNodeReference"/> to add.</param>
		public void AddNavigationNode(NavigationNodeReference node)
		{
			if (node == null)
			{
				throw new ArgumentNullException(nameof(node));
			}

			// The list allows duplicates; adding the same node twice stores it twice.
			this.nodes.Add(node);
		}

		#endregion Public methods

		/// <summary>
		/// Gets the subsystem name.
		/// </summary>
		/// <value>The subsystem name.</value>
		public string Name
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the reference string that is mapped to the subsystem instance.
		/// The reference string of the smart part placeholder.
		/// Every subsystem must have a reference string uniqe for the DI. If new instance is required the <see cref="Provider"/> creates it.
		/// The reference is needed by the cross references.
		/// If this parameter is null, this is initialized with Name parameter.
		/// </summary>
		public string Reference
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns whether the subsystem is required or optional for the placeholder.
		/// </summary>
		/// <value>True is the presence of the subsystem is necessary for the IDI to properly operate. Otherwise, false.</value>
		public bool Required
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the collection of <see cref="NavigationNodeReference"/> instances.
		/// </summary>
		/// <value>A collection of <see cref="NavigationNodeReference"/> instances.</value>
		public ICollection<NavigationNodeReference> NavigationNodeReferenceCollection => this.nodes.AsReadOnly();
	}
}
