/*
 * Text editor for an option of any type, called in the same Initialize, ResetValue, UpdateData
 * order as the other option editors. The value is shown as the text its Serializer produces and is
 * written back through its Deserializer. It is written only when the text differs from the text
 * last shown or saved.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Layout.OptionsEditor
{
    /// <summary>
    /// Edits an option as the text its serializer writes and its deserializer reads back.
    /// </summary>
    public class ValueEditor : UserControl, IOptionValueEditor
    {
        private TextBox valueTextBox;
        private OptionsDataContextBase options;
        private IDefaultOptionItem defaultItem;
        private IDataContextItem value;
        private string shownText;

        public ValueEditor()
        {
            InitializeComponent();
        }

        public void Initialize(WorkItem workItem, PresentationContext context, OptionsDataContextBase options, IDefaultOptionItem defaultItem, IDataContextItem value)
        {
            this.options = options;
            this.defaultItem = defaultItem;
            this.value = value;
            // An option that may not be edited gets a read-only box, whose text can still be
            // selected and copied.
            valueTextBox.ReadOnly = !defaultItem.EditorSettings.CanEdit;
        }

        public void ResetValue()
        {
            shownText = defaultItem.Serializer(value);
            valueTextBox.Text = shownText;
        }

        public void UpdateData()
        {
            // The comparison is exact, so even added spaces count as a change and go through the
            // deserializer.
            if (valueTextBox.Text == shownText)
                return;

            options.SetOptionValue(defaultItem.Name, defaultItem.Deserializer(valueTextBox.Text).ItemValue);
            shownText = valueTextBox.Text;
        }

        private void InitializeComponent()
        {
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // valueTextBox
            // 
            this.valueTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.valueTextBox.Location = new System.Drawing.Point(3, 3);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(294, 20);
            this.valueTextBox.TabIndex = 0;
            // 
            // ValueEditor
            // 
            this.Controls.Add(this.valueTextBox);
            this.Name = "ValueEditor";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(300, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
