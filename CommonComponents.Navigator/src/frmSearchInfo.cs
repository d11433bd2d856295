/*
 * Searches one column of an UltraGrid for text the user types and makes the first matching cell
 * the active cell. The constructor takes the grid from the column's layout. Find Next records the
 * text in a short history list and then calls SearchText. SearchText reads the option controls
 * into a MatchTextInfo, walks sibling rows from the active row through SearchFromRow, and tests
 * each cell's text with MatchText. Closing only hides the form, so one instance keeps its history
 * and chosen options between searches.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Форма для поиска строки в ячейке таблицы
    /// </summary>
    public partial class frmSearchInfo : Form
    {
        //максимальнео колличество запоминаемых строк
        private const int MAX_HISTORY_COUNT = 10;
        private UltraGrid gridSearch;
        private UltraGridColumn columnSearch;
        /// <summary>
        /// Holds the options for a single search; SearchText overwrites every default from the
        /// controls before the search runs.
        /// </summary>
        private class MatchTextInfo
        {
            public MatchTextInfo()
            {
                Match = SearchContentEnum.AnyPartOfField;
                MatchCase = false;
                Direction = SearchDirectionEnum.Down;
            }

            internal SearchDirectionEnum Direction { get; set; }
            internal SearchContentEnum Match { get; set; }
            internal bool MatchCase;
        }
        private string caption;
        /// <summary>
        /// Создать форму поиска для указанной колонки в указанном грид контроле
        /// </summary>
        public frmSearchInfo(UltraGridColumn searchColumn, string caption)
        {
            // The column's grid is cast to UltraGrid; rows are later walked and activated on this
            // grid.
            gridSearch = (UltraGrid)searchColumn.Layout.Grid;
            columnSearch = searchColumn;
            this.caption = caption;
            InitializeComponent();
        }
        #region Form Event Handlers

        #region Form events
        private void frmSearchInfo_Load(object sender, EventArgs e)
        {
            PopulateDirectionCombo();
            PopulatMatchCombo();
            chkMatchCase.Checked = false;
            groupOptions.Expanded = false;
            // The caption passed to the constructor is used only for the window title.
            Text = string.Format("Поиск по '{0}'", caption);
        }

        private void frmSearchInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding the form keeps the instance alive, so the search
            // history in cboFindWhat and the chosen options are still there when the form is shown
            // again.
            e.Cancel = true;
            Hide();
        }
        #endregion Form events


        #region Control events

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void groupOptions_ExpandedStateChanged(object sender, EventArgs e)
        {
            // Collapsing the options group shrinks the window to 180 pixels; expanding it gives
            // 300 so the group fits.
            Height = groupOptions.Expanded ? 300 : 180;
        }

        private void cmdFindNext_Click(object sender, EventArgs e)
        {
            //Добавить запись в историю поиска, если она уникальна
            if (!cboFindWhat.Items.Contains(cboFindWhat.Text))
            {
                // The newest entry goes to index 0. Once the list exceeds MAX_HISTORY_COUNT, the
                // item at that index, which is the oldest, is dropped; for example, an 11th unique
                // entry removes the one at index 10.
                cboFindWhat.Items.Insert(0, cboFindWhat.Text);
                if (cboFindWhat.Items.Count > MAX_HISTORY_COUNT)
                {
                    cboFindWhat.Items.RemoveAt(MAX_HISTORY_COUNT);
                }
            }

            SearchText();
        }

        /// <summary>
        /// Poulate the direction combo with the directions
        /// </summary>
        private void PopulateDirectionCombo()
        {

            cboDirection.Items.Clear();

            cboDirection.Items.Add("Вперед");
            cboDirection.Items.Add("Назад");
            cboDirection.Items.Add("Везде");

            cboDirection.SelectedIndex = 0;

        }

        /// <summary>
        /// Poulate the match combo with the match options
        /// </summary>
        private void PopulatMatchCombo()
        {
            cboMatch.Items.Clear();
            cboMatch.Items.Add("С любой частью поля");
            cboMatch.Items.Add("Строка целиком");
            cboMatch.Items.Add("Начинается с");
            cboMatch.SelectedIndex = 0;
        }

        private void cmdDefault_Click(object sender, EventArgs e)
        {
            cboDirection.SelectedIndex = 0;
            cboMatch.SelectedIndex = 0;
            chkMatchCase.Checked = false;
        }
        #endregion Control events
        #endregion Form Event Handlers

        /// <summary>
        /// Попытаться найти указанный текст в ячейке
        /// </summary>
        private void SearchText()
        {

            MatchTextInfo matchInfo = new MatchTextInfo();
            // The cast maps a combo position straight to the enum's numeric value, so the item
            // order in PopulatMatchCombo and PopulateDirectionCombo must match the enums.
            matchInfo.Match = (SearchContentEnum)cboMatch.SelectedIndex;
            matchInfo.Direction = (SearchDirectionEnum)cboDirection.SelectedIndex;
            matchInfo.MatchCase = chkMatchCase.Checked;
            string searchString = cboFindWhat.Text;

            UltraGridRow currentRow = gridSearch.ActiveRow;
            // When no row is active, the search starts from the grid's first row.
            if (currentRow == null) currentRow = gridSearch.GetRow(ChildRow.First);

            switch (matchInfo.Direction)
            {
                case SearchDirectionEnum.Down:
                case SearchDirectionEnum.Up:
                    // search from the current row up/down
                    if (SearchFromRow(currentRow, matchInfo, searchString))
                        return;
                    break;
                case SearchDirectionEnum.All:
                    {
                        // search from the current row down
                        if (SearchFromRow(currentRow, matchInfo, searchString))
                            return;
                        // search from the beginning of the grid down
                        currentRow = gridSearch.GetRow(ChildRow.First);
                        // SearchFromRow begins at the sibling after the row it is given, so the
                        // first row is tested here on its own before the walk from it.
                        if (currentRow != null && MatchText(matchInfo, searchString, Convert.ToString(currentRow.Cells[columnSearch].Value)))
                        {
                            gridSearch.ActiveRow = currentRow;
                            gridSearch.ActiveCell = currentRow.Cells[columnSearch];
                            return;
                        }
                        if (SearchFromRow(currentRow, matchInfo, searchString))
                            return;
                        break;
                    }
            }

            // If nothing was found then say so
            MessageBox.Show("Искомая комбинация нигде не встречается", "Поиск", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Поиск по всем ленам
        /// </summary>
        private bool SearchFromRow(UltraGridRow currentRow, MatchTextInfo matchInfo, string searchString)
        {
            if (currentRow == null)
                return false;

            // Any direction other than Up, including All, walks to the next sibling.
            SiblingRow siblingRow = matchInfo.Direction == SearchDirectionEnum.Up ? SiblingRow.Previous : SiblingRow.Next;

            // Only siblings of the start row are visited, so rows in other bands or child
            // collections are never reached.
            UltraGridRow row = currentRow.GetSibling(siblingRow);

            while (row != null)
            {
                // Convert.ToString turns a null cell value into an empty string, so empty cells
                // are compared as "".
                if (MatchText(matchInfo, searchString, Convert.ToString(row.Cells[columnSearch].Value)))
                {
                    // Setting ActiveRow and ActiveCell is how the match is shown to the user.
                    gridSearch.ActiveRow = row;
                    gridSearch.ActiveCell = row.Cells[columnSearch];
                    return true;
                }
                row = row.GetSibling(siblingRow);
            }
            return false;
        }

        /// <summary>
        /// Сравнить строки проверяя тип сравнения указанный в Match
        /// </summary>
        private bool MatchText(MatchTextInfo searchInfo, string userString, string matchWith)
        {
            // Case-insensitive comparison works by upper-casing both strings before any of the
            // checks below.
            if (!searchInfo.MatchCase)
            {
                userString = userString.ToUpper();
                matchWith = matchWith.ToUpper();
            }
            switch (searchInfo.Match)
            {
                case SearchContentEnum.AnyPartOfField:
                    if (userString.Length > matchWith.Length)
                    {
                        return false;
                    }
                    if (userString.Length == matchWith.Length)
                    {
                        return userString == matchWith;
                    }
                    // The loop tries each start offset; for example, "AB" in "XABY" checks offsets
                    // 0 to 2 and matches at offset 1.
                    for (int i = 0; i <= matchWith.Length - userString.Length; i++)
                    {
                        if (userString == matchWith.Substring(i, userString.Length))
                        {
                            return true;
                        }
                    }
                    return false;
                case SearchContentEnum.WholeField:
                    return userString == matchWith;
                case SearchContentEnum.StartOfField:
                    if (userString.Length > matchWith.Length)
                    {
                        return false;
                    }
                    else
                    {
                        // For example, "AB" against "ABC" compares the first two characters "AB"
                        // with "AB" and returns true.
                        return matchWith.Substring(0, userString.Length) == userString;
                    }
                default:
                    // Any other value never matches, so the search ends with the not-found
                    // message.
                    return false;
            }
        }
    }
}
