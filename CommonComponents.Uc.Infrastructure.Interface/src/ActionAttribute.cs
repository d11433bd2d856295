using System;

namespace CommonComponents.Uc.Infrastructure.Interface
{
	/// <summary>
	/// Attribute for packing different type information.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
	public class ActionAttribute : Attribute
	{
		/// <summary>
		/// AllowMultiple is true, so one method can carry several action names; the name is not
		/// checked and may be null.
		/// </summary>
		string _actionName;

		/// <summary>
		/// Constructor for creating a new instance with the relevant action name.
		/// </summary>
		public ActionAttribute(string actionName) => this._actionName = actionName;

		/// <summary>
		/// Gets or sets the action name string.
		/// </summary>
		public string ActionName { get => this._actionName; set => this._actionName = value; }
	}
}
