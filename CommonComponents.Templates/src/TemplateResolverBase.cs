/*
 * Resolves template addresses to readers and writers for a single lower-case host name. Readers
 * are attached to the resolver and registered by URI scheme. Writers are registered by scheme
 * without attaching. Each lookup first checks that the address's host matches this resolver's host
 * exactly, then selects the reader or writer by the address's scheme. Parsing of URIs and template
 * references is left to TemplateAddress.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
    public class TemplateResolverBase : ITemplateResolver
    {
        /// <summary>
        /// Host used by the internal parameterless constructor.
        /// </summary>
        public const string DefaultHost = "commoncomponents.templates";

        #region [ Constructors ]

        string host;

        internal TemplateResolverBase()
        {
            host = DefaultHost;
        }

        public TemplateResolverBase(string host)
        {
            if (string.IsNullOrEmpty(host))
                throw new ArgumentNullException("host");

            // Rejects any host that differs from its lower-cased form, so "Templates" throws while
            // "templates" is accepted. Later host checks compare case-sensitively, which is why
            // lower case is enforced here.
            if (string.Compare(host, host.ToLower(), false) != 0)
                throw new ArgumentException("the host name must be in lower case", "host");

            this.host = host;
        } 

        #endregion

        #region [ ITemplateResolver ]

        /// <summary>
        /// Keyed by scheme, with at most one reader per scheme. ResolveReader selects by the
        /// address's scheme.
        /// </summary>
        Dictionary<string, ITemplateReader>readers = new Dictionary<string, ITemplateReader>();

        Dictionary<string, ITemplateWriter> writers = new Dictionary<string, ITemplateWriter>();

        public string Host
        {
            get { return host; }
        }

        public TemplateAddress ParseUri(Uri address)
        {
            if(address == null)
                throw new ArgumentNullException("address");
            return new TemplateAddress(address);
        }

        public TemplateAddress ParseReference(TemplateReferenceType reference)
        {
            if (reference == null)
                throw new ArgumentNullException("reference");
            TemplateAddress value = new TemplateAddress();
            value.Parse(reference);
            return value;
        }

        /// <summary>
        /// The host must match exactly. A null container type is returned as an empty string.
        /// </summary>
        public string GetContainerTypeName(TemplateAddress address)
        {
            if (address == null)
                throw new ArgumentNullException("address");

            if (address.Host != host)
                throw new InvalidOperationException("Invalid host name");

            return address.ContainerType ?? string.Empty;
        }

        public void AddReader(ITemplateReader reader)
        {
            if(reader == null)
                throw new ArgumentNullException("reader");

            if(string.IsNullOrEmpty(reader.Scheme))
                throw new ArgumentNullException("reader.Scheme");

            // A second reader for the same scheme is rejected before Attach is called, so the
            // existing reader stays attached and registered.
            if (readers.ContainsKey(reader.Scheme))
                throw new InvalidOperationException("The reader alredy attached to resolver");

            // Attach runs before registration, so if Attach throws, the reader is not added.
            reader.Attach(this);
            readers.Add(reader.Scheme, reader);
        }

        public void AddWriter(ITemplateWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writers.Add(writer.Scheme, writer);
        }

        public ITemplateReader ResolveReader(TemplateAddress address)
        {
            if(address == null)
                throw new ArgumentNullException("address");

            if(address.Host != host)
                throw new InvalidOperationException("Invalid host name");

            // The Dictionary indexer throws KeyNotFoundException when no reader is registered for
            // the scheme.
            return readers[address.Scheme];
        }

        public ITemplateWriter ResolveWriter(TemplateAddress address)
        {
            if (address == null)
                throw new ArgumentNullException("address");

            if (address.Host != host)
                throw new InvalidOperationException("Invalid host name");

            // Same rule as ResolveReader: the host must match, and an unregistered scheme throws
            // KeyNotFoundException.
            return writers[address.Scheme];
        }
        #endregion
    }
}
