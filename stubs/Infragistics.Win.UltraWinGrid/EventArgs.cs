// Stand-in for the event arguments and handlers of Infragistics.Win.UltraWinGrid that the code handles.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
    public delegate void CellDataErrorEventHandler(object sender, CellDataErrorEventArgs e);
    public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; private set; }
    }

    public class CellDataErrorEventArgs : EventArgs
    {
        public bool RaiseErrorEvent { get; set; }
        public bool StayInEditMode { get; set; }
    }

    public class AfterRowFilterChangedEventArgs : EventArgs
    {
    }
}
