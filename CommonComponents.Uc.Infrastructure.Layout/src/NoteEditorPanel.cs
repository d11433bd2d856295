/*
 * Loads a favourite's note into a text box and reports the user's choice through two events. It
 * keeps no reference to the node, so whoever handles OkPressed must know which favourite the text
 * belongs to.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Layout.UI;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Popup panel of the favourites pane that edits the note of the selected favourite.
    /// OkPressed carries the text in <see cref="AddNoteEventArgs"/>.
    /// </summary>
    public class NoteEditorPanel : UserControl
    {
        private TextBox txtNote;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public NoteEditorPanel()
        {
            InitializeComponent();
        }

        public event EventHandler OkPressed;

        public event EventHandler CancelPressed;

        /// <summary>
        /// Shows the note of the given node for editing.
        /// </summary>
        public void SetTreeNodeContext(NavigationNodeContext nodeContext)
        {
            // A node without favourite info shows an empty note, just as ClearTreeNodeContext
            // does.
            txtNote.Text = nodeContext.FavoriteInfo == null ? string.Empty : nodeContext.FavoriteInfo.UserNotes;
        }

        public void ClearTreeNodeContext()
        {
            txtNote.Text = string.Empty;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OkPressed is declared as a plain EventHandler, so handlers must cast the arguments
            // to AddNoteEventArgs to read the text. With no subscribers, the click does nothing.
            if (OkPressed != null)
                OkPressed(this, new AddNoteEventArgs(txtNote.Text));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelPressed != null)
                CancelPressed(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.txtNote = new System.Windows.Forms.TextBox();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(3, 3);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(194, 112);
            this.txtNote.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(41, 121);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "ОК";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(122, 121);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // NoteEditorPanel
            // 
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "NoteEditorPanel";
            this.Size = new System.Drawing.Size(200, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
