using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query.Compilers
{
	public class ConditionOperationFieldCompiler : ConditionOperationArgumentCompilerBase
	{
		public override bool Commpile(ExternalServicesBase services, CommpileArgumentArgs arguments, QueryConditionOperandType operand)
		{
			QueryConditionFieldType field = (QueryConditionFieldType)operand;
			// Fields are accepted only when there is no pattern (a condition of the template itself) and
			// the operation supports "templateContainer"; every other case fails.
			if (arguments.OperationCompiler.Support.Contains("templateContainer"))
			{
				if (arguments.Pattern != null)
				{
					arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] в качестве операнда использована колонка с именем: [{1}].[{2}]. Использовать данный тип колонки нельзя в условиях передаваемых из вне. Можно использовать только в шаблонах допустимых условиях.", arguments.OperationCompiler.Name, field.table, field.column);
					return false;
				}
				// The field is emitted as [table].[column].
				arguments.Arguments.Arguments.Add(string.Format("[{0}].[{1}]", field.table, field.column));
				return true;
			}

			arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] не поддерживает в качестве операнда тип: [{1}]. ", arguments.OperationCompiler.Name, field.GetType().Name);
			return false;
		}
	}
}
