using System;

namespace CommonComponents.Shared
{
	/// <summary>
	/// This interface is useful when an object's state changes over time.
	/// </summary>
	public interface IVersionContainer
	{
		#region Properties

		/// <summary>
		/// Gets the version number of the state of the object implementing this interface.
		/// </summary>
		/// <remarks>The Version number of a new object at initial state should be 0. On every state change the version number should be increased by one.</remarks>
		ulong Version
		{
			// The value starts at 0 and goes up by one per state change; being unsigned, it cannot
			// go negative.
			get;
		}

		#endregion Properties
	}
}
