/*
 * Runs an incremental text search for the ribbon. FindNext asks the search service to continue
 * from the last match. When that fails, or when there is no last match, it tries each source from
 * its start, so a search past the last match wraps round to the first one. The last result is the
 * only state kept: editing the text or toggling case sensitivity clears it, and a miss turns the
 * box MistyRose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Search;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Search field of the ribbon's "Поиск" group: finds the text in the sources of the registered
    /// search providers, the first match and then each next one, and shows what it found.
    /// </summary>
    public class FindReplaceControl : UserControl
    {
        private TextBox txtExpression;
        private CheckBox chkCaseSensitive;
        private UltraButton btnFind;
        private SearchResult lastResult;

        public FindReplaceControl()
        {
            InitializeComponent();
        }

        private ISearchInternalService searchService;
        /// <summary>
        /// Injected when the control is built through a work item; FindNext needs it to be set.
        /// </summary>
        [ServiceDependency]
        public ISearchInternalService SearchService
        {
            get { return searchService; }
            set { searchService = value; }
        }

        /// <summary>
        /// Finds the next match after the last one, or the first one when the text or the options
        /// changed; a miss starts over at the next search.
        /// </summary>
        public bool FindNext()
        {
            string expression = txtExpression.Text;
            SearchOptions options = new SearchOptions { Direction = SearchDirectionOption.Down, CaseSensitive = chkCaseSensitive.Checked };
            SearchResult result = null;
            bool found = false;

            // An empty box never searches and leaves the colour and the last result as they are.
            if (string.IsNullOrEmpty(expression))
                return false;

            if (lastResult != null)
                found = searchService.SearchNext(lastResult, options, expression, out result);
            if (!found)
            {
                // When nothing follows the last result, every source is tried from its start in
                // the order Sources gives, and the first source with a hit wins.
                foreach (SearchSource source in searchService.Sources)
                {
                    if (searchService.SearchFirst(source, options, expression, out result))
                    {
                        found = true;
                        break;
                    }
                }
            }

            lastResult = found ? result : null;
            txtExpression.BackColor = found ? SystemColors.Window : Color.MistyRose;
            if (found)
            {
                searchService.SetFocus(result);
                // The caret stays in the box, so Enter goes on to the next match.
                txtExpression.Focus();
            }
            return found;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            FindNext();
        }

        /// <summary>
        /// Also handles the check box's CheckedChanged, so a change of case sensitivity, like a
        /// change of text, makes the next search start again from the first source.
        /// </summary>
        private void txtExpression_TextChanged(object sender, EventArgs e)
        {
            lastResult = null;
            txtExpression.BackColor = SystemColors.Window;
        }

        private void txtExpression_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                FindNext();
                // Marked handled so the Enter key is not processed further by the text box.
                e.Handled = true;
            }
        }

        private void InitializeComponent()
        {
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.chkCaseSensitive = new System.Windows.Forms.CheckBox();
            this.btnFind = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // txtExpression
            // 
            this.txtExpression.Location = new System.Drawing.Point(3, 6);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(270, 20);
            this.txtExpression.TabIndex = 0;
            this.txtExpression.TextChanged += new System.EventHandler(this.txtExpression_TextChanged);
            this.txtExpression.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtExpression_KeyDown);
            // 
            // chkCaseSensitive
            // 
            this.chkCaseSensitive.Location = new System.Drawing.Point(3, 34);
            this.chkCaseSensitive.Name = "chkCaseSensitive";
            this.chkCaseSensitive.Size = new System.Drawing.Size(270, 20);
            this.chkCaseSensitive.TabIndex = 2;
            this.chkCaseSensitive.Text = "С учетом регистра";
            this.chkCaseSensitive.CheckedChanged += new System.EventHandler(this.txtExpression_TextChanged);
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(279, 4);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 1;
            this.btnFind.Text = "Найти";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // FindReplaceControl
            // 
            this.Controls.Add(this.txtExpression);
            this.Controls.Add(this.chkCaseSensitive);
            this.Controls.Add(this.btnFind);
            this.Name = "FindReplaceControl";
            this.Size = new System.Drawing.Size(359, 65);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
