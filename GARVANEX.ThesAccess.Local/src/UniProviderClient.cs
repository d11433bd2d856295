/*
 * Forwards existence checks and lookups to a remote IUniProvider service. Each call opens a
 * UniProviderServiceAgent on the endpoint name stored by Init, serializes the request to binary
 * data, and for LookUp deserializes the reply into a list. Init must run before any call, because
 * EndPointName throws while the name is unset. Reader-style lookup is always refused.
 */
using System;
using System.Collections.Generic;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Library;
using GARVANEX.ThesAccess.Providers;

namespace GARVANEX.ThesAccess.Local
{
	public sealed class UniproviderClient : ProviderAbstractImpl 
	{
		private const string transportChannelAttributeName = "transportChannel";
		private string _endpointName;

		protected override bool Exist(IRequest request, string namedConfig)
		{
			// A new agent is created and disposed for every call, so nothing is kept between
			// requests.
			using (var agent = new UniProviderServiceAgent(EndPointName))
			{
				var binData = SerializeHelper.Serialize(request);
				return agent.Proxy.Exist(binData, namedConfig);
			}
		}

		protected override ICollection<IDataItem> LookUp(IRequest request, string namedConfig)
		{
			using (var agent = new UniProviderServiceAgent(EndPointName))
			{
				var binData = SerializeHelper.Serialize(request);
				var data = agent.Proxy.LookUp(binData, namedConfig);
				// The cast assumes the service returned a serialized List<IDataItem>; any other
				// type throws InvalidCastException.
				return (List<IDataItem>)SerializeHelper.Deserialize(data);
			}
		}

		protected override  IItemReader<IDataItem> LookUpReader(IRequest request, string nakmedConfig)
		{
			throw new NotSupportedException("Операция «LookUpReader()» не поддерживается клиентским провайдером доступа к данным кэшированной справочной информации.");
		}
		
		protected override void Init(Dictionary<string, string> parameters)
		{
			if (!parameters.ContainsKey(transportChannelAttributeName))
			{
				throw new ArgumentException(
					string.Format("В параметрах инициализации отсутствует параметр «Наименование транспортного канала» (ключ «{0}»).",
					transportChannelAttributeName),
					"parameters");
			}
			
		    _endpointName = parameters[transportChannelAttributeName];
			
			// A key that is present but has a null or empty value is rejected here, apart from the
			// missing-key case above.
			if (string.IsNullOrEmpty(_endpointName))
			{
				throw new InvalidOperationException("Значение параметра «Наименование транспортного канала» не может быть пустым.");
			}
		}

		private string EndPointName
		{
			get
			{
				if (string.IsNullOrEmpty(_endpointName))
				{
					throw new InvalidOperationException(
						"Значение параметра «Наименование точки подключения» не может быть пустым.");
				}

				return _endpointName;
			}
		}
	}
}
