// Stand-in for CAB's smart-part contracts (Microsoft.Practices.CompositeUI.SmartParts): IWorkspace,
// ISmartPartInfo, ISmartPartInfoProvider, the SmartPartInfo base of the info classes and SmartPartInfoProvider.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; set; }
    }

    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    public interface IWorkspace
    {
        ReadOnlyCollection<object> SmartParts { get; }
        void Show(object smartPart);
        void Show(object smartPart, ISmartPartInfo smartPartInfo);
        void Activate(object smartPart);
        void Close(object smartPart);
    }

    public class SmartPartInfo : Component, ISmartPartInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Designer component of the views; nothing here reads it.</summary>
    public class SmartPartInfoProvider : Component
    {
    }
}
