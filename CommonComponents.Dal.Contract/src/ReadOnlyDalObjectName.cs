namespace CommonComponents.Dal
{
	using System;
	
	/// <summary>
	/// The read-only representation of the DalObjectName type.
	/// </summary>
	public sealed class ReadOnlyDalObjectName
	{
		/// <summary>
		/// Every member delegates here, so the view reflects later changes to the wrapped name
		/// rather than a snapshot.
		/// </summary>
		private DalObjectName dalObjectName;

		/// <summary>
		/// Internal so only this assembly can hand out read-only views of a name.
		/// </summary>
		internal ReadOnlyDalObjectName(DalObjectName dalObjectName)
		{
			this.dalObjectName = dalObjectName;
		}

		/// <summary>
		/// Module name.
		/// </summary>
		public string ModuleName
		{
			get
			{
				return this.dalObjectName.ModuleName;
			}
		}
		
		/// <summary>
		/// Schema name.
		/// </summary>
		public string SchemaName
		{
			get
			{
				return this.dalObjectName.SchemaName;
			}
		}

		/// <summary>
		/// Object name.
		/// </summary>
		public string ObjectName
		{
			get
			{
				return this.dalObjectName.ObjectName;
			}
		}

		/// <summary>
		/// Returns full name of the object like: "[Module].[Schema].[Name]".
		/// </summary>
		/// <returns>The string with the full name of the object.</returns>
		public string GetFullObjectName()
		{
			return this.dalObjectName.GetFullObjectName();
		}
	}
}
