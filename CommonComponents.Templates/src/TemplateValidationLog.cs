using System.Diagnostics;

namespace CommonComponents.Templates
{
	/// <summary>
	/// The engine's own validation log: writes every validation message to the trace with its transaction and scope.
	/// </summary>
	public sealed class TemplateValidationLog : ITemplateValidationLog
	{
		public void BeginValidation(TemplateValidationTransaction transaction)
		{
		}

		public void AddValidationMessage(TemplateValidationTransaction transaction, TemplateValidationItem item)
		{
			Trace.WriteLine(string.Format("{0}: {1} [{2}]: {3}", item.EntryType, item.TransactionInfo, transaction.GetValidationScopeName(), item.ValidationMessage));
		}

		public void CommitValidation(TemplateValidationTransaction transaction)
		{
		}
	}
}
