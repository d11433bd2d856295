using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CommonComponents.Shared;

namespace GARVANEX.EventNotifications.CM.Services
{
	/// <summary>
	/// Параметр запуска задачи получателя: значение параметра уведомления с этим именем — сериализованный
	/// (BinaryFormatter, Base64) <see cref="IDataContext"/>; задача без параметра получает пустой контекст.
	/// </summary>
	internal static class NotificationHelper
	{
		public static IDataContext GetRecipientTaskParameter(Dictionary<string, string> parameters, string parameterName)
		{
			if (string.IsNullOrEmpty(parameterName))
				return new DataContext();

			using (var stream = new MemoryStream(Convert.FromBase64String(parameters[parameterName])))
				return (IDataContext)new BinaryFormatter().Deserialize(stream);
		}
	}
}
