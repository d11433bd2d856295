// Stand-in for Infragistics.Win.UltraWinEditors.UltraTextEditor and UltraPictureBox: the WinForms
// TextBox and PictureBox with the few looks the code sets.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraPictureBox : PictureBox
    {
        public UltraPictureBox()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
        }

        public new object Image
        {
            get { return base.Image; }
            set { base.Image = value as Image; }
        }

        public Appearance Appearance
        {
            set { value.ApplyTo(this); }
        }

        /// <summary>
        /// BorderShadowColor and ImageTransparentColor are only stored in this stub, while the
        /// library's picture box draws with them.
        /// </summary>
        public Color BorderShadowColor { get; set; }
        public Color ImageTransparentColor { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }
    }
}
