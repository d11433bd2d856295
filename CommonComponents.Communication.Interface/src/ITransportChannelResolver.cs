/*
 * Declares a lookup from contract type and client context to a string.
 */
namespace CommonComponents.Communication {
	using System;
	using CommonComponents.Communication.Transport;

	public interface ITransportChannelResolver {

		string Resolve(Type contractType, ClientContext clientContext);
	}
}
