/*
 * Shows classifier records in a grid and reports the user's choice through an event. The caller
 * first calls InitDialogWnd to set the window's text, size, position, button texts, multi-select
 * mode and data source, and may also set the locators for the active and checked rows. The grid is
 * filled only in OnLoad, so all of these settings must be made before the window is shown. The
 * accept button, or Enter, raises AfterSelectedItems with the grid's selected rows and then closes
 * the window; the cancel button, or Escape, only closes it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonComponents.ThesAccess;
using Infragistics.Win.Misc;

namespace GARVANEX.ThesAccess.Controls {
  /// <summary>
  /// Окно справочника: таблица записей классификатора и кнопки выбора и закрытия
  /// </summary>
  public class ThesAccessDlg : Form {
    private readonly ThesAccessGrid _grid = new ThesAccessGrid();
    private readonly UltraButton _buttonOk = new UltraButton();
    private readonly UltraButton _buttonCancel = new UltraButton();

    /// <summary>
    /// Событие выбора записей (кнопка выбора)
    /// </summary>
    public event EventHandler<SelectedItemEventArgs> AfterSelectedItems;

    public ThesAccessDlg() {
      // With right-to-left flow, the first control added (cancel) sits at the right edge and OK
      // stands to its left.
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
      _buttonCancel.Click += (s, e) => Close();
      _buttonOk.Click += (s, e) => Accept();
      buttons.Controls.AddRange(new Control[] { _buttonCancel, _buttonOk });
      _grid.Dock = DockStyle.Fill;
      // The grid is added before the button panel. WinForms docks controls in reverse order of the
      // collection, so the panel claims the bottom strip first and the grid fills what remains.
      Controls.Add(_grid);
      Controls.Add(buttons);
      AcceptButton = _buttonOk;
      CancelButton = _buttonCancel;
    }

    /// <summary>
    /// Настраивает окно и таблицу; записи загружаются при открытии окна
    /// </summary>
    public void InitDialogWnd(ThesAccessDlgProps dlgProps, ThessAccessProperties thesAccess) {
      Text = dlgProps.WindowText;
      Size = dlgProps.WindowSize;
      StartPosition = dlgProps.StartPosition;
      Location = dlgProps.Location;
      _buttonOk.Text = dlgProps.AcceptButtonText;
      _buttonCancel.Text = dlgProps.CancelButtonText;
      _grid.MultiRowSelect = dlgProps.MultiRowSelect;
      _grid.ThesAccess = new ThessAccessProperties(thesAccess);
    }

    public IComparable<IDataItem> ActiveRowLocator {
      set { _grid.ActiveRowLocator = value; }
    }

    public ICollection<IComparable<IDataItem>> CheckedRowsLocator {
      set { _grid.CheckedRowsLocator = value; }
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // The grid is filled after the base load, so the settings from InitDialogWnd and both
      // locators are already in place.
      _grid.Populate();
    }

    private void Accept() {
      ICollection<IDataItem> rows = _grid.SelectedRows;
      // No event is raised when the grid returns null or when no handler is attached; the window
      // closes in either case.
      if (rows != null && AfterSelectedItems != null) {
        AfterSelectedItems(this, new SelectedItemEventArgs(rows));
      }
      Close();
    }
  }
}
