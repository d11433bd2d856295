using System.Collections.Generic;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// Provides application name for the window title.
	/// </summary>
	public sealed class ApplicationWindowTitleInfo
	{
		#region Ctors

		/// <summary>
		/// Creates a new <see cref="ApplicationWindowTitleInfo"/> instance.
		/// </summary>
		public ApplicationWindowTitleInfo(string applicationName)
		{
			// The name is not checked; null or empty is stored as given.
			this.ApplicationName = applicationName;
			// Always starts empty and never null; the setter is private, so callers change its
			// contents but cannot replace it.
			this.Fragments = new List<ApplicationWindowTitleFragment>();
		}

		#endregion Ctors

		/// <summary>
		/// Title (application) name for the window.
		/// </summary>
		public string ApplicationName
		{
			get;
			private set;
		}

		/// <summary>
		/// Additional window title fragments which will be concatenated with the application name with hyphens (-).
		/// </summary>
		public List<ApplicationWindowTitleFragment> Fragments
		{
			get;
			private set;
		}
	}
}
