namespace GARVANEX.ThesAccess.Server
{
	/// <summary>
	/// Contract of the classifier server ("SqlUniprovider"): requests and answers travel serialized
	/// (<see cref="SerializeHelper"/>), the answer of LookUp is a List of IDataItem.
	/// </summary>
	public interface IUniProvider
	{
		bool Exist(byte[] request, string namedConfig);

		byte[] LookUp(byte[] request, string namedConfig);
	}
}
