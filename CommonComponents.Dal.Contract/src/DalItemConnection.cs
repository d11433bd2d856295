namespace CommonComponents.Dal
{
	/// <summary>
	/// Class DalItemConnection
	/// </summary>
    public sealed class DalItemConnection
	{
		/// <summary>
		/// All fields are set once in the constructor and have no setters, so an instance never
		/// changes after creation.
		/// </summary>
		private string connectionString;
		private string alias;
		private string name;
		private string itemName;
		/// <summary>
		/// Initializes a new instance of the <see cref="DalItemConnection"/> class.
		/// </summary>
		/// <param name="itemName">Name of the item.</param>
		/// <param name="name">The name.</param>
		/// <param name="alias">The alias.</param>
		/// <param name="connectionString">The connection string.</param>
		public DalItemConnection(string itemName, string name,  string alias, string connectionString)
		{
			// No argument is checked; null values are stored and returned as given.
			this.itemName = itemName;
            this.name = name;
            this.alias = alias;
			this.connectionString = connectionString;
		}

		/// <summary>
		/// Gets the name of the item.
		/// </summary>
		/// <value>The name of the item.</value>
		public string ItemName
		{
			get
			{
				return this.itemName;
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
				return this.name;
			}
		}

		/// <summary>
		/// Gets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
        public string ConnectionString
		{
			get
			{
				return this.connectionString;
			}
		}

		/// <summary>
		/// Gets the alias.
		/// </summary>
		/// <value>The alias.</value>
        public string Alias
		{
			get
			{
				return this.alias;
			}
		}
	}
}
