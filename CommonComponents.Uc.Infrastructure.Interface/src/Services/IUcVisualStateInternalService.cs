using System;
using CommonComponents.Uc.Cab.Extension;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Internal service for work with visual environment
    /// </summary>
    [LocalOnly]
    public interface IUcVisualStateInternalService
    {

        /// <summary>
        /// Method to update priority of contexts
        /// </summary>
        /// <param name="prioritySet"></param>
        /// <returns></returns>
        bool RePrioritizeContexts(VisualStateContextPrioritySet prioritySet);

        /// <summary>
        /// Method to update priority of contexts
        /// </summary>
        /// <param name="primary">the primary context</param>
        /// <param name="secondary">secondary priority context</param>
        /// <param name="tertiary">third-level priority context</param>
        /// <returns></returns>
        bool RePrioritizeContexts(VisualStateContextType primary, VisualStateContextType secondary, VisualStateContextType tertiary);

        /// <summary>
        /// Method to get queue to update priority of contexts
        /// </summary>
        /// <returns></returns>
        VisualStateContextPrioritySet GetPrioritiesSet();

        /// <summary>
        /// Get unified client context
        /// </summary>
        UcPresentationContext UnifiedClientPresentationContext { get; }

        /// <summary>
        /// Get context of the active subsytem
        /// </summary>
        SubsystemPresentationContext ActiveSubsystemPresentationContext { get; }

        /// <summary>
        /// Get context of the active window
        /// </summary>
        PresentationContext ActiveWindowPresentationContext { get; }

        /// <summary>
        /// Get context of the first available window
        /// </summary>
        PresentationContext FirstAvailablePresentationContext { get; }

        /// <summary>
        /// Вычисляем контексты в формирования рекурсивной структуры отсортированный по uri контексты.
        /// </summary>
        /// <returns></returns>
        System.Collections.Generic.List<PresentationContext> GetSortedContexts();

        /// <summary>
        /// Set the active context degree of the subsystem
        /// </summary>
        /// <param name="subsystemContext">Subsystem context</param>
        /// <param name="activeContext">Context of a higher degree</param>
        /// <returns></returns>
        bool SetActivePresentationContext(SubsystemPresentationContext subsystemContext, PresentationContext activeContext);

        /// <summary>
        /// Active subsystem
        /// </summary>
        /// <param name="subsystemContext">Subsystem context</param>
        /// <returns></returns>
        bool SetSubsystemPresentationContext(SubsystemPresentationContext subsystemContext);

        /// <summary>
        /// Active unified client
        /// </summary>
        /// <param name="unifiedClientContext">Unified client context</param>
        /// <returns></returns>
        bool SetUnifiedClientPresentationContext(UcPresentationContext unifiedClientContext);

        /// <summary>
        /// Create save provider of current states
        /// </summary>
        /// <param name="internalSubsystemId">Identifier of subsystem, which is responsible for storing active states</param>
        /// <param name="contextId">Identifier of the context, by its state changed</param>
        void SaveActiveState(Guid internalSubsystemId, Guid contextId);

        /// <summary>
        /// Manual refresh subsystem state
        /// </summary>
        /// <param name="internalSubsystemId">Subsystem identifier </param>
        /// <param name="contextId">Context identifier</param>
        void Refresh(Guid internalSubsystemId, Guid contextId);
    }
}
