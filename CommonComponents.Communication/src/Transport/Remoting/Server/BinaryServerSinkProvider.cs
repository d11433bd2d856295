using System.Collections;
using System.Runtime.Remoting.Channels;

namespace CommonComponents.Communication.Transport.Remoting.Server
{
    /// <summary>
    /// Binary formatter sink of a service channel: ConfigureChannelHostStrategy creates the sink provider of a
    /// serviceChannels element from its sinkProvider attributes alone (for example typeFilterLevel="Full").
    /// </summary>
    public sealed class BinaryServerSinkProvider : BinaryServerFormatterSinkProvider
    {
        public BinaryServerSinkProvider(IDictionary properties)
            : base(properties, null)
        {
        }
    }
}
