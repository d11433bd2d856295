/*
 * Compiles a literal value operand. If the operation supports "value", the text is checked and
 * converted against its declared type by QtpUtilities.CheckValue, and the converted output, not
 * the raw text, becomes the argument.
 */
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query.Compilers
{
	public class ConditionOperationValueCompiler : ConditionOperationArgumentCompilerBase
	{
		public override bool Commpile(ExternalServicesBase services, CommpileArgumentArgs arguments, QueryConditionOperandType operand)
		{
			QueryConditionValueType value = (QueryConditionValueType)operand;
			if (arguments.OperationCompiler.Support.Contains("value"))
			{
				// The value's text arrives as a sequence of parts joined with no separator; parts
				// "12" and "5" give "125".
				string text = string.Concat(value.Text.ToArray());

				string param = null;
				// A value with no declared type is checked as "string", and the error message
				// below reports the same default.
				if (!QtpUtilities.CheckValue(
						arguments.ExecutingState, 
						arguments.WhereValidationTransaction, 
						arguments.Pattern, 
						value.type ?? "string", 
						text, 
						out param))
				{
					arguments.WhereValidationTransaction.AddErrorMessage("Значение: [{0}] переданное в качестве операнда не соответствует описанию типа: [{1}].", text, value.type ?? "string");
					return false;
				}

				arguments.Arguments.Arguments.Add(param);
				return true;
			}

			arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] не поддерживает в качестве операнда тип: [{1}]. ", arguments.OperationCompiler.Name, value.GetType().Name);
			return false;
		}
	}
}
