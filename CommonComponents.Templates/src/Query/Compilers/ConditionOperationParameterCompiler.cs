/*
 * Compiles a parameter operand. When the operation supports "parameter", the parameter's name is
 * appended unchanged as the argument; otherwise an error is recorded and false returned.
 */
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query.Compilers
{
	public class ConditionOperationParameterCompiler : ConditionOperationArgumentCompilerBase
	{
		public override bool Commpile(ExternalServicesBase services, CommpileArgumentArgs arguments, QueryConditionOperandType operand)
		{
			QueryConditionParameterType parameter = (QueryConditionParameterType)operand;
			if (arguments.OperationCompiler.Support.Contains("parameter"))
			{
				arguments.Arguments.Arguments.Add(parameter.name);
				return true;
			}

			arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] не поддерживает в качестве операнда тип: [{1}]. ", arguments.OperationCompiler.Name, parameter.GetType().Name);
			return false;
		}
	}
}
