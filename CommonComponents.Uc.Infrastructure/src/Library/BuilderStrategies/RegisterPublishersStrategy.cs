/*
 * Adds an ObjectBuilder strategy that, for each built object whose class carries
 * RegisterPublishersAttribute, registers command publishers with the work item's IUcCommandService
 * and then passes the object on down the strategy chain. Objects without the attribute, and a null
 * existing object, go straight to the base strategy.
 */
using System;

using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Services;

using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

namespace CommonComponents.Uc.Infrastructure.Library.BuilderStrategies
{
    public class RegisterPublishersStrategy : BuilderStrategy
    {
        public override object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            // IsDefined with false looks at attributes declared on the class itself, so an
            // attribute placed only on a base class does not trigger registration.
            if (existing != null && existing.GetType().IsDefined(typeof(RegisterPublishersAttribute), false))
            {
                WorkItem wi = this.GetWorkItem(context, existing);

                // Get with true throws when no IUcCommandService is registered, so building an
                // attributed object fails without one.
                IUcCommandService commandService = wi.Services.Get<IUcCommandService>(true);

                foreach (RegisterPublishersAttribute attr in existing.GetType().GetCustomAttributes(typeof(RegisterPublishersAttribute), false))
                    foreach (string command in attr.Commands)
                    {
                        // Without a handler name the cab command is named after the command; with
                        // one, it is named after the handler.
                        if (string.IsNullOrEmpty(attr.HandlerName))
                            commandService.RegisterPublishers(wi, command, attr.PublisherType);
                        else
                            commandService.RegisterPublishers(wi, command, attr.HandlerName, attr.PublisherType);
                    }
            }// End if is register publisher.

            return base.BuildUp(context, typeToBuild, existing, idToBuild);
        }

        private WorkItem GetWorkItem(IBuilderContext context, object item)
        {
            return context.Locator.Get<WorkItem>(new DependencyResolutionLocatorKey(typeof(WorkItem), null));
        }
    } // End RegisterPublishersStrategy.
}
