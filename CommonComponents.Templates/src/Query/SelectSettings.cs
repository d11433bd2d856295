/*
 * Serializable holder of a select name; null and empty names are rejected at construction, and the
 * name cannot change afterwards.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Query
{
	[Serializable]
	public class SelectSettings
	{
		#region properties

		private readonly string selectName;

		public SelectSettings(string selectName)
		{
			if (string.IsNullOrEmpty(selectName))
				throw new ArgumentNullException("selectName");

			this.selectName = selectName;
		}

		public string SelectName
		{
			get { return selectName; }
		}

		#endregion (properties)
	}
}
