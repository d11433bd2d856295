/*
 * Groups the presentation context, work item, smart part and workspace name that describe one
 * window into a mutable bag with no validation, so any field may be null.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
using System;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

public class UcWindowInfoPack
{
  private PresentationContext presentationContext;
  private WorkItem workItem;
  /// <summary>
  /// Typed as object, so any view instance can be stored.
  /// </summary>
  private object smartPart;
  private String workspaceName;

  public PresentationContext PresentationContext
  {
    get { return presentationContext; }
    set { presentationContext = value; }
  }

  public WorkItem WorkItem
  {
    get { return workItem; }
    set { workItem = value; }
  }

  public object SmartPart
  {
    get { return smartPart; }
    set { smartPart = value; }
  }

  public String WorkspaceName
  {
    get { return workspaceName; }
    set { workspaceName = value; }
  }
}
}
