using System;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
    
    /// <summary>
    /// Subsystem instance provider
    /// </summary>
    /// <remarks>
    /// Base provider for subsystem instance
    /// </remarks>
    public interface ISubsystemInstanceProvider
    {
        /// <summary>
        /// Subsystem instance information
        /// </summary>
        SubsystemInstanceInfoContext InstanceInfo { get; }
        /// <summary>
        /// Type of subsystem root work item
        /// </summary>
        Type RootWorkItemType { get; }

        /// <summary>
        /// Method for initializing subsystem and getting instance of subsystem's root work item
        /// </summary>
        /// <param name="subsystemWorkItem"></param>
        void Initialize(WorkItem subsystemWorkItem);

        /// <summary>
        /// Establish connection to the subsystem
        /// </summary>
        /// <param name="loginContext">Login context of application</param>
        /// <param name="connectionContext">Connection context which will be use to access subsystem</param>
        /// <returns>True if success</returns>
        bool TryConnect(IDataContext loginContext, out IDataContext connectionContext);

        /// <summary>
        /// Drop connection.
        /// </summary>
        /// <param name="connectionContext">Connection context</param>
        void Disconnect(IDataContext connectionContext);

        /// <summary>
        /// Checks to see if there is an established connection
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Get current user information
        /// </summary>
        /// <param name="connectionContext">Connection context</param>
        /// <returns>User information</returns>
        SubsystemUserInfoContext GetUserInfo(IDataContext connectionContext);

        /// <summary>
        /// Retrieve navigation tree provider
        /// </summary>
        ISubsystemNavigationNodesProvider TaskTreeProvider { get; }

        /// <summary>
        /// Retrieve favorite tree provider
        /// </summary>
        ISubsystemFavoriteTreeProvider FavoriteTreeProvider { get; }

        /// <summary>
        /// Get provider of type <typeparamref name="TProvider"/>
        /// </summary>
        /// <typeparam name="TProvider"></typeparam>
        /// <param name="provider"></param>
        /// <returns></returns>
        bool TryGetSubsystemProvider<TProvider>(out TProvider provider) where TProvider : class;
    }
}
