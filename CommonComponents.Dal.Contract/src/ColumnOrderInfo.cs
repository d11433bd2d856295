namespace CommonComponents.Dal
{
	/// <summary>
	/// Struct ColumnOrderInfo
	/// </summary>
	public struct ColumnOrderInfo
	{
		/// <summary>
		/// Being a struct, the default value has order 0 and a null name.
		/// </summary>
		private int order;
		private string name;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnOrderInfo"/> struct.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <param name="name">The name.</param>
        public ColumnOrderInfo(int order, string name)
		{
			this.order = order;
			this.name = name;
		}
		/// <summary>
		/// Gets the order.
		/// </summary>
		/// <value>The order.</value>
		public int Order
		{
			get
			{
				return order;
			}
		}
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
		public string Name
		{
			get
			{
				return name;
			}
		}
	}
}
