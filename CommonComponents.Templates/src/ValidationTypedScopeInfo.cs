/*
 * Concrete validation scope node that stores a typed scope object and its text description;
 * ValidationScopeInfo.CreateRoot and CreateChild build it to grow the scope tree.
 */
using System;

namespace CommonComponents.Templates
{
    internal sealed class ValidationTypedScopeInfo<TScope> : ValidationScopeInfo
    {
        public ValidationTypedScopeInfo(ValidationScopeInfo parent, TScope scope, string scopeDescription): base(parent)
        {
            if (scope == null)
            {
                throw new ArgumentNullException("scope", "scope is null.");
            }

            if (scopeDescription == null)
            {
                throw new ArgumentNullException("scopeDescription", "scopeDescription is null.");
            }

            Scope = scope;
            ScopeDescription = scopeDescription;
        }

        public TScope Scope { get; private set; }

        public String ScopeDescription { get; private set; }

        public override string ToString()
        {
            // The scope is formatted through its ToString, used when showing the scope in
            // messages.
            return String.Format("Область: [{0}]; Описание:[{1}].", Scope, ScopeDescription);
        }
    }
}
