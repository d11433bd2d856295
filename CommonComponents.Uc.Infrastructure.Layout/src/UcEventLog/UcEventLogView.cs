/*
 * A journal view that its presenter fills through two calls: SetCaption for the header text and
 * LoadEntries for the grid rows. The context given to the constructor is kept so that the injected
 * presenter receives it together with the view reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Layout.UcEventLog
{
    /// <summary>
    /// The message journal window: a caption over the grid of the entries that its presenter
    /// loads. The window manager reaches the presenter's window events through
    /// <see cref="GetSmartPartInfo"/>.
    /// </summary>
    [SmartPart]
    public class UcEventLogView : UserControl, ISmartPartInfoProvider
    {
        private Label captionLabel;
        private UltraGrid entriesGrid;
        private UcEventLogPresenter _presenter;
        private PresentationContext context;

        /// <summary>
        /// Each read builds a new Guid from the same literal, so all reads compare equal.
        /// </summary>
        public static Guid UcEventLogViewClassId { get { return new Guid("5b0e6f47-3d2a-4c8e-9a61-2f7d1c3e8b90"); } }

        public UcEventLogView(PresentationContext context)
        {
            if (context == null) throw new ArgumentNullException("context");
            this.context = context;
            InitializeComponent();
        }

        /// <summary>
        /// Property injection runs after the constructor, so the context is already set when the
        /// presenter is wired here.
        /// </summary>
        [CreateNew]
        public UcEventLogPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                _presenter.Context = context;
            }
        }

        public void SetCaption(string caption)
        {
            captionLabel.Text = caption;
        }

        public void LoadEntries(List<UcEventLogEntryDataView> entries)
        {
            // Binds the list itself; a later call replaces the whole data source rather than
            // appending to it.
            entriesGrid.DataSource = entries;
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Returns the presenter only when it is of the requested info type, otherwise null;
            // before injection the presenter is null and so is the result.
            return smartPartInfoType.IsInstanceOfType(_presenter) ? _presenter : null;
        }

        /// <summary>
        /// The grid is added before the caption so that the Top-docked caption is laid out first
        /// and the Fill-docked grid takes the space left under it.
        /// </summary>
        private void InitializeComponent()
        {
            this.captionLabel = new System.Windows.Forms.Label();
            this.entriesGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.SuspendLayout();
            // 
            // captionLabel
            // 
            this.captionLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.captionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.captionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.captionLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(600, 18);
            // 
            // entriesGrid
            // 
            this.entriesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entriesGrid.Name = "entriesGrid";
            this.entriesGrid.TabIndex = 1;
            // 
            // UcEventLogView
            // 
            this.Controls.Add(this.entriesGrid);
            this.Controls.Add(this.captionLabel);
            this.Name = "UcEventLogView";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
        }
    }
}
