/*
 * Mirrors CallbackReader.ReadRecord: receives the current record view and returns a bool.
 */
namespace CommonComponents.Dal
{
	public delegate bool CallbackReaderHandler<TTypedRecord>(TTypedRecord recordView);
}
