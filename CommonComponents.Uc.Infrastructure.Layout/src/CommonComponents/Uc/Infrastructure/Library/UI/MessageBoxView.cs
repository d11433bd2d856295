/*
 * Shows one message as a small dialog panel: an icon, a message label and a row of buttons for the
 * requested button set. The constructor copies the message context into private properties, whose
 * setters push values into the designer controls. It also picks a category icon and caption for
 * use when the caller gives none. OnCreateControl runs later, once the view sits on a form: it
 * measures the visible controls, sizes and titles that form, and focuses the default button. A
 * button click stores that button's DialogResult in Result and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using Infragistics.Win.Misc;
using CommonComponents.Uc.Infrastructure.Layout.Properties;

namespace CommonComponents.Uc.Infrastructure.Library.UI
{
    // This assembly's resources, not the namespace CommonComponents.Uc.Infrastructure.Library.Resources.
    using Resources = CommonComponents.Uc.Infrastructure.Layout.Properties.Resources;

    /// <summary>
    /// Panel that shows one message with an icon, a caption and a button set, sizes its host form
    /// to fit, and records which button closed it.
    /// </summary>
    public class MessageBoxView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first, because the Message, Buttons and Icon setters write
        /// straight into designer controls.
        /// </summary>
        public MessageBoxView(MessageInfoContext message)
        {
            InitializeComponent();
            Message = message.Message;
            Buttons = message.Buttons;
            DefaultButton = message.DefaultButton;
            Icon icon = null;
            string caption = null;

            // Each category maps to a system icon and a resource caption. Both serve only as
            // fallbacks for the checks below.
            switch (message.Category)
            {
                case MessageCategory.Information:
                    icon = SystemIcons.Information;
                    caption = Resources.MessageBox_Information;
                    break;
                case MessageCategory.Warning:
                    icon = SystemIcons.Exclamation;
                    caption = Resources.MessageBox_Warning;
                    break;
                case MessageCategory.Error:
                    icon = SystemIcons.Error;
                    caption = Resources.MessageBox_Error;
                    break;
                case MessageCategory.Question:
                    icon = SystemIcons.Question;
                    caption = Resources.MessageBox_Question;
                    break;
                default:
                    break;
            }

            // A caller-supplied image takes precedence over the category icon.
            if (message.Image != null)
            {
                // The caller's image is drawn into a new Bitmap, so the picture box shows a bitmap
                // owned by this view.
                Icon = new System.Drawing.Bitmap(message.Image);
            }
            else
            {
                Icon = icon.ToBitmap();
            }

            // A null or empty caption falls back to the caption for the message category.
            if (!String.IsNullOrEmpty(message.Caption))
            {
                Caption = message.Caption;
            }
            else
            {
                Caption = caption;
            }
        }

        /// <summary>
        /// Sizing waits until control creation because it needs the label's auto-sized width and
        /// the final button visibility. It also needs the host form from FindForm, so the view must
        /// already be on a form.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            SuspendLayout();
            try
            {
                // Вычисляем ширину
                int buttonWidth = 40;
                foreach (Control c in grpBottom.Controls)
                {
                    UltraButton button = c as UltraButton;
                    if (button != null && button.Visible)
                    {
                        // Each visible button adds its width plus a 20 px gap to a 40 px base
                        // margin.
                        buttonWidth += button.Width + 20;
                    }
                }
                // The width is whichever is wider: the message row or the button row. For OKCancel
                // the button row is 40 + (75+20)*2 = 230. The designer label and picture give 70 +
                // 68 = 138, so the width is 230.
                Width = (lblMessage.Width + pictureBox.Width) > buttonWidth ?
                        (lblMessage.Width + pictureBox.Width) :
                        buttonWidth;

                // Вычисляем высоту
                Height = (lblMessage.Height  > pictureBox.Height ? 
                                        lblMessage.Height  : pictureBox.Height) +
                                        grpBottom.Height + 15;

                // Настраиваем форму
                Form form = FindForm();
                form.Text = Caption;
                // The form is sized from the computed panel size first. The panel is docked
                // afterwards so it then follows the form.
                form.ClientSize = this.Size;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                Dock = DockStyle.Fill;

                // Ищем кнопку по умолчанию
                int defaultButton = 0;       
                // Any other value leaves 0, which matches no button, so focus is not moved.
                if (DefaultButton == MessageBoxDefaultButton.Button1)
                {
                    defaultButton = 1;
                }
                else if (DefaultButton == MessageBoxDefaultButton.Button2)
                {
                    defaultButton = 2;
                }
                else if (DefaultButton == MessageBoxDefaultButton.Button3)
                {
                    defaultButton = 3;
                }
                
                int buttonIndex = 0;
                // Counts only visible buttons, in the order they were added to grpBottom (Yes, No,
                // Abort, Retry, Ignore, OK, Cancel), not in TabIndex order. With YesNoCancel,
                // Button2 is therefore No.
                foreach (Control c in grpBottom.Controls)
                {
                    IButtonControl buttonControl = c as IButtonControl;
                    if (buttonControl != null && c.Visible)
                    {
                        buttonIndex++;
                        if (buttonIndex == defaultButton)
                        {
                            // Setting the form's ActiveControl gives that button the initial
                            // focus. The break stops at the first match.
                            form.ActiveControl = (Control)buttonControl;
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Passing true applies the layout that was held back while Width, Height and Dock
                // were changed.
                ResumeLayout(true);
            }
        }

        /// <summary>
        /// Stays DialogResult.None unless one of the buttons closed the view.
        /// </summary>
        public DialogResult Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Read only in OnCreateControl, so it has to be set before the control is created to take
        /// effect.
        /// </summary>
        public MessageBoxDefaultButton DefaultButton
        {
            get { return _defaultButton; }
            set { _defaultButton = value; }
        }

        /// <summary>
        /// The label is AutoSize, so setting its text here sets the label width that
        /// OnCreateControl later measures.
        /// </summary>
        private string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                lblMessage.Text = _message;
            }
        }

        /// <summary>
        /// Visibility set here is the only input both loops in OnCreateControl use: it decides the
        /// width sum and which button counts as Button1, Button2 or Button3.
        /// </summary>
        private MessageBoxButtons Buttons
        {
            get { return _buttons; }
            set
            {
                _buttons = value;
                // Each button set shows exactly its own buttons. For example, YesNoCancel shows
                // Yes, No and Cancel.
                btnOK.Visible = _buttons == MessageBoxButtons.OKCancel || _buttons == MessageBoxButtons.OK;
                btnCancel.Visible = _buttons == MessageBoxButtons.OKCancel ||
                                    _buttons == MessageBoxButtons.RetryCancel ||
                                    _buttons == MessageBoxButtons.YesNoCancel;
                btnIgnore.Visible = btnAbort.Visible = _buttons == MessageBoxButtons.AbortRetryIgnore;
                btnRetry.Visible = _buttons == MessageBoxButtons.AbortRetryIgnore || _buttons == MessageBoxButtons.RetryCancel;
                btnYes.Visible = btnNo.Visible = _buttons == MessageBoxButtons.YesNo || _buttons == MessageBoxButtons.YesNoCancel;
            }
        }

        private string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// The setter also pushes the bitmap into the picture box. Its 68 px size, with padding, is
        /// part of the width and height sums.
        /// </summary>
        private System.Drawing.Bitmap Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                pictureBox.Image = _icon;
            }
        }

        /// <summary>
        /// All seven buttons share this handler. Each button's DialogResult is set in
        /// InitializeComponent, so the clicked button alone decides Result.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            UltraButton button = sender as UltraButton;
            if (button != null)
            {
                // The result is stored before Close so callers can still read it after the form
                // has closed.
                _result = button.DialogResult;
                FindForm().Close();   
            }
        }

        #region Поля

        /// <summary>
        /// Backing fields for the properties above. Only _result is set outside a setter, in
        /// button_Click.
        /// </summary>
        private MessageBoxButtons _buttons;
        private MessageBoxDefaultButton _defaultButton;
        private string _message;
        private System.Drawing.Bitmap _icon;
        private string _caption;
        private DialogResult _result;

        #endregion

        #region Код дизайнера

        /// <summary>
        /// components owns the two layout managers created with it, so disposing it releases them
        /// along with the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: grpBackground holds grpTop and grpBottom, which is docked to
        /// the bottom. The flow layout manager centres the buttons in grpBottom. The grid-bag
        /// manager places the picture in column 1 and the label in column 2 of grpTop. The order of
        /// the Controls.Add calls on grpBottom sets the default-button numbering.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxView));
            this.flowLayoutManagerBottom = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.grpBottom = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnYes = new Infragistics.Win.Misc.UltraButton();
            this.btnNo = new Infragistics.Win.Misc.UltraButton();
            this.btnAbort = new Infragistics.Win.Misc.UltraButton();
            this.btnRetry = new Infragistics.Win.Misc.UltraButton();
            this.btnIgnore = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.grpTop = new Infragistics.Win.Misc.UltraGroupBox();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.pictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblMessage = new Infragistics.Win.Misc.UltraLabel();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            this.gridBagLayoutManager = new Infragistics.Win.Misc.UltraGridBagLayoutManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayoutManagerBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBottom)).BeginInit();
            this.grpBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTop)).BeginInit();
            this.grpTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBagLayoutManager)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutManagerBottom
            // 
            this.flowLayoutManagerBottom.ContainerControl = this.grpBottom;
            this.flowLayoutManagerBottom.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Center;
            this.flowLayoutManagerBottom.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Center;
            // 
            // grpBottom
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.grpBottom.Appearance = appearance1;
            this.grpBottom.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.grpBottom.Controls.Add(this.btnYes);
            this.grpBottom.Controls.Add(this.btnNo);
            this.grpBottom.Controls.Add(this.btnAbort);
            this.grpBottom.Controls.Add(this.btnRetry);
            this.grpBottom.Controls.Add(this.btnIgnore);
            this.grpBottom.Controls.Add(this.btnOK);
            this.grpBottom.Controls.Add(this.btnCancel);
            this.grpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpBottom.Location = new System.Drawing.Point(1, 79);
            this.grpBottom.Name = "grpBottom";
            this.grpBottom.Size = new System.Drawing.Size(675, 37);
            this.grpBottom.TabIndex = 6;
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Location = new System.Drawing.Point(37, 5);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(75, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Да";
            this.btnYes.Click += new System.EventHandler(this.button_Click);
            // 
            // btnNo
            // 
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Location = new System.Drawing.Point(117, 5);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(75, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "Нет";
            this.btnNo.Click += new System.EventHandler(this.button_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnAbort.Location = new System.Drawing.Point(197, 5);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(90, 23);
            this.btnAbort.TabIndex = 4;
            this.btnAbort.Text = "Прервать";
            this.btnAbort.Click += new System.EventHandler(this.button_Click);
            // 
            // btnRetry
            // 
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.Location = new System.Drawing.Point(292, 5);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(90, 23);
            this.btnRetry.TabIndex = 5;
            this.btnRetry.Text = "Повторить";
            this.btnRetry.Click += new System.EventHandler(this.button_Click);
            // 
            // btnIgnore
            // 
            this.btnIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnIgnore.Location = new System.Drawing.Point(387, 5);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(90, 23);
            this.btnIgnore.TabIndex = 6;
            this.btnIgnore.Text = "Игнорировать";
            this.btnIgnore.Click += new System.EventHandler(this.button_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(482, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "ОК";
            this.btnOK.Click += new System.EventHandler(this.button_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(562, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.button_Click);
            // 
            // grpTop
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.grpTop.Appearance = appearance2;
            this.grpTop.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.grpTop.Controls.Add(this.pictureBox);
            this.grpTop.Controls.Add(this.lblMessage);
            this.grpTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpTop.Location = new System.Drawing.Point(1, 0);
            this.grpTop.Name = "grpTop";
            this.grpTop.Size = new System.Drawing.Size(675, 79);
            this.grpTop.TabIndex = 7;
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            appearance3.BorderColor = System.Drawing.Color.Transparent;
            this.pictureBox.Appearance = appearance3;
            this.pictureBox.AutoSize = true;
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.BorderShadowColor = System.Drawing.Color.Empty;
            this.pictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint1 = new Infragistics.Win.Layout.GridBagConstraint();
            gridBagConstraint1.Anchor = Infragistics.Win.Layout.AnchorType.Center;
            gridBagConstraint1.OriginX = 1;
            gridBagConstraint1.OriginY = 1;
            this.gridBagLayoutManager.SetGridBagConstraint(this.pictureBox, gridBagConstraint1);
            this.pictureBox.Image = resources.GetObject("pictureBox.Image");
            this.pictureBox.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.pictureBox.Location = new System.Drawing.Point(268, 5);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Padding = new System.Drawing.Size(10, 10);
            this.pictureBox.Size = new System.Drawing.Size(68, 68);
            this.pictureBox.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblMessage.AutoSize = true;
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint2 = new Infragistics.Win.Layout.GridBagConstraint();
            gridBagConstraint2.Anchor = Infragistics.Win.Layout.AnchorType.NorthWest;
            gridBagConstraint2.OriginX = 2;
            gridBagConstraint2.OriginY = 1;
            this.gridBagLayoutManager.SetGridBagConstraint(this.lblMessage, gridBagConstraint2);
            this.lblMessage.Location = new System.Drawing.Point(336, 22);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Drawing.Size(10, 10);
            this.lblMessage.Size = new System.Drawing.Size(70, 34);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "message";
            // 
            // grpBackground
            // 
            this.grpBackground.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Header;
            this.grpBackground.Controls.Add(this.grpTop);
            this.grpBackground.Controls.Add(this.grpBottom);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(677, 117);
            this.grpBackground.TabIndex = 0;
            // 
            // gridBagLayoutManager
            // 
            this.gridBagLayoutManager.ContainerControl = this.grpTop;
            // 
            // MessageBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBackground);
            this.Name = "MessageBoxView";
            this.Size = new System.Drawing.Size(677, 117);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayoutManagerBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBottom)).EndInit();
            this.grpBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpTop)).EndInit();
            this.grpTop.ResumeLayout(false);
            this.grpTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridBagLayoutManager)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Container passed to both layout managers' constructors. Dispose uses it to release them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraFlowLayoutManager flowLayoutManagerBottom;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;
        private Infragistics.Win.Misc.UltraGroupBox grpBottom;
        private Infragistics.Win.Misc.UltraButton btnIgnore;
        private Infragistics.Win.Misc.UltraButton btnRetry;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnAbort;
        private Infragistics.Win.Misc.UltraButton btnNo;
        private Infragistics.Win.Misc.UltraButton btnYes;
        private Infragistics.Win.Misc.UltraGroupBox grpTop;
        private Infragistics.Win.Misc.UltraLabel lblMessage;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox pictureBox;
        private Infragistics.Win.Misc.UltraGridBagLayoutManager gridBagLayoutManager;


        #endregion
    }
}
