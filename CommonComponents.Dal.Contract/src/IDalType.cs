namespace CommonComponents.Dal
{
	/// <summary>
	/// Interface IDalType
	/// </summary>
	public interface IDalType
	{
		/// <summary>
		/// Gets or sets a value indicating whether this instance is default.
		/// </summary>
		/// <value><c>true</c> if this instance is default; otherwise, <c>false</c>.</value>
		bool IsDefault{ get; set;}
        /// <summary>
		/// Gets or sets a value indicating whether this instance is null.
		/// </summary>
		/// <value><c>true</c> if this instance is null; otherwise, <c>false</c>.</value>
		bool IsNull{ get; set;}
		/// <summary>
		/// Gets or sets the bind value.
		/// </summary>
		/// <value>The bind value.</value>
		object BindValue{ get; set;}
	}
}
