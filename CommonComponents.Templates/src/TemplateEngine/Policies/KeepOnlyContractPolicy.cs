namespace CommonComponents.Templates.TemplateEngine.Policies
{
	/// <summary>
	/// Keeps only the contract of query and condition templates (names and types), as the template editor needs them.
	/// </summary>
	public class KeepOnlyContractPolicy : IOptionPolicy
	{
		public KeepOnlyContractPolicy()
		{
			Enabled = true;
		}

		#region IOptionPolicy Members

		public bool Enabled { get; set; }

		#endregion // IOptionPolicy Members
	}
}
