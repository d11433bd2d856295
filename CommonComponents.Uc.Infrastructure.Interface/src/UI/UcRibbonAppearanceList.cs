namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
	/// <summary>
	/// Class for ucRibbonAppearance list.
	/// </summary>
	public sealed class UcRibbonAppearanceList
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UcRibbonAppearanceList()
		{
		}

		/// <summary>
		/// Gets or sets the list of UC ribbon appearance data.
		/// </summary>
		public UcRibbonAppearanceData[] UcRibbonAppearance
		{
			// May be null; the type has no default array.
			get; set;
		}
	}
}
