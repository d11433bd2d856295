/*
 * Collects what a host engine needs to start: host identity, args, culture, evidence, a target
 * AppDomain or AppDomainSetup, named strategy chains, event-to-chain binds and a policy container.
 * Callers fill it through the Configure methods and call Validate. Validate requires host name,
 * type and assembly, and exactly one of domain or domain setup. SetReadOnly freezes only the host
 * identity and domain setters; chains, binds, args and policies stay writable. CopyForNewHost
 * clones most settings for another host.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.Policy;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
namespace CommonComponents.GenericHost
{
    [Serializable]
    public class HostEngineSetup
    {
        /// <summary>
        /// The three chain names that pair a setup event with its reverse; ConfigureEngineChains
        /// accepts only these.
        /// </summary>
        public static class BuildInChains
        {
            public const string BuildUpChain = "BuildUp-TearDown";
            public const string InitializeChain = "Initialize-Deinitialize";
            public const string ActivateChain = "Activate-Deactivate";
        }
        /// <summary>
        /// Default binds: each chain runs Forward for the setup event and Backward for the matching
        /// teardown event. The collection is read-only, so the shared static list cannot be edited;
        /// ConfigureEngineChains copies entries into an instance's own binds.
        /// </summary>
        public static readonly IEnumerable<EventBind> BuildInEventBinds = new ReadOnlyCollection<EventBind>(new[]
        {
            new EventBind(ApplicationHostEvents.BuildUp, BuildInChains.BuildUpChain, ApplyDirection.Forward),
            new EventBind(ApplicationHostEvents.TearDown, BuildInChains.BuildUpChain, ApplyDirection.Backward),
            new EventBind(ApplicationHostEvents.Initialize, BuildInChains.InitializeChain, ApplyDirection.Forward),
            new EventBind(ApplicationHostEvents.Deinitialize, BuildInChains.InitializeChain,ApplyDirection.Backward),
            new EventBind(ApplicationHostEvents.Activate, BuildInChains.ActivateChain, ApplyDirection.Forward),
            new EventBind(ApplicationHostEvents.Deactivate, BuildInChains.ActivateChain, ApplyDirection.Backward)
        });
        string hostName;
        CultureInfo culture;
        Evidence hostEvidence;
        string hostType;
        string hostTypeAssembly;
        AppDomain hostDomain;
        AppDomainSetup hostDomainSetup;
        string[] hostArgs;
        /// <summary>
        /// Set by SetReadOnly and never cleared.
        /// </summary>
        bool isReadOnly;
        /// <summary>
        /// Chain name to ordered strategy names; the Type overloads store assembly-qualified names.
        /// </summary>
        Dictionary<string, IEnumerable<string>> chains = new Dictionary<string, IEnumerable<string>>();
        /// <summary>
        /// Keyed by event name, so an event binds to at most one chain.
        /// </summary>
        Dictionary<string, EventBind> eventBinds = new Dictionary<string, EventBind>();
        /// <summary>
        /// Each setup gets its own container; CopyForNewHost does not carry its policies over.
        /// </summary>
        IPolicyContainer policyContainer = new PolicyContainer();
        public HostEngineSetup()
        {
        }
        /// <summary>
        /// Every other ConfigureHost overload funnels here; throws InvalidOperationException once
        /// SetReadOnly has been called.
        /// </summary>
        public void ConfigureHost(string name, string hostType, string hostTypeAssembly)
        {
            if (isReadOnly)
            {
                throw new InvalidOperationException();
            }
            hostName = name;
            this.hostType = hostType;
            this.hostTypeAssembly = hostTypeAssembly;
        }
        public void ConfigureHost(string name, Type hostType)
        {
            ConfigureHost(name, hostType.FullName, hostType.Assembly.FullName);
        }
        /// <summary>
        /// Uses a fresh GUID string as the host name, so each call yields a distinct name.
        /// </summary>
        public void ConfigureHost(string hostType, string hostTypeAssembly)
        {
            ConfigureHost(Guid.NewGuid().ToString(), hostType, hostTypeAssembly);
        }
        public void ConfigureHost(Type hostType)
        {
            ConfigureHost(Guid.NewGuid().ToString(), hostType.FullName, hostType.Assembly.FullName);
        }
        /// <summary>
        /// Not guarded by the read-only flag; null values are stored as given.
        /// </summary>
        public void ConfigureArgs(string[] hostArgs, CultureInfo hostCulture, Evidence hostEvidence)
        {
            this.hostArgs = hostArgs;
            culture = hostCulture;
            this.hostEvidence = hostEvidence;
        }
        /// <summary>
        /// Null is rejected before the read-only check. Any domain setup is then cleared so that
        /// only one domain source remains for Validate.
        /// </summary>
        public void ConfigureDomain(AppDomain hostDomain)
        {
            if (ReferenceEquals(hostDomain, null))
            {
                throw new ArgumentNullException("hostDomain");
            }
            ConfigureDomainInternal(hostDomain);
            hostDomainSetup = null;
        }
        /// <summary>
        /// Clears hostDomain; passing null leaves neither source set, which makes Validate throw.
        /// </summary>
        public void ConfigureDomain(AppDomainSetup hostDomainSetup)
        {
            if (isReadOnly)
            {
                throw new InvalidOperationException();
            }
            hostDomain = null;
            this.hostDomainSetup = hostDomainSetup;
        }
        /// <summary>
        /// Copies the names into a new list, so later changes to the caller's sequence don't reach
        /// the setup; a chain with the same name is replaced.
        /// </summary>
        public void ConfigureChains(string chainName, IEnumerable<string> qualifiedNames)
        {
            chains[chainName] = new List<string>(qualifiedNames);
        }
        public void ConfigureChains(string chainName, IEnumerable<Type> strategyTypes)
        {
            List<string> names = new List<string>();
            foreach (Type type in strategyTypes)
            {
                names.Add(type.AssemblyQualifiedName);
            }
            ConfigureChains(chainName, names);
        }
        /// <summary>
        /// Replaces all chains with a shallow copy; the inner sequences stay shared with the
        /// caller.
        /// </summary>
        public void ConfigureChains(Dictionary<string, IEnumerable<string>> chains)
        {
            this.chains = new Dictionary<string, IEnumerable<string>>(chains);
        }
        public void ConfigureEventBind(string eventName, string chainName, ApplyDirection direction)
        {
            // Replaces any bind already registered for this event.
            eventBinds[eventName] = new EventBind(eventName, chainName, direction);
        }
        public void ConfigureEventBind(EventBind eventBind)
        {
            eventBinds[eventBind.EventName] = eventBind;
        }
        /// <summary>
        /// Discards every existing bind first; Add throws ArgumentException if two incoming binds
        /// share an event name.
        /// </summary>
        public void ConfigureEventBinds(IEnumerable<EventBind> eventBinds)
        {
            this.eventBinds = new Dictionary<string, EventBind>();
            foreach (EventBind eventBind in eventBinds)
            {
                this.eventBinds.Add(eventBind.EventName, eventBind);
            }
        }
        public void ConfigureEngineChains(string chainName, IEnumerable<Type> strategyTypes)
        {
            List<string> names = new List<string>();
            foreach (Type type in strategyTypes)
            {
                names.Add(type.AssemblyQualifiedName);
            }
            ConfigureEngineChains(chainName, names);
        }
        /// <summary>
        /// Only a built-in chain name is accepted. For ActivateChain, both default binds (Activate
        /// forward, Deactivate backward) are registered, overwriting custom binds for those events.
        /// An unknown name throws ArgumentException before any bind or chain is changed.
        /// </summary>
        public void ConfigureEngineChains(string chainName, IEnumerable<string> qualifiedNames)
        {
            bool isChainNameCorrect = false;
            foreach (EventBind eb in BuildInEventBinds)
            {
                if (eb.ChainName == chainName)
                {
                    ConfigureEventBind(eb);
                    isChainNameCorrect = true;
                }
            }
            if (!isChainNameCorrect)
            {
                throw new ArgumentException("chainName");
            }
            chains[chainName] = new List<string>(qualifiedNames);
        }
        public void SetReadOnly()
        {
            isReadOnly = true;
        }
        /// <summary>
        /// Checks run in order, so the first missing field is the one reported. Either no domain
        /// source or both sources set throws ArgumentNullException named hostDomainSetup.
        /// </summary>
        public void Validate()
        {
            if (hostName == null)
            {
                throw new ArgumentNullException("hostName");
            }
            if (hostType == null)
            {
                throw new ArgumentNullException("hostType");
            }
            if (hostTypeAssembly == null)
            {
                throw new ArgumentNullException("hostTypeAssembly");
            }
            if (hostDomainSetup == null && hostDomain == null)
            {
                throw new ArgumentNullException("hostDomainSetup");
            }
            if (hostDomainSetup != null && hostDomain != null)
            {
                throw new ArgumentNullException("hostDomainSetup");
            }
            InternalValidation();
        }
        /// <summary>
        /// Subclass hook, reached only after the base checks pass.
        /// </summary>
        protected virtual void InternalValidation()
        {
        }
        /// <summary>
        /// The copy keeps name, type, args, culture, evidence, chains and binds, but only the
        /// domain setup. A source configured with an AppDomain yields a copy with neither source
        /// set, which fails Validate until a domain is configured. The copy is writable even if
        /// this setup is read-only.
        /// </summary>
        public HostEngineSetup CopyForNewHost()
        {
            HostEngineSetup setup = new HostEngineSetup();
            setup.ConfigureHost(hostName, HostType, HostTypeAssembly);
            setup.ConfigureDomain(hostDomainSetup);
            setup.ConfigureArgs(hostArgs, Culture, hostEvidence);
            setup.ConfigureChains(chains);
            setup.ConfigureEventBinds(EventBinds);
            return setup;
        }
        public string HostName
        {
            get { return hostName; }
        }
        public string HostType
        {
            get { return hostType; }
        }
        public string HostTypeAssembly
        {
            get { return hostTypeAssembly; }
        }
        public string[] HostArgs
        {
            get { return hostArgs; }
        }
        public CultureInfo Culture
        {
            get { return culture; }
        }
        public Evidence HostEvidence
        {
            get { return hostEvidence; }
        }
        public AppDomain HostDomain
        {
            get { return hostDomain; }
        }
        public AppDomainSetup HostDomainSetup
        {
            get { return hostDomainSetup; }
        }
        /// <summary>
        /// Each read returns a new dictionary, so adding or removing entries on it leaves the setup
        /// unchanged; the inner sequences are still shared.
        /// </summary>
        public IDictionary<string, IEnumerable<string>> Chains
        {
            get { return new Dictionary<string, IEnumerable<string>>(chains); }
        }
        public IEnumerable<EventBind> EventBinds
        {
            // A read-only snapshot of the bind values, in the dictionary's enumeration order.
            get { return new List<EventBind>(eventBinds.Values).AsReadOnly(); }
        }
        public IPolicyContainer PolicyContainer
        {
            get { return policyContainer; }
        }
        /// <summary>
        /// Registers the logger as a singleton lifetime policy under ILoggerService, the entry
        /// HasLoggerServicePolicy looks for.
        /// </summary>
        public void ConfigureLoggerService(ILoggerService loggerService)
        {
            if (ReferenceEquals(loggerService, null))
            {
                throw new ArgumentNullException("loggerService");
            }
            policyContainer.Acquire<ILifetimePolicy>()
                .Add(typeof(ILoggerService),
                     new SingletonLifetimePolicy(loggerService));
        }
        public bool HasLoggerServicePolicy
        {
            get { return policyContainer.Acquire<ILifetimePolicy>().Contains(typeof(ILoggerService)); }
        }
        /// <summary>
        /// Unlike ConfigureDomain, it skips the null check and leaves hostDomainSetup as it is.
        /// </summary>
        internal void ConfigureDomainInternal(AppDomain hostDomain)
        {
            if (isReadOnly)
            {
                throw new InvalidOperationException();
            }
            this.hostDomain = hostDomain;
        }
    }
}
