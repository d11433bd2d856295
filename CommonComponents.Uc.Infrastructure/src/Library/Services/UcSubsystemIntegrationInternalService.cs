/*
 * Lets one subsystem find and run navigation nodes that another subsystem publishes. The caller
 * names the target by an integration name, which the caller's configured SubsystemReference list
 * may map to a different subsystem name. A node name is likewise mapped through that reference's
 * node list before it is matched against the target's published nodes. TryExecuteNavigationNode
 * chains these lookups, deep-copies the declared input parameters into a fresh context, runs the
 * node through the target provider's navigate handler, and copies the declared outputs back into
 * the caller's result context. Failures are written to the event log and recorded on the execution
 * pack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Microsoft.Practices.CompositeUI;


using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services 
{
	internal class UcSubsystemIntegrationInternalService : IUcSubsystemIntegrationInternalService
	{
		private ISubsystemManagerService subsystemManagerService;
        private IWindowsTreeService windowsTreeService;
	    private IUcLoggerInternalService ucLoggerInternalService;
	    private IUcEventLogInternalService ucEventLogInternalService;

        public UcSubsystemIntegrationInternalService(
            ISubsystemManagerService subsystemManagerService,
            IWindowsTreeService windowsTreeService,
            IUcLoggerInternalService ucLoggerInternalService,
            IUcEventLogInternalService ucEventLogInternalService)
        {
            this.subsystemManagerService = subsystemManagerService;
            this.windowsTreeService = windowsTreeService;
            this.ucLoggerInternalService = ucLoggerInternalService;
            this.ucEventLogInternalService = ucEventLogInternalService;
        }

        /// <summary>
        /// Resolves an integration name to a target subsystem: if the caller's configuration holds
        /// a reference named "Billing" whose Reference is "BillingCore", the lookup uses
        /// "BillingCore", and with no matching reference the name is used as given. The matched
        /// reference and the subsystem view are stored in integrationInfo even when the lookup
        /// returns false.
        /// </summary>
        private bool TryGetIntegrationSubsystem(Guid privateSubsystemId, string subsystemIntegrationName, out IntegrationInfo integrationInfo)
		{
            integrationInfo = new IntegrationInfo();
			
			string inSubsystemName = subsystemIntegrationName;

			PrivateSubsystemInstanceInfo subsystemInfo = subsystemManagerService.GetInfo(privateSubsystemId);

			if (subsystemInfo.Info.SubsystemIntegration != null)
			{
                foreach (SubsystemReference subsystemReference in subsystemInfo.Info.SubsystemIntegration.SubsystemReferenceCollection)
				{
					if (subsystemReference.Name == subsystemIntegrationName)
					{
					    inSubsystemName = subsystemReference.Reference;
					    integrationInfo.SubsystemReference = subsystemReference;
					    break;
					}
				}
			}

		    PrivateSubsystemInstanceInfoView inSubsystemData;
            bool containsSubsystem = subsystemManagerService.TryGetInfo(privateSubsystemId, inSubsystemName, out inSubsystemData);
            
            integrationInfo.SubsystemInfo = inSubsystemData;

		    return containsSubsystem;
		}

		/// <summary>
		/// Throws ArgumentNullException for a null or empty integration name; otherwise returns
		/// true only when the resolved target subsystem is found.
		/// </summary>
		public bool HasSubsystem(Guid privateSubsystemId, string subsystemIntegrationName)
		{
			if (string.IsNullOrEmpty(subsystemIntegrationName))
				throw new ArgumentNullException("subsystemIntegrationName");

			IntegrationInfo integrationInfo;

			return TryGetIntegrationSubsystem(privateSubsystemId, subsystemIntegrationName, out integrationInfo);
		}

		/// <summary>
		/// After resolving the subsystem, maps the caller-side node name through the reference's
		/// node list, then scans the target's published nodes for an exact, case-sensitive
		/// PublicName match. The first match is stored in integrationInfo.NavigationNode. Without a
		/// matching node reference the name is compared as given, and a target with no published
		/// nodes gives false.
		/// </summary>
		private bool TryGetNavigationNode(Guid privateSubsystemId, string subsystemIntegrationName, string nodePublicName, out IntegrationInfo integrationInfo)
		{
			if(!TryGetIntegrationSubsystem(privateSubsystemId, subsystemIntegrationName, out integrationInfo))
				return false;
		    
            if (integrationInfo.SubsystemReference != null)
            {
                foreach (NavigationNodeReference nodeReference in integrationInfo.SubsystemReference.NavigationNodeReferenceCollection)
                {
                    if (nodeReference.Node == nodePublicName)
                    {
                        nodePublicName = nodeReference.PublicName;
                        break;
                    }
                }
            }

            if (integrationInfo.SubsystemInfo.PublishedNodes == null || integrationInfo.SubsystemInfo.PublishedNodes.Count == 0)
                return false;
            
            foreach (NavigationNodeContext node in integrationInfo.SubsystemInfo.PublishedNodes)
            {
                if (node.PublishInfo.PublicName == nodePublicName)
                {
                    integrationInfo.NavigationNode = node;
                    return true;
                }
            }

            return false;
		}
            
		public bool HasPublishedNavigationNode(Guid privateSubsystemId, string subsystemIntegrationName, string nodePublicName)
		{
			if (string.IsNullOrEmpty(subsystemIntegrationName))
				throw new ArgumentNullException("subsystemIntegrationName");
			if (string.IsNullOrEmpty(nodePublicName))
				throw new ArgumentNullException("nodePublicName");


			IntegrationInfo integrationInfo;

			return TryGetNavigationNode(privateSubsystemId, subsystemIntegrationName, nodePublicName, out integrationInfo);
		}

		/// <summary>
		/// On success returns only the publish info of the matched node; node stays null on every
		/// false result.
		/// </summary>
		public bool TryGetPublishedNavigationNode(Guid privateSubsystemId, string subsystemIntegrationName, string nodePublicName, out NavigationNodePublishInfo node)
		{
			if (string.IsNullOrEmpty(subsystemIntegrationName))
				throw new ArgumentNullException("subsystemIntegrationName");
			if (string.IsNullOrEmpty(nodePublicName))
				throw new ArgumentNullException("nodePublicName");
			
            
            node = null;
			IntegrationInfo integrationInfo;

			if(TryGetNavigationNode(privateSubsystemId, subsystemIntegrationName, nodePublicName, out integrationInfo))
			{
				node = integrationInfo.NavigationNode.PublishInfo;
				return true;
			}

			return false;
		}

        /// <summary>
        /// Deep copy by a binary serialization round trip: the value and everything it references
        /// must be serializable, or SerializationException is thrown. The result shares no
        /// references with the source. The 3072 is only the stream's starting capacity, and the
        /// stream grows as needed.
        /// </summary>
        private object CopyData(object data)
        {
            using (var stream = new MemoryStream(3072))
            {
                BinaryFormatter formatter = new BinaryFormatter();

                formatter.Serialize(stream, data);

                stream.Position = 0;

                return formatter.Deserialize(stream);
            }
        }
        
		/// <summary>
		/// Copies only the parameters listed in parameterInfos, each as a deep copy under the same
		/// name and item type; source items that are not listed are left behind. A listed parameter
		/// missing from the source is skipped, unless it is Required, in which case
		/// KeyNotFoundException is thrown. Parameters copied before a throw remain in target.
		/// </summary>
		public void CopyContext(PublicNodeParameterInfoCollection parameterInfos, IDataContext source, IDataContext target)
		{
		    if (parameterInfos == null)
                throw new ArgumentNullException("parameterInfos");
		    if (source == null)
                throw new ArgumentNullException("source");
		    if (target == null)
                throw new ArgumentNullException("target");
			
			DataContextHelper sourceHelper = new DataContextHelper(source);
			DataContextHelper targetHelper = new DataContextHelper(target);

		    foreach (PublicNodeParameterInfo parameter in parameterInfos)
		    {
                IDataContextItem sourceItem;

                if (source.TryGetItem(parameter.Name, out sourceItem))
		        {
		            try
		            {
		                object data = CopyData(sourceItem.ItemValue);

						targetHelper.Add(parameter.Name, sourceItem.ItemType, data);
		            }
		            catch (SerializationException serializationException)
		            {
		                // Rethrown with the parameter name, item type and source context name so
		                // the failing value can be identified; the original exception is kept as
		                // the inner exception.
		                throw new SerializationException(
                            string.Format("Serialization exception when copy parameter with name [{0}] and type [{1}] from Data Context [{2}].", 
                                        parameter.Name, sourceItem.ItemType, source.Name), 
                                        serializationException);
		            }
		            
		            // Skips the Required check below, which applies only to parameters absent from
		            // the source.
		            continue;
		        }
                
                if (parameter.Required)
                {
                    throw new System.Collections.Generic.KeyNotFoundException(
                        string.Format("The required parameter with name [{0}] not found in The Data Context [{1}].", 
                                        parameter.Name, 
                                        source.Name));
                }
            }
        }

	    public bool TryExecuteNavigationNode(Guid privateSubsystemId, NavigationNodeExecutingPack executionPack)
        {
            if (executionPack == null)
                throw new ArgumentNullException("executionPack");
	        if (string.IsNullOrEmpty(executionPack.NodePublicName))
	            throw new ArgumentNullException("executionPack.NodePublicName");
	        if (string.IsNullOrEmpty(executionPack.SubsystemIntegrationName))
	            throw new ArgumentNullException("executionPack.SubsystemIntegrationName");
	        if (executionPack.ExecutionContext == null)
	            throw new ArgumentNullException("executionPack.ExecutionContext");
	        if (executionPack.ResultContext == null)
	            throw new ArgumentNullException("executionPack.ResultContext");

	        // Marks the pack as failed before any lookup, so an unknown subsystem or node leaves
	        // it unsuccessful with no exception recorded.
	        executionPack.UpdateResult(null, false);
            
            IntegrationInfo integrationInfo;
			
            if (TryGetNavigationNode(privateSubsystemId, executionPack.SubsystemIntegrationName, executionPack.NodePublicName, out integrationInfo))
            {
                string uiParentCaption = null;

                try
                {
                    // The target node gets a fresh context holding only the copied inputs, never
                    // the caller's execution context itself.
                    IDataContext inDataContext = new DataContext();
                    IDataContext outUnitContext = executionPack.ExecutionContext;
                    IDataContext target = executionPack.ResultContext;
                    
                    CopyContext(integrationInfo.NavigationNode.PublishInfo.InParameterInfos, outUnitContext, inDataContext);
                    
                    // When a parent window is given, its title is kept for the error log entry. A
                    // ticket id is also created from that window and the node's publish info, and
                    // passed to the node under the key IntersystemParentWindowTicketId.
                    if (executionPack.ParentSmartPartId != Guid.Empty)
                    {
                        uiParentCaption = windowsTreeService.GetWindow(executionPack.ParentSmartPartId).WindowTitle;

                        Guid ticketId = windowsTreeService.CreateIntersystemParentWindowTicketId(
                                        executionPack.ParentSmartPartId, 
                                        integrationInfo.NavigationNode.PublishInfo);

                        inDataContext.Add(new TypedDataContextItem<Guid>("IntersystemParentWindowTicketId", ticketId));
                    }

                    // Runs the node through the target provider's handler; the context it returns
                    // is the source for the output parameters.
                    IDataContext unitContext = integrationInfo.SubsystemInfo.Provider.TaskTreeProvider.NavigateEventHandler(null, integrationInfo.NavigationNode, inDataContext);
                    
                    // A Required output missing from the returned context throws here, which lands
                    // in the catch and marks the call failed even though the node has already run.
                    CopyContext(integrationInfo.NavigationNode.PublishInfo.OutParameterInfos, unitContext, target);

                    executionPack.UpdateResult(null, true);
                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception from copying, the window lookup or the node itself ends here.
                    // An error entry marked to be shown to the user is logged under the caller's
                    // subsystem, and the exception is stored on the pack instead of being
                    // rethrown. WindowName is null if the failure came before the parent window
                    // title was read.
                    ucEventLogInternalService.RegisterEntry(privateSubsystemId,
                        new UcEventLogEntry
                            {
                                ShowMessage = true,
                                WindowName = uiParentCaption,
                                ApplicationFunction = "Запуск интеграционного узла.",
                                Category = "System",
                                EntryLevel = EventLogEntryLevel.Message,
                                EntryType = System.Diagnostics.EventLogEntryType.Error,
                                Description = string.Format("Ошибка запуска интеграционного узла." + System.Environment.NewLine +
                                                           " Имя интегрируемой подсистемы [{0}] имя узла [{1}].",
                                    executionPack.SubsystemIntegrationName, executionPack.NodePublicName),
                            });

                    executionPack.UpdateResult(ex, false);
                }
			}

            // Reached when no node was found or execution threw; the outcome is read back from the
            // pack.
            return executionPack.Successed;
        }

        /// <summary>
        /// Carries the partial results of the lookup chain: the target subsystem view, the matched
        /// reference (null when none is configured) and the matched node.
        /// </summary>
        private class IntegrationInfo
		{
            public PrivateSubsystemInstanceInfoView SubsystemInfo { get; set; }

            public SubsystemReference SubsystemReference { get; set; }

			public NavigationNodeContext NavigationNode { get; set; }
		}


	}
}
