using System;
using System.Globalization;

using CommonComponents.Shared;

namespace CommonComponents.Templates.Query
{
	/// <summary>
	/// Stores information used to execute exploration queries with the RAC library.
	/// </summary>
	[Serializable]
	public class RacSettings
	{
		#region fields
		/// <summary>
		/// Because the class is [Serializable], every field here is serialized with it, so each
		/// field's type must also be serializable or serializing a RacSettings instance fails.
		/// </summary>
		QueryConditionContext conditionContext;
		QueryResultContext resultContext;
		DataContextHelper executionContext;
		#endregion

		#region ctor
		/// <overloads>To create an instance of this class.</overloads>
		/// <summary>
		/// To create an instance of this class.
		/// </summary>
		/// <param name="queryAddress">The address of the query component.</param>
		/// <exception cref="ArgumentNullException"><paramref name="queryAddress"/> is <b>null</b>.</exception>
		public RacSettings( Uri queryAddress )
			: this( queryAddress, new DataContext() )
		{
		}

		/// <summary>
		/// To create an instance of this class.
		/// </summary>
		/// <param name="queryAddress">The address of the query component.</param>
		/// <param name="executionContext">The execution context of the records exploration</param>
		/// <exception cref="ArgumentNullException">Either <paramref name="queryAddress"/> or <paramref name="executionContext"/> is <b>null</b>.</exception>
		public RacSettings( Uri queryAddress, IDataContext executionContext )
		{
			if( queryAddress == null ) { throw new ArgumentNullException( "queryAddress" ); }
			if( executionContext == null ) { throw new ArgumentNullException( "executionContext" ); }

			this.QueryAddress = queryAddress;
			// Each instance gets its own new condition and result contexts. The properties have no
			// setters, so callers change these objects in place rather than replacing them.
			this.conditionContext = new QueryConditionContext();
			this.resultContext = new QueryResultContext();
			this.executionContext = new DataContextHelper( executionContext );
			// The culture is taken once from the constructing thread's UI culture. Later changes
			// to CurrentUICulture do not affect this instance.
			this.CultureName = CultureInfo.CurrentUICulture.Name;
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets the address of the query component.
		/// </summary>
		public Uri QueryAddress { get; private set; }

		/// <summary>
		/// Gets the culture of the client.
		/// </summary>
		public String CultureName { get; private set; }

		/// <summary>
		/// Gets the execution context of the records exploration.
		/// </summary>
		public IDataContext ExecutionContext
		{
			get { return this.executionContext.InternalContext; }
		}

		/// <summary>
		/// Gets the condition context of the exploration queries to perform.
		/// </summary>
		public QueryConditionContext ConditionContext
		{
			get { return this.conditionContext; }
		}

		/// <summary>
		/// Gets the result context of the exploration queries to perform.
		/// </summary>
		public QueryResultContext ResultContext
		{
			get { return this.resultContext; }
		}
		#endregion
	}
}
