using System;
using System.Collections.Generic;
using CommonComponents.Communication.Utility;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// An application strategy that sets communication service attribute for modules.
    /// </summary>
    public class SupplyServiceAttributeStrategy : StrategyBase
    {
        /// <summary>
        /// Scans the type and looks for the communication service attribute (which supply by communication framework).
        /// </summary>
        /// <param name="context">The strategy context.</param>
        [PreHandler("ApplicationHost.ModuleTypeLoaded")]
        public void PreBuildUp(IStrategyContext context)
        {
            Type moduleType = context.Existing as Type;
            // Existing must hold the loaded module Type.
            ContextGuard.PolicyNotNull(moduleType, "Existing");

            // Not mark by communication service attribute.
            if (!moduleType.IsDefined(typeof(CommunicationServiceAttribute), false))
            {
                return;
            }

            // A service with no contract attributes is still registered, with an empty contract
            // list.
            List<Type> contractTypes = new List<Type>();
            foreach (CommunicationContractAttribute contractAttribute in
                moduleType.GetCustomAttributes(typeof(CommunicationContractAttribute), false))
            {
                contractTypes.Add(contractAttribute.ContractType);
            }

            // Index 0 is safe because IsDefined above confirmed the attribute is present.
            CommunicationServiceAttribute svcAttribute =
                (CommunicationServiceAttribute)moduleType.GetCustomAttributes(typeof(CommunicationServiceAttribute), false)[0];

            IServiceHost host = Host.Services.Resolve<IServiceHost>();
            host.Add(contractTypes.ToArray(), moduleType, svcAttribute.InstanceMode);
        }
    }
}
