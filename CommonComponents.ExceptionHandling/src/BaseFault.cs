using System;

namespace CommonComponents.ExceptionHandling
{
	/// <summary>
	/// Base of the fault details that a server hands to its clients: the handling instance id, a text for the user
	/// and a help link.
	/// </summary>
	[Serializable]
	public class BaseFault
	{
		public Guid ID { get; set; }

		public string Description { get; set; }

		public string HelpLink { get; set; }
	}
}
