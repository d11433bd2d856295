/*
 * Base for readers that turn a template address into an XML-deserialized container. Subclasses
 * supply the hosts they serve and the text for an address. The base records the resolvers it is
 * attached to and asks the one for the address's host for the container type name. It then takes
 * the engine's activator for that name, deserializes the XML with that activator's serializer,
 * builds the depot and validates it unless a policy disables validation. Attach must come first,
 * because the type name comes from a bound resolver.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using CommonComponents.Shared;
using CommonComponents.Templates.TemplateEngine.Policies;
using CommonComponents.Templates.Types;

using System.IO;

namespace CommonComponents.Templates
{
	public abstract class TemplateReaderBase : ITemplateReader
	{
		private string scheme;

		public abstract bool CanSupportHost(string hostName);

		public abstract TextReader CreateTextReader(PolicyContainer policyContainer, TemplateAddress address);


		#region Ctor & Properties

		protected TemplateReaderBase(string schemaName)
		{
			if (String.IsNullOrEmpty(schemaName))
			{
				throw new ArgumentNullException("schemaName");
			}

			this.scheme = schemaName;
			this.BoundResolvers = new List<ITemplateResolver>();
		}

		/// <summary>
		/// Filled by Attach, which adds each resolver only once.
		/// </summary>
		protected List<ITemplateResolver> BoundResolvers { get; private set; }

		protected ITemplateResolver GetResolver(string hostName)
		{
			if (hostName == null)
			{
				throw new ArgumentNullException("hostName");
			}

			// An unattached reader throws; an attached one with no resolver for this host gets
			// null from Find.
			if (this.BoundResolvers.Count == 0)
			{
				throw new InvalidOperationException("This reader doesn't connected to resolver.");
			}

			ITemplateResolver resolver = this.BoundResolvers.Find(item => item.Host == hostName);

			return resolver;
		}

		#endregion


		#region ITemplateReader Members

		public string Scheme
		{
			get { return this.scheme; }
		}

		public void Attach(ITemplateResolver resolver)
		{
			if (resolver == null)
			{
				throw new ArgumentNullException("resolver");
			}

			// A resolver for a host this reader does not support is refused with an exception
			// before it is bound.
			if (!CanSupportHost(resolver.Host))
			{
				throw new ArgumentNullException(String.Format("The Host [{0}] doesn't supported.", resolver.Host));
			}

			// Attaching the same resolver twice leaves a single entry.
			if (this.BoundResolvers.Contains(resolver))
			{
				return;
			}

			BoundResolvers.Add(resolver);
		}

		public bool IsAttachedTo(ITemplateResolver resolver)
		{
			if (resolver == null)
			{
				throw new ArgumentNullException("resolver");
			}

			return this.BoundResolvers.Contains(resolver);
		}

		public virtual XmlTextReader CreateReader(PolicyContainer policyContainer, TemplateAddress address)
		{
			XmlTextReader reader = new XmlTextReader(CreateTextReader(policyContainer, address));
			// With XmlResolver set to null, external DTDs and entities referenced in the template
			// text are not fetched.
			reader.XmlResolver = null;
			return reader;
		}

		public virtual string GetContainerTypeName(PolicyContainer policyContainer, TemplateAddress address)
		{
			if (address == null)
			{
				throw new ArgumentNullException("address");
			}

			if (address.Host == null)
			{
				throw new ArgumentNullException("address.Host");
			}

			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer");
			}

			// The container type name comes from the resolver bound for the address's host, not
			// from the XML itself.
			return this.GetResolver(address.Host).GetContainerTypeName(address);
		}


		public ITemplateContainerDepot ReadContainer(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address)
		{
			if (policyContainer == null)
			{
				throw new ArgumentNullException("policyContainer", "policyContainer is null.");
			}

			if (validationTransaction == null)
			{
				throw new ArgumentNullException("validationTransaction", "validationTransaction is null.");
			}

			if (engine == null)
			{
				throw new ArgumentNullException("engine", "engine is null.");
			}

			if (address == null)
			{
				throw new ArgumentNullException("address", "address is null.");
			}

			string containerTypeName = GetContainerTypeName(policyContainer, address);
			// The activator is looked up through the engine, so the type name must already be
			// registered there.
			ITemplateContainerActivator activator = engine.GetContainerActivator(containerTypeName);

			TemplateContainerType temlateContainer = null;

			// The XML reader is disposed once deserialization finishes; the activator's serializer
			// decides the shape, and the result is cast to TemplateContainerType.
			using (XmlTextReader xmlTextReader = this.CreateReader(policyContainer, address))
			{
				XmlSerializer serializer = activator.Utilities.TemplateContainerSerializer;
				temlateContainer = (TemplateContainerType)serializer.Deserialize(xmlTextReader);
			}


			// Deserialization alone performs no validation; that happens below on the built depot.
			ITemplateContainerDepot retval = activator.CreateContainerDepot(policyContainer, validationTransaction, engine, address, temlateContainer);
			{
				IPolicyList<IOptionPolicy> molicyes = policyContainer.Acquire<IOptionPolicy>();
				{
					IOptionPolicy item;

					// Validation is skipped only when IgnoreTemplateValidationPolicy is present
					// and enabled, and an info message records the skip; the depot is returned in
					// both cases.
					if (molicyes.TryGet(typeof(IgnoreTemplateValidationPolicy), out item) && item.Enabled)
					{
						validationTransaction.AddInfoMessage("IgnoreTemplateValidationPolicy: Проверка шаблона пропущена.");
					}
					else
					{
						activator.ValidateTemplate(policyContainer, validationTransaction, engine, retval);
					}

					return retval;
				}
			}
		}

		#endregion
	}
}
