using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace CommonComponents.Templates
{
	/// <summary>
	/// Исключение: шаблон не прошел проверку; the message is the validation result's summary.
	/// </summary>
	[Serializable]
	public class TemplateValidationException : TemplateEngineException
	{
		public TemplateValidationException(Uri address, String message)
			: base(address, message, null) { }

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected TemplateValidationException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }
	}
}
