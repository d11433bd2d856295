/*
 * One validation message, together with the transaction text, the scope and the event log entry
 * type it belongs to. The constructor requires a non-empty transaction text, a non-empty message
 * and a scope; the entry type is not checked. Only TransactionInfo can change later, and its
 * setter does not repeat the emptiness check.
 */
using System;
using System.Diagnostics;

namespace CommonComponents.Templates
{
	public sealed class TemplateValidationItem
	{
		public TemplateValidationItem(string transactionInfo, ValidationScopeInfo validationScope, EventLogEntryType entryType, string message)
		{
			if (string.IsNullOrEmpty(transactionInfo))
				throw new ArgumentException("transactionInfo is null or empty.", "transactionInfo");
			if (validationScope == null)
				throw new ArgumentNullException("validationScope", "validationScope is null.");
			if (string.IsNullOrEmpty(message))
				throw new ArgumentException("message is null or empty.", "message");

			this.TransactionInfo = transactionInfo;
			this.ValidationScope = validationScope;
			this.ValidationMessage = message;
			this.EntryType = entryType;
		}

		#region properties

		public ValidationScopeInfo ValidationScope { get; private set; }
		public string ValidationMessage { get; private set; }
		public EventLogEntryType EntryType { get; private set; }
		public string TransactionInfo { get; set; }

		#endregion (properties)
	}
}
