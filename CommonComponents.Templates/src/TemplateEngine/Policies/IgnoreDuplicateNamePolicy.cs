/*
 * Option policy whose only state, Enabled, starts out true and can be switched off later.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates.TemplateEngine.Policies
{
	[Serializable]
	public class IgnoreDuplicateNamePolicy : IOptionPolicy
	{
		public IgnoreDuplicateNamePolicy()
		{
			Enabled = true;
		}
		#region IPolicy Members

		public bool Enabled
		{
			get;
			set;
		}

		#endregion
	}
}
