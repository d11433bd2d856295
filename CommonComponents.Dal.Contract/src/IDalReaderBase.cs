namespace CommonComponents.Dal
{
	/// <summary>
	/// Common base of the DAL readers, handed around by callers that cast it back to the reader they made.
	/// </summary>
	public interface IDalReaderBase
	{
	}
}
