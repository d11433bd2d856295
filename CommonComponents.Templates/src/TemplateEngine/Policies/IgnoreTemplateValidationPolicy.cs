namespace CommonComponents.Templates.TemplateEngine.Policies
{
	/// <summary>
	/// Политика, которая принуждает игнорирование ошибок шаблонизатора в процессе загрузки поиска типов.
	/// </summary>
	public class IgnoreTemplateValidationPolicy : IOptionPolicy
	{
		/// <summary>
		/// The policy is enabled on creation; set Enabled to false to turn it off.
		/// </summary>
		public IgnoreTemplateValidationPolicy()
		{
			Enabled = true;
		}

		#region IOptionPolicy Members

		public bool Enabled { get; set; }

		#endregion // IOptionPolicy Members
	} // class IgnoreTemplateValidationPolicy
}
