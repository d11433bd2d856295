/*
 * PrepareOperation turns a URI into an OperationTemplateState; ExecuteOperation takes that state
 * with an options context and a working context and returns a data context.
 */
using System;

using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Operation
{
    public interface IOperationTemplateProcessor
    {
        OperationTemplateState PrepareOperation(PolicyContainer policyContainer, Uri address);
        IDataContext ExecuteOperation(PolicyContainer policyContainer, OperationTemplateState operationTemplateSate, IDataContext optionsContext, IDataContext context);
    }
}
