/*
 * Scoped transactions that send template validation messages to a log. Create checks its
 * arguments, builds a root ValidationScopeInfo, registers it with the shared
 * TemplateValidationResult and returns a transaction. CreateChild nests a new scope under the
 * current one and reuses the same result and log. Each transaction calls BeginValidation on the
 * log when it is constructed and CommitValidation when it is disposed, so it fits a using block.
 * Messages become TemplateValidationItem entries with Error, Warning or Information severity, and
 * only the error overloads raise the scope's error count.
 */
using System;

namespace CommonComponents.Templates
{
    public sealed class TemplateValidationTransaction : IDisposable
    {
        /// <summary>
        /// Fields are assigned before BeginValidation runs, so the log receives a transaction whose
        /// info, scope and result are already set.
        /// </summary>
        private TemplateValidationTransaction(TemplateValidationResult result, ITemplateValidationLog log, string transactionInfo, ValidationScopeInfo scope)
        {
            TransactionInfo = transactionInfo;
            ValidationScope = scope;
            this.log = log;
            Result = result;
            this.log.BeginValidation(this);
        }

        /// <summary>
        /// Arguments are checked in this order: transactionInfo, then scope, result and log. The
        /// first bad one throws, and nothing is added to the result.
        /// </summary>
        public static TemplateValidationTransaction Create<TScope>(TemplateValidationResult result, ITemplateValidationLog log, string transactionInfo, TScope scope, string scopeDescription)
        {
            if (string.IsNullOrEmpty(transactionInfo))
            {
                throw new ArgumentException("transactionInfo is null or empty.", "transactionInfo");
            }

            // When TScope is a value type, this comparison is always false, so only reference-type
            // scopes can fail here.
            if (scope == null)
            {
                throw new ArgumentNullException("scope", "scope is null.");
            }

            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            // A null description becomes a fixed placeholder text, while an empty string is kept
            // as given.
            scopeDescription = scopeDescription ?? "<без описания>";

            ValidationScopeInfo info = ValidationScopeInfo.CreateRoot<TScope>(scope, scopeDescription);
            // The root scope is registered with the result before the transaction exists, so it is
            // already present when the log's BeginValidation sees this transaction.
            result.AddScope(info);
            return new TemplateValidationTransaction(result, log, transactionInfo, info);
        }

        /// <summary>
        /// The child shares this transaction's Result and log, and its scope is nested under
        /// ValidationScope. It begins validation as it is constructed and commits only when it is
        /// itself disposed. Here scope is checked before transactionInfo.
        /// </summary>
        public TemplateValidationTransaction CreateChild<TScope>(string transactionInfo, TScope scope, string scopeDescription)
        {
            if (scope == null)
            {
                throw new ArgumentNullException("scope", "scope is null.");
            }

            if (string.IsNullOrEmpty(transactionInfo))
            {
                throw new ArgumentException("transactionInfo is null or empty.", "transactionInfo");
            }

            scopeDescription = scopeDescription ?? "<без описания>";

            return new TemplateValidationTransaction(Result, log, transactionInfo, ValidationScopeInfo.CreateChild(ValidationScope, scope, scopeDescription));
        }

        public String TransactionInfo { get; private set; }

        public ValidationScopeInfo ValidationScope { get; private set; }

        public TemplateValidationResult Result { get; private set; }

        /// <summary>
        /// Set once by the constructor and used by every message method and by Dispose.
        /// </summary>
        private ITemplateValidationLog log;

        /// <summary>
        /// The error overloads raise the scope's error count first and log the message second; the
        /// warning and info overloads leave the count unchanged.
        /// </summary>
        public void AddErrorMessage(string message)
        {
            ValidationScope.IncrementError();
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Error, message));
        }

        public void AddErrorMessage(string format, object arg0)
        {
            ValidationScope.IncrementError();
            // The text is built with string.Format, so format "Missing {0}" with arg0 "id" gives
            // "Missing id". A malformed format throws only after the error count has already gone
            // up.
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Error, string.Format(format, arg0)));
        }

        /// <summary>
        /// The params form covers any number of arguments, for example "{0} of {1}" with 2 and 5
        /// gives "2 of 5".
        /// </summary>
        public void AddErrorMessage(string format, params object[] args)
        {
            ValidationScope.IncrementError();
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Error, string.Format(format, args)));
        }

        public void AddErrorMessage(Exception ex, string message)
        {
            ValidationScope.IncrementError();
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Error, message));
        }

        public void AddErrorMessage(Exception ex, string format, object arg0)
        {
            ValidationScope.IncrementError();
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Error, string.Format(format, arg0)));
        }

        public void AddErrorMessage(Exception ex, string format, params object[] args)
        {
            ValidationScope.IncrementError();
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Error, string.Format(format, args)));
        }


        /// <summary>
        /// Warnings are logged under the same transaction info and scope as errors but do not
        /// change the scope's error count.
        /// </summary>
        public void AddWarningMessage(string message)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Warning, message));
        }

        public void AddWarningMessage(string format, object arg0)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Warning, string.Format(format, arg0)));
        }

        public void AddWarningMessage(string format, params object[] args)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Warning, string.Format(format, args)));
        }

        public void AddWarningMessage(Exception ex, string message)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Warning, message));
        }

        public void AddWarningMessage(Exception ex, string format, object arg0)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Warning, string.Format(format, arg0)));
        }

        public void AddWarningMessage(Exception ex, string format, params object[] args)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Warning, string.Format(format, args)));
        }


        /// <summary>
        /// Information entries follow the same path as warnings and differ only in the severity
        /// passed to the item.
        /// </summary>
        public void AddInfoMessage(string message)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Information, message));
        }

        public void AddInfoMessage(string format, object arg0)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Information, string.Format(format, arg0)));
        }

        public void AddInfoMessage(string format, params object[] args)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Information, string.Format(format, args)));
        }

        public void AddInfoMessage(Exception ex, string message)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Information, message));
        }

        public void AddInfoMessage(Exception ex, string format, object arg0)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Information, string.Format(format, arg0)));
        }

        public void AddInfoMessage(Exception ex, string format, params object[] args)
        {
            log.AddValidationMessage(this, new TemplateValidationItem(TransactionInfo, ValidationScope, System.Diagnostics.EventLogEntryType.Information, string.Format(format, args)));
        }

        /// <summary>
        /// Returns whatever text ValidationScopeInfo.ToString produces for the current scope.
        /// </summary>
        public string GetValidationScopeName()
        {
            return ValidationScope.ToString();
        }

        /// <summary>
        /// Each call hands this transaction to the log's CommitValidation, so disposing it twice
        /// commits it twice.
        /// </summary>
        public void Dispose()
        {
            log.CommitValidation(this);
        }
    }
}
