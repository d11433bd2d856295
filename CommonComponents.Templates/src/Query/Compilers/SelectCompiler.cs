/*
 * Defines the shape of a compiler for select items in query templates: each method receives the
 * external services, the executing state, the validation transaction, the query processor and the
 * select item being compiled. Compile is the one abstract entry point. The hooks for columns,
 * joins, where, having, order and group, and the dynamic-condition builder, are empty virtual
 * methods.
 */
using CommonComponents.Shared;
using CommonComponents.Templates.Types;
using CommonComponents.Templates.Query;

namespace CommonComponents.Templates.Query.Compilers
{
	public abstract class SelectCompiler
    {
        /// <summary>
        /// Every concrete compiler must implement this; what it compiles, and whether it calls the
        /// hooks below, is left to the subclass.
        /// </summary>
        public abstract void Compile(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item);
        /// <summary>
        /// Each hook does nothing by default, so a subclass overrides only the parts of the select
        /// it handles.
        /// </summary>
        public virtual void CompileColumnList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
        public virtual void CompileJoinList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
        public virtual void CompileWhereList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
        public virtual void CompileHavingList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
        public virtual void CompileOrderList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
        public virtual void CompileGroupList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
        public virtual void BuildDynamicConditions(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item) {}
    }
}
