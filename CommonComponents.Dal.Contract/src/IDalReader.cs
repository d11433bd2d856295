/*
 * A reader consumes result rows through MakeRead into one shared record view.
 */
namespace CommonComponents.Dal
{
	public interface IDalReader<TTypedRecord> : IDalReaderBase
	{
		void MakeRead(TTypedRecord recordView);
	}
}
