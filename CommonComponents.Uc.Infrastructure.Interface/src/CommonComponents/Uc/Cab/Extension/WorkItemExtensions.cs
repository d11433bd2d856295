/*
 * Makes a connector the fallback for service look-ups that the root WorkItem cannot answer.
 */
using System;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Cab.Extension
{
    public static class WorkItemExtensions
    {
        /// <summary>
        /// Service look-ups that the root WorkItem cannot answer go to the connector.
        /// </summary>
        public static void InitializeRootWorkItem(this WorkItem rootWorkItem, IParentServiceCollectionConnector connector)
        {
            if (rootWorkItem == null)
                throw new ArgumentNullException("rootWorkItem");
            if (connector == null)
                throw new ArgumentNullException("connector");

            // Assigning ParentLookup replaces any earlier lookup. The delegate keeps the connector
            // alive and returns null whenever TryGet reports no service.
            rootWorkItem.Services.ParentLookup = delegate(Type serviceType)
            {
                object instance;
                return connector.TryGet(serviceType, out instance) ? instance : null;
            };
        }
    }
}
