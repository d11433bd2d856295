/*
 * Builds a query step by step from a classifier name, a record limit and lists of filters, sorts
 * and fetch fields that only grow. Getters return array copies, or null when a list is empty, so
 * callers must check for null before enumerating.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.ThesAccess
	{
	[Serializable]
	public class Request : IRequest
		{
		private string _classifierName;
		private List<IFilter> _filters = new List<IFilter>();
		private List<string> _fetchFields = new List<string>();
		private List<ISortOrder> _sorts = new List<ISortOrder>();
		private int _maxRecordCount;


		public Request() : this(string.Empty)
			{ }

		/// <summary>
		/// Rejects null here, while the ClassifierName setter turns null into an empty string
		/// instead.
		/// </summary>
		public Request(string classifier)
			{
			if (classifier == null)
				throw new ArgumentNullException( "classifier" );

			_classifierName	= classifier;
			}


		/// <summary>
		/// Copies another request; the null checks are needed because Filters, Sorts and
		/// FetchFields may be null, as Request itself returns for empty lists, and the Add
		/// overloads throw on null. Filter and sort objects are shared with the source, not cloned.
		/// </summary>
		public Request(IRequest request)
		{
			if ( request==null )
				throw new ArgumentNullException( "request" );

			ClassifierName = request.ClassifierName;
			MaxRecordCount = request.MaxRecordCount;

			if ( request.Filters!=null )
				AddFilter( request.Filters );
			if ( request.Sorts!=null )
				AddSort( request.Sorts );
			if ( request.FetchFields!=null )
				AddFetchField( request.FetchFields );
		}


		public string ClassifierName
			{
			get { return _classifierName; }
			set { _classifierName = value==null ? string.Empty : value; }
			}

		public int MaxRecordCount
			{
			get { return _maxRecordCount; }
			set { _maxRecordCount = value; }
			}


		public IEnumerable<IFilter> Filters
			{
			get	
				{ 
				// Returns a new array each time, so changing that array leaves the request
				// unchanged.
				if ( _filters!=null && _filters.Count>0)
					return _filters.ToArray();

				return null;
				} 
			}

		public IEnumerable<string> FetchFields
			{
			get	
				{ 
				if ( _fetchFields!=null && _fetchFields.Count>0 )
					return _fetchFields.ToArray();

				return null;
				} 
			}

		public IEnumerable<ISortOrder> Sorts
			{
			get
				{ 
				if ( _sorts!=null && _sorts.Count>0 )
					return _sorts.ToArray();

				return null;
				} 
			}


		public void AddFilter( IFilter item )
		{
			if ( item==null )
				throw new ArgumentNullException( "item" );

			_filters.Add( item );
		}

		/// <summary>
		/// Adds the items as given; unlike the single-item overload, the entries themselves are not
		/// checked for null.
		/// </summary>
		public void AddFilter( IEnumerable<IFilter> items )
		{
			if ( items==null )
				throw new ArgumentNullException( "items" );

			_filters.AddRange( items );
		}


		public void AddSort( ISortOrder item )
			{
				if ( item==null )
					throw new ArgumentNullException( "item" );

				_sorts.Add( item );
			}

		public void AddSort( IEnumerable<ISortOrder> items )
		{
			if ( items==null )
				throw new ArgumentNullException( "items" );

			_sorts.AddRange( items );
		}


		/// <summary>
		/// Appends every name in order, keeping duplicates.
		/// </summary>
		public void AddFetchField( IEnumerable<string> fields)
		{
			if ( fields==null )
				throw new ArgumentNullException( "fields" );

			foreach (var field in fields)
				_fetchFields.Add( field );
		}
		}
}
