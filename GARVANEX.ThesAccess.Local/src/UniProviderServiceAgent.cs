/*
 * Binds the IUniProvider contract to a named communication context for the client's calls.
 */
using GARVANEX.Common.Communication;
using GARVANEX.ThesAccess.Server;

namespace GARVANEX.ThesAccess.Local
{
	internal class UniProviderServiceAgent : CommunicationAgent<IUniProvider>
	{
		public UniProviderServiceAgent (string comunicationContextName)
			: base (comunicationContextName)
		{
		}
	}
}
