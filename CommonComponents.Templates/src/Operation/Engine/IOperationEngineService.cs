/*
 * Declares overloads that run an operation at a URI and return a data context; each later overload
 * adds a policy container, a starting context, both, or also a child-context flag.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation.Engine
{
    public interface IOperationEngineService
    {
        IDataContext ExecuteOperation(Uri address);

        IDataContext ExecuteOperation(Uri address, PolicyContainer policyContainer);

        IDataContext ExecuteOperation(Uri address, IDataContext context);

        IDataContext ExecuteOperation(Uri address, PolicyContainer policyContainer, IDataContext context);

        IDataContext ExecuteOperation(Uri address, PolicyContainer policyContainer, IDataContext context, bool createChildContext);
    }
}
