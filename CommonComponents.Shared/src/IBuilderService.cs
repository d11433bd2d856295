/*
 * Resolves instances by type and optional name, builds up an existing object for a given id, and
 * tears items down; each Type-based member has a generic counterpart.
 */
using System;

namespace CommonComponents.Shared
{
	public interface IBuilderService
	{
		TItem TearDown<TItem>( TItem item );

		T Resolve<T>();

		T Resolve<T>( string name );

		object Resolve( Type type );

		object Resolve( Type type, string name );

		object BuildUp( Type typeToBuild, string idToBuild, object existing );

		TTypeToBuild BuildUp<TTypeToBuild>( string idToBuild, object existing );
	}
}
