/*
 * Builds a message panel from a MessageInfoContext: the constructor fills the icon, text, caption
 * and details box. Once the control is created, it sets up its host form so that OK, Enter and Esc
 * all run btnOK_Click and close the form with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Layout.Properties;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    /// <summary>
    /// Panel that shows an error message with its details (the items of the message context) and
    /// closes its host form with OK.
    /// </summary>
    public class ErrorDetailView : UserControl
    {
        private PictureBox pictureBox;
        private Label lblMessage;
        private TextBox txtDetails;
        private UltraButton btnOK;
        private string caption;

        public ErrorDetailView(MessageInfoContext message)
        {
            InitializeComponent();
            // A null or empty caption falls back to the resource error text, and a missing image
            // falls back to the system error icon.
            caption = String.IsNullOrEmpty(message.Caption) ? Resources.MessageBox_Error : message.Caption;
            lblMessage.Text = message.Message;
            pictureBox.Image = message.Image ?? SystemIcons.Error.ToBitmap();

            StringBuilder details = new StringBuilder();
            // Each item of the context becomes one "Name: value" line, so an item Code with value
            // 42 gives "Code: 42". A context with no items leaves the box empty.
            foreach (IDataContextItem item in ((IDataContext)message).Collection)
                details.AppendFormat("{0}: {1}", item.Name, item.ItemValue).AppendLine();
            txtDetails.Text = details.ToString();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            Form form = FindForm();
            form.Text = caption;
            form.AcceptButton = btnOK;
            form.CancelButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Form form = FindForm();
            form.DialogResult = DialogResult.OK;
            form.Close();
        }

        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(12, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(56, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(372, 40);
            // 
            // txtDetails
            // 
            this.txtDetails.Location = new System.Drawing.Point(12, 58);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetails.Size = new System.Drawing.Size(416, 160);
            this.txtDetails.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(353, 226);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "ОК";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ErrorDetailView
            // 
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.btnOK);
            this.Name = "ErrorDetailView";
            this.Size = new System.Drawing.Size(440, 260);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
