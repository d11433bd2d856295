/*
 * Check-box editor for a boolean option. The host calls Initialize, then ResetValue to show the
 * stored value, and later UpdateData. shownValue remembers what was last shown or saved, so only a
 * changed box is written back through SetOptionValue.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Layout.OptionsEditor
{
    /// <summary>
    /// Edits a yes/no option with a check box.
    /// </summary>
    public class BooleanValueEditor : UserControl, IOptionValueEditor
    {
        private CheckBox valueCheckBox;
        private OptionsDataContextBase options;
        private IDefaultOptionItem defaultItem;
        private IDataContextItem value;
        private bool shownValue;

        public BooleanValueEditor()
        {
            InitializeComponent();
        }

        public void Initialize(WorkItem workItem, PresentationContext context, OptionsDataContextBase options, IDefaultOptionItem defaultItem, IDataContextItem value)
        {
            this.options = options;
            this.defaultItem = defaultItem;
            this.value = value;
            valueCheckBox.Text = defaultItem.UfName;
            // The box is labelled with the option's display name, and an option that may not be
            // edited gets a disabled box.
            valueCheckBox.Enabled = defaultItem.EditorSettings.CanEdit;
        }

        public void ResetValue()
        {
            // The item value is unboxed directly, so it must be a non-null bool or the cast
            // throws.
            shownValue = (bool)value.ItemValue;
            valueCheckBox.Checked = shownValue;
        }

        public void UpdateData()
        {
            if (valueCheckBox.Checked == shownValue)
                return;

            options.SetOptionValue(defaultItem.Name, valueCheckBox.Checked);
            shownValue = valueCheckBox.Checked;
        }

        private void InitializeComponent()
        {
            this.valueCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // valueCheckBox
            // 
            this.valueCheckBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.valueCheckBox.Location = new System.Drawing.Point(3, 3);
            this.valueCheckBox.Name = "valueCheckBox";
            this.valueCheckBox.Size = new System.Drawing.Size(294, 20);
            this.valueCheckBox.TabIndex = 0;
            // 
            // BooleanValueEditor
            // 
            this.Controls.Add(this.valueCheckBox);
            this.Name = "BooleanValueEditor";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(300, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
