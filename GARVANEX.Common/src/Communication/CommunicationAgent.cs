using System;
using CommonComponents.Communication;
using GARVANEX.Common.Utils;

namespace GARVANEX.Common.Communication
{
	/// <summary>
	/// Gives a proxy of the service contract <typeparamref name="T"/> in the communication context named at
	/// construction: the proxy comes from the object factory that the host's <see cref="IClientContextService"/>
	/// creates for that context.
	/// </summary>
	public class CommunicationAgent<T> : IDisposable
		where T : class
	{
		private T proxy;

		public CommunicationAgent(string contextName)
		{
			if (string.IsNullOrEmpty(contextName))
			{
				throw new ArgumentNullException("contextName");
			}

			IClientContextService contextService = HostedServiceProvider.Instance.GetServiceOrThrowException<IClientContextService>();
			this.proxy = contextService.CreateFactory(contextName).Create<T>();
		}

		public T Proxy
		{
			get
			{
				if (object.ReferenceEquals(this.proxy, null))
				{
					throw new ObjectDisposedException(GetType().Name);
				}

				return this.proxy;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			this.proxy = null;
		}
	}
}
