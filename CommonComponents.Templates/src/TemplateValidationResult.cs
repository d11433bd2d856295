/*
 * Collects validation scopes and reports their combined error count. IsValid and GetTotalErorrs
 * sum each scope's errors on every call, so they reflect scopes added at any time.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CommonComponents.Templates
{
	public sealed class TemplateValidationResult : ITemplateValidationResult
	{
		List<ValidationScopeInfo> scopeList;
		string resultMessage;

		public TemplateValidationResult()
		{
			this.scopeList = new List<ValidationScopeInfo>();
			this.resultMessage = null;
		}

		public void AddScope(ValidationScopeInfo scope)
		{
			if (scope == null)
				throw new ArgumentNullException("scope", "scope is null.");

			this.scopeList.Add(scope);
		}

		#region ITemplateValidationResult Members

		public bool IsValid
		{
			get { return this.GetTotalErorrs() == 0; }
		}

		public int GetTotalErorrs()
		{
			int total = 0;
			this.scopeList.ForEach(i => { total += i.GetTotalErrors(); });
			return total;
		}

		string MakeMessage()
		{
			StringBuilder resultMessage = new StringBuilder(1024);
			resultMessage.AppendLine();

			// добавляем строку статистики с количеством ошибок
			resultMessage.AppendFormat("Всего ошибок обнаруженных при анализе шаблонов: {0}.", GetTotalErorrs());
			resultMessage.AppendLine();

			return resultMessage.ToString();
		}

		public string ResultMessage
		{
			get
			{
				// The message is built on first read and cached, so scopes added afterwards change
				// IsValid but not this text.
				this.resultMessage = this.resultMessage ?? this.MakeMessage();
				return this.resultMessage;
			}
		}

		#endregion (ITemplateValidationResult Members)
	}
}
