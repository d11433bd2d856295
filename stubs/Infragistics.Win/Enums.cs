// Stand-in for the enumerations of Infragistics.Win that the code sets (mostly looks only).
namespace Infragistics.Win
{
    public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }
    public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }
    public enum CheckStyle { None, CheckBox }
    public enum ConditionOperator { Equals, NotEquals }
    public enum DefaultableBoolean { Default, True, False }
    public enum EditorWithComboValueSource { Default, CheckedItems, SelectedItem }
    public enum EmbeddableElementDisplayStyle { Default, Standard, Office2007 }
    public enum GradientAlignment { Default, Element, Form, Container, Client }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum HeaderStyle { Default, Standard, WindowsXPCommand }
    public enum SaveSettingsFormat { Binary, XML }
    public enum ShowInkButton { Default, Always, Never, WhenInkAvailable }
    public enum TextTrimming { Default, None, EllipsisCharacter }
    /// <summary>
    /// The library's enumeration has more border styles than these, so the numeric values of the
    /// members here need not match those of Infragistics.
    /// </summary>
    public enum UIElementBorderStyle { Default, None, Dotted, RaisedSoft, Rounded1, Solid, VisualStudio2005Toolbox, WindowsVista }
    public enum UIElementButtonStyle { Default, FlatBorderless, VisualStudio2005Toolbox }
    public enum ValueListDisplayStyle { Default, DisplayText, Picture, DisplayTextAndPicture }
}

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabSizing { Default, Fixed, AutoSize }
}

// Imported namespaces that hold nothing the code uses; a namespace exists in an assembly only
// through a type in it.
namespace Infragistics.Win.Design
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Win.UltraWinToolTip
{
    internal static class NamespaceMarker { }
}
