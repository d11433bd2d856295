using System;
using System.Text;
using System.Resources;
using System.IO;
using System.Xml;

using CommonComponents.Shared;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Позволяет создать считыватель шаблонов на основе файла ресурсов.
    /// </summary>
    public sealed class ResourceTemplateReader : TemplateReaderBase
    {
        /// <summary>
        /// Both fields are set once in the constructor and never null afterwards.
        /// </summary>
        private ResourceManager resourceManager;
        private string hostName;

        /// <summary>
        /// Создает объект считывателя файлов шаблонов для контейнеров схемы <paramref name="schemaName"/> согласно ресурсам <paramref name="resourceManager"/>.
        /// </summary>
        /// <param name="schemaName">Имя схемы.</param>
        /// <param name="resourceManager">Менеджер ресурсов.</param>
        /// <param name="hostName">Имя фабрики хоста в котором будет происходить поиск шаблонов.</param>
        public ResourceTemplateReader( string schemaName, string hostName, ResourceManager resourceManager ) : base( schemaName )
        {
            if ( resourceManager == null )
                throw new ArgumentNullException( "resourceManager" );

            // An empty host name is rejected like null, so the stored name is never empty and
            // CanSupportHost never matches an empty name.
            if ( String.IsNullOrEmpty( hostName ) )
                throw new ArgumentNullException( "hostName" );

            this.hostName = hostName;
            this.resourceManager = resourceManager;
        }

        /// <summary>
        /// Inspects the host name to determine whether the reader can read templates for the specified host.
        /// </summary>
        /// <param name="hostName">Имя хоста в котором хочет работать считыватель шаблонов.</param>
        /// <remarks>
        /// The host name must be unique for each type of host. Names are case-sensitive.
        /// </remarks>
        /// <returns><see langword="true"/> if the reader can load templates for the specified host, <see langword="false"/> otherwise.</returns>
        public override bool CanSupportHost( string hostName )
        {
            // Ordinal, case-sensitive comparison: "Host" and "host" are different hosts. A null
            // argument returns false because the stored name is never null.
            return hostName == this.hostName;
        }

        /// <summary>
        /// Создает поток инициализации контейнера описанного по адресу <paramref name="address"/>.
        /// </summary>
        ///<param name="policyContainer">Контейнер политик шаблона.</param>
        /// <param name="address">Адрес контейнера.</param>
        /// <returns>Объект доступа к данным шаблона.</returns>
        public override XmlTextReader CreateReader( PolicyContainer policyContainer, TemplateAddress address )
        {
            if ( address == null )
                throw new ArgumentNullException( "address" );

            if ( policyContainer == null )
                throw new ArgumentNullException( "policyContainer" );

            // The key joins type, name and version with underscores: type A, name B and version 1
            // give "A_B_1". The template name is not part of the key, so all templates of one
            // container come from one resource string.
            String resourceKey = String.Format( "{0}_{1}_{2}", address.ContainerType, address.ContainerName, address.ContainerVersion );
            // GetString looks the key up for the current UI culture and returns null when no
            // resource exists. StringReader then throws ArgumentNullException.
            return new XmlTextReader( new StringReader( resourceManager.GetString( resourceKey ) ) );
        }

        /// <summary>
        /// Создает поток инициализации контейнера описанного по адресу <paramref name="address"/>.
        /// </summary>
        ///<param name="policyContainer">Контейнер политик шаблона.</param>
        /// <param name="address">Адрес контейнера.</param>
        /// <returns>Объект доступа к данным шаблона.</returns>
        public override TextReader CreateTextReader( PolicyContainer policyContainer, TemplateAddress address )
        {
            if ( address == null )
                throw new ArgumentNullException( "address" );

            if ( policyContainer == null )
                throw new ArgumentNullException( "policyContainer" );

            // Must build the same key as CreateReader so that both readers return the same
            // resource.
            String resourceKey = String.Format( "{0}_{1}_{2}", address.ContainerType, address.ContainerName, address.ContainerVersion );
            return new StringReader( resourceManager.GetString( resourceKey ) );
        }
    }
}
