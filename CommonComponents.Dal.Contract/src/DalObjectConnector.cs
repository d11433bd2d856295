/*
 * Lets callers that hold only the public IDalObjectConnector drive a command's hidden members.
 * Each method takes a command, reader or result-set command, turns it into the interface or
 * internal member that carries the work, and makes one call. The calls cover creating the
 * SqlCommand, binding, unbinding, the affected-row count, the command cache and creating result
 * records.
 */
using System.Data.SqlClient;

namespace CommonComponents.Dal
{
	/// <summary>
	/// Class DalObjectConnector
	/// </summary>
    internal class DalObjectConnector : IDalObjectConnector
    {
        public SqlCommand CreateCommandInternal(BaseDalCommand dalCommand)
        {
            // Assigning to the interface type reaches BaseDalCommand's explicit implementations,
            // which cannot be called through the class type.
            IInternalDalCommand iCom = dalCommand;
            return iCom.CreateCommandInternal();
        }
        public void BindInternal(BaseDalCommand dalCommand, SqlCommand command)
        {
            IInternalDalCommand iCom = dalCommand;
            iCom.BindInternal(command);
        }
        public void UnbindInternal(BaseDalCommand dalCommand, SqlCommand command)
        {
            IInternalDalCommand iCom = dalCommand;
            iCom.UnbindInternal(command);
        }
        public void SetRecordsAffectedInternal(BaseDalCommand dalCommand, int count)
        {
           IInternalDalCommand iCom = dalCommand;
            // Writes the private field that the public RecordsAffected property returns.
            iCom.RecordsAffectedInternal = count;
        }
        public int GetRecordsAffectedInternal(BaseDalCommand dalCommand)
        {
           IInternalDalCommand iCom = dalCommand;
            return iCom.RecordsAffectedInternal;
        }
        public BaseDalCommandCache CommandCacheInternal(BaseDalCommand dalCommand)
        {
           IInternalDalCommand iCom = dalCommand;
            return iCom.CommandCacheInternal;
        }

        public void MakeRead<TTypedRecord>(IDalReader<TTypedRecord> clReader, TTypedRecord recordView)
            where TTypedRecord : BaseResultRecord
        {
            // For a PrimaryResultReader, this hands its stored loader to the record's
            // LoadFullReader.
            clReader.MakeRead(recordView);
        }

        public TResultRecord CreateResultRecordInternal<TResultRecord>(BaseResultsetDalCommand<TResultRecord> dalCommand)
            where TResultRecord : BaseResultRecord
        {
            return dalCommand.CreateResultRecordInternal();
        }
    }
}
