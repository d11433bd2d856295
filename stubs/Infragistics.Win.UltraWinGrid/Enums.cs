// Stand-in for the enumerations of Infragistics.Win.UltraWinGrid that the code sets or reads.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum AllowAddNew { Default, No, Yes }
    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand }
    [Flags] public enum AllowMultiCellOperation { Default = 0, None = 1, Copy = 2 }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum ButtonDisplayStyle { OnMouseEnter, Always, OnCellActivate }
    public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }
    public enum ChildRow { First, Last }
    public enum ColumnAutoSizeMode { Default, None, VisibleRows, AllRowsInBand }
    public enum ColumnSizingArea { Default, HeadersOnly, CellsOnly, EntireColumn }
    public enum ColumnStyle { Default, Edit, CheckBox, DropDownList, Image }
    public enum EmptyRowStyle { AlwaysShowExtensionCells, HideRowSelector }
    public enum FilterClearButtonLocation { Default, Row, RowAndCell, Hidden }
    public enum FilterComparisionOperator { Equals, NotEquals, Like }
    public enum FilterEvaluationTrigger { Default, OnCellValueChange, OnLeaveCell }
    public enum FilterOperandStyle { Default, None, Edit, DropDownList, Combo }
    public enum FilterUIType { Default, HeaderIcons, FilterRow }
    public enum FixedHeaderIndicator { Default, Button, None }
    public enum FixedRowIndicator { Default, Button, None }
    public enum FixedRowStyle { Default, Top, Bottom }
    public enum GroupByMode { Default, Value, Text, OutlookDate }
    public enum GroupByRowInitialExpansionState { Default, Collapsed, Expanded }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
    public enum MergedCellContentArea { Default, VisibleRect, VirtualRect }
    public enum MergedCellStyle { Default, Never, Always, OnlyWhenSorted }
    public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }
    public enum RefreshRow { RefreshDisplay, ReloadData, FireInitializeRow }
    public enum RowFilterAction { Default, DisableFilteredOutRows, HideFilteredOutRows, AppearancesOnly }
    public enum RowFilterMode { Default, AllRowsInBand, SiblingRowsOnly }
    public enum RowSelectorHeaderStyle { Default, None, ExtendFirstColumn, SeparateElement }
    public enum RowSizing { Default, Fixed, Free, AutoFixed, AutoFree }
    public enum RowSizingArea { Default, RowSelectorsOnly, RowBordersOnly, EntireRow }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Deferred, Immediate }
    public enum SelectType { Default, None, Single, Extended }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }
    public enum SiblingRow { First, Last, Next, Previous }
    public enum SortIndicator { Default, None, Ascending, Descending, Disabled }
    public enum SpecialRowSeparator { Default, None, FilterRow, SummaryRow, Headers, All }
    [Flags] public enum SummaryDisplayAreas { Default = 0, None = 1, Top = 2, TopFixed = 4, Bottom = 8, BottomFixed = 16, GroupByRowsFooter = 32 }
    public enum SummaryPosition { Default, Left, Center, Right, UseSummaryPositionColumn }
    public enum SummaryType { Average, Count, Maximum, Minimum, Sum }
    public enum UltraComboStyle { DropDown, DropDownList }
    public enum UltraGridAction { Copy, EnterEditMode, ToggleCellSel, ToggleRowSel }
    [Flags] public enum UltraGridState { None = 0, Cell = 1, InEdit = 2, Row = 4 }
    public enum UpdateMode { OnCellChange, OnRowChange, OnUpdate }
    public enum ViewStyle { SingleBand, MultiBand }
    public enum ViewStyleBand { Vertical, Horizontal, OutlookGroupBy }
}
