namespace GARVANEX.EventNotifications.CM.Views
{
	partial class NotificationInfoView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.teNotificationInfo = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
			this.SuspendLayout();
			// 
			// teNotificationInfo
			// 
			this.teNotificationInfo.ContextMenuItems = Infragistics.Win.FormattedLinkLabel.FormattedTextMenuItems.None;
			this.teNotificationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.teNotificationInfo.Location = new System.Drawing.Point(0, 0);
			this.teNotificationInfo.Margin = new System.Windows.Forms.Padding(5);
			this.teNotificationInfo.Name = "teNotificationInfo";
			this.teNotificationInfo.ReadOnly = true;
			this.teNotificationInfo.Size = new System.Drawing.Size(790, 725);
			this.teNotificationInfo.TabIndex = 0;
			this.teNotificationInfo.Value = "";
			// 
			// NotificationInfoView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(300, 300);
			this.Controls.Add(this.teNotificationInfo);
			this.Name = "NotificationInfoView";
			this.Size = new System.Drawing.Size(790, 725);
			this.Load += new System.EventHandler(this.NotificationInfoView_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor teNotificationInfo;
	}
}
