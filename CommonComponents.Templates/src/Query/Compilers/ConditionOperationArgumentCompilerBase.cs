/*
 * Bundles the state each operand compiler needs and defines the compiler contract. A compiler
 * checks the operand kind against OperationCompiler.Support and reports problems to
 * WhereValidationTransaction. On success it appends the operand's compiled text to
 * Arguments.Arguments. Pattern is null for a condition written in the template itself.
 */
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query.Compilers
{
	public class CommpileArgumentArgs
	{
		public CommpileArgumentArgs(
			ExecutingState executingState,
			TemplateValidationTransaction whereValidationTransaction,
			IQueryTemplateProcessor processor,
            CompilationData compilationData,
			QueryConditionTemplatePatternType pattern,
			ConditionOperationCompiler operationCompiler,
			ConditionOperationCompilerArguments arguments)
		{
			WhereValidationTransaction = whereValidationTransaction;
			ExecutingState = executingState;
			Processor = processor;
            CompilationData = compilationData;
			Pattern = pattern;
			OperationCompiler = operationCompiler;
			Arguments = arguments;
		}

		public TemplateValidationTransaction WhereValidationTransaction { get; private set; }
		public ExecutingState ExecutingState { get; private set; }
		public IQueryTemplateProcessor Processor { get; private set; }
        public CompilationData CompilationData { get; private set; }
		public QueryConditionTemplatePatternType Pattern { get; private set; }
		public ConditionOperationCompiler OperationCompiler { get; private set; }
		public ConditionOperationCompilerArguments Arguments { get; private set; }
	}

	public abstract class ConditionOperationArgumentCompilerBase
	{
		/// <summary>
		/// Each shown implementation casts operand straight to its own concrete type, so an operand
		/// of another kind throws InvalidCastException; a false result means the operand was
		/// rejected.
		/// </summary>
		public abstract bool Commpile(ExternalServicesBase services, CommpileArgumentArgs arguments, QueryConditionOperandType operand);
	}
}
