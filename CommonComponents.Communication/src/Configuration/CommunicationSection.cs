/*
 * Maps the communication settings section of a .NET configuration file onto typed properties: a
 * server context element, a client context element and a collection of virtual context elements.
 * Each property is declared once as a static ConfigurationProperty, and each typed getter reads
 * its value through the base indexer with that same object. The XML names given here must stay in
 * step with the names in the attributes on the getters.
 */
using System.Configuration;

namespace CommonComponents.Communication.Configuration
{
    /// <summary>
    /// Äîñòóï ê äàííûì ðàçäåëà <code>communicationSettings</code> êîíôèãóðàöèîííîãî ôàéëà.
    /// </summary>
    public sealed class CommunicationSection : ConfigurationSection
    {
        #region Private Static Fields

        private static ConfigurationPropertyCollection _properties;
        
        private static readonly ConfigurationProperty _propServerContext = new ConfigurationProperty("serverContext", typeof(ServerContextElement), null, ConfigurationPropertyOptions.None);
        
        private static readonly ConfigurationProperty _propClientContext = new ConfigurationProperty("clientContext", typeof(ClientContextElement), null, ConfigurationPropertyOptions.None);
        
        /// <summary>
        /// IsDefaultCollection lets the virtual context items appear directly inside the section
        /// element instead of under a separate wrapping element named virtualContext.
        /// </summary>
        private static readonly ConfigurationProperty _propVirtualContext = new ConfigurationProperty("virtualContext", typeof(VirtualContextElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

        #endregion

        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="CommunicationSection"/>.
        /// </summary>
        static CommunicationSection()
        {
            // Runs once, before first use of the type and after the static field initializers
            // above, so the three properties already exist when they are added.
            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propServerContext);
            _properties.Add(_propClientContext);
            _properties.Add(_propVirtualContext);
        }

        #region Properties

        /// <summary>
        /// Ñåðâåðíûé òóìîëü.
        /// </summary>
        [ConfigurationProperty("serverContext", Options = ConfigurationPropertyOptions.None)]
        public ServerContextElement ServerContext
        {
            // The cast holds because the property was declared with ServerContextElement as its
            // type; changing one without the other makes this getter throw InvalidCastException.
            get { return (ServerContextElement)this[_propServerContext]; }
        }

        /// <summary>
        /// Êëèåíòñêàÿ ñåêöèÿ.
        /// </summary>
        [ConfigurationProperty("clientContext", Options = ConfigurationPropertyOptions.None)]
        public ClientContextElement ClientContext
        {
            get { return (ClientContextElement)this[_propClientContext]; }
        }

        /// <summary>
        /// Ñåêöèÿ âèðòóàëüíûõ òóìîëåé.
        /// </summary>
        [ConfigurationProperty("virtualContext", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public VirtualContextElementCollection VirtualContext
        {
            get { return (VirtualContextElementCollection)this[_propVirtualContext]; }
        }

        #endregion
    }
}
