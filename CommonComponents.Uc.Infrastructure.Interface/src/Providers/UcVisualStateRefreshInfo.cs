/*
 * Carries one visual-state refresh: the refreshed context id, stage, reason and priority order,
 * plus the unified client, subsystem and active window contexts. Values are set once in the
 * constructor, and two computed properties choose a context from them.
 */
using System;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.Providers
{
  public class UcVisualStateRefreshInfo
  {
    public UcVisualStateRefreshInfo(Guid refreshContextId, VisualStateUpdateStageEvent stage, VisualStateUpdateEvent reason, VisualStateContextPrioritySet contextPriorities, UcPresentationContext unifiedClientContext, SubsystemPresentationContext subsystemContext, PresentationContext activeContext)
    {
      RefreshContextId = refreshContextId;
      Stage = stage;
      Reason = reason;
      ContextPriorities = contextPriorities;
      UnifiedClientContext = unifiedClientContext;
      SubsystemContext = subsystemContext;
      ActiveContext = activeContext;
    }

    public Guid RefreshContextId { get; private set; }
    public VisualStateUpdateStageEvent Stage { get; private set; }
    public VisualStateUpdateEvent Reason { get; private set; }
    public VisualStateContextPrioritySet ContextPriorities { get; private set; }
    public UcPresentationContext UnifiedClientContext { get; private set; }
    public SubsystemPresentationContext SubsystemContext { get; private set; }
    public PresentationContext ActiveContext { get; private set; }

    /// <summary>
    /// Walks Priorities in order and returns the first context of that type that is not null. For
    /// priorities Window then Subsystem with ActiveContext null, SubsystemContext is returned.
    /// </summary>
    public PresentationContext FirstAvailablePresentationContext
    {
      get
      {
        // ContextPriorities must not be null here. Enum values not named in the switch fall
        // through and are skipped.
        foreach (VisualStateContextType type in ContextPriorities.Priorities)
        {
          switch (type)
          {
            case VisualStateContextType.UnifiedClient:
              if (UnifiedClientContext != null) return UnifiedClientContext;
              continue;

            case VisualStateContextType.Subsystem:
              if (SubsystemContext != null) return SubsystemContext;
              continue;

            case VisualStateContextType.Window:
              if (ActiveContext != null) return ActiveContext;
              continue;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Matches RefreshContextId against each context's Id, checking unified client, then subsystem,
    /// then active. It returns null when none match.
    /// </summary>
    public PresentationContext RefreshedContext
    {
      get
      {
        if (UnifiedClientContext != null && UnifiedClientContext.Id == RefreshContextId) return UnifiedClientContext;
        if (SubsystemContext != null && SubsystemContext.Id == RefreshContextId) return SubsystemContext;
        if (ActiveContext != null && ActiveContext.Id == RefreshContextId) return ActiveContext;
        return null;
      }
    }
  }
}
