/*
 * Builds a formatter for T from a string parameter.
 */
using System;

namespace CommonComponents.Shared.Services.Internal.Logging.Formatters
{
	public delegate Formatter<T> ParameterizedFormatterFactory<T>( String parameter );
}
