/*
 * Compiles a column operand when the operation supports "column": it looks the name up among the
 * columns already compiled into the query and appends the text stored there.
 */
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query.Compilers
{
	public class ConditionOperationColumnCompiler : ConditionOperationArgumentCompilerBase
	{
		public override bool Commpile(ExternalServicesBase services, CommpileArgumentArgs arguments, QueryConditionOperandType operand)
		{
			QueryConditionColumnType column = (QueryConditionColumnType)operand;
			if (arguments.OperationCompiler.Support.Contains("column"))
			{
				string param = null;
                
                // The key is the column name exactly as written in the condition. A name missing
                // from CompiledColumns gets an error message, and nothing is appended.
                if (!arguments.CompilationData.CompiledColumns.TryGetValue(column.name, out param))
				{
					arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] в качестве операнда использована колонка с именем: [{1}]. Колонка с таким именем отсутствует в запросе.", arguments.OperationCompiler.Name, column.name);
					return true;
				}

				arguments.Arguments.Arguments.Add(param);
				return true;
			}

			arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] не поддерживает в качестве операнда тип: [{1}]. ", arguments.OperationCompiler.Name, column.GetType().Name);
			return false;
		}
	}
}
