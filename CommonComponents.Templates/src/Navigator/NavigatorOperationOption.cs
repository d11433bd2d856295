/*
 * Option type for navigator operations that adds nothing to OperationOptionBase.
 */
using CommonComponents.Templates.Operation;

namespace CommonComponents.Templates.Navigator
{
    public sealed class NavigatorOperationOption : OperationOptionBase
    {
        public NavigatorOperationOption()
        {
        }
    }
}
