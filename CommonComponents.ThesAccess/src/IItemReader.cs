/*
 * Forward reader: Read advances, Value returns the current item; it is disposable.
 */
using System;

namespace CommonComponents.ThesAccess
{
	public interface IItemReader<T> : IDisposable
	{
		T Value { get; }
		bool Read();
	}
}
