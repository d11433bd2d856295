/*
 * Contract for evaluating template parameters: an implementation says whether a parameter is
 * deferred, evaluates it directly, or evaluates it later against a data context.
 */
namespace CommonComponents.Templates.Evaluators {
	using System;
	using CommonComponents.Shared;

	using CommonComponents.Templates.Types;

	public abstract class AbstractEvaluator {
		public abstract Boolean IsSuspendedEvaluate(TemplateSimpleParameterType parameter);
		public abstract Object Evaluate(TemplateSimpleParameterType parameter, Type resultType);
		public abstract Object SuspendedEvaluate(TemplateSimpleParameterType parameter, Type resultType, IDataContext context);
	}
}
