/*
 * Hosts .NET Remoting channels for the transport layer. Creating an instance registers
 * RemotingTransportService as a singleton well-known type at ServiceUri, at most once per process.
 * Open asks the "Transport.Remoting.ConfigureChannelHost" strategy event to build a channel from a
 * TransportChannelInfo, registers it with ChannelServices and records it; Close unregisters it and
 * drops the record. The dictionary of open channels belongs to each instance and is guarded by a
 * lock on itself, so Open and Close on one provider never interleave.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Transport.Remoting.Server
{
    internal sealed class TransportChannelHostProvider : ITransportChannelHostProvider
    {
        public TransportChannelHostProvider(IStrategyEventService strategyEventService)
        {
            if (object.ReferenceEquals(strategyEventService, null))
            {
                throw new ArgumentNullException("strategyEventService");
            }
            this.strategyEventService = strategyEventService;
            RegisterWellKnownServiceType();
        }

        #region ITransportChannelHostProvider Members
        public void Open(TransportChannelInfo channelInfo)
        {
            if (object.ReferenceEquals(channelInfo, null))
            {
                throw new ArgumentNullException("channelInfo");
            }
            IPolicyContainer policyContainer; 
            IChannel channel; 
            Dictionary<TransportChannelInfo, IChannel> temp;
            Monitor.Enter(temp = channelHostList);
            try
            {
                // Opening the same channel info twice throws InvalidOperationException before any
                // second channel is built.
                if (channelHostList.ContainsKey(channelInfo))
                {
                    throw new InvalidOperationException();
                }
                policyContainer = strategyEventService.CreatePolicyContainer();
                policyContainer.Acquire<ILifetimePolicy>().Add(typeof(TransportChannelInfo), 
                    new SingletonLifetimePolicy(channelInfo));

                channel = strategyEventService.ApplyStrategyEvent("Transport.Remoting.ConfigureChannelHost", 
                    policyContainer, null) as IChannel;
                if (object.ReferenceEquals(channel, null))
                {
                    throw new InvalidOperationException(); 
                }
                // The channel is registered before it is recorded, so if registration throws, the
                // dictionary does not list it and Open can be called again.
                ChannelServices.RegisterChannel(channel, false);
                
                channelHostList.Add(channelInfo, channel); 
            }
            finally
            {
                Monitor.Exit(temp);
            }
        }
      
        public void Close(TransportChannelInfo channelInfo)
        {
            if(object.ReferenceEquals(channelInfo, null))
            {
                throw new ArgumentNullException("channelInfo");
            }
            IChannel channel = null;
            Dictionary<TransportChannelInfo, IChannel> temp;
            Monitor.Enter(temp = channelHostList);
            try
            {
                // Closing a channel info that is not open throws InvalidOperationException.
                if (!channelHostList.TryGetValue(channelInfo, out channel))
                {
                    throw new InvalidOperationException();
                }
                ChannelServices.UnregisterChannel(channel);
                channelHostList.Remove(channelInfo); 
            }
            finally
            {
                Monitor.Exit(temp); 
            }
        }
        #endregion

        #region Path
        private void RegisterWellKnownServiceType()
        {
            // This unlocked check is a fast path; it is repeated inside the lock so that two
            // providers created at the same moment register the type only once.
            if(isAlreadyRegister)
            {
                return; 
            }
            object locker; 
            Monitor.Enter(locker = lockObject);
            try
            {
                if (isAlreadyRegister)
                {
                    return; 
                }
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingTransportService),
                    ServiceUri, WellKnownObjectMode.Singleton);
                isAlreadyRegister = true; 
            }
            finally
            {
                Monitor.Exit(locker);
            }
        }
        #endregion

        #region Fields
        private IStrategyEventService strategyEventService = null;
        private Dictionary<TransportChannelInfo, IChannel> channelHostList = new Dictionary<TransportChannelInfo, IChannel>();
        /// <summary>
        /// This value is read when the well-known type is registered; only the value at the first
        /// registration takes effect.
        /// </summary>
        public static string ServiceUri = "RemotingTransportService.rem";
        private static bool isAlreadyRegister = false;
        private static object lockObject = new object(); 
        #endregion
    }
}
