// Stand-in for Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor: shows formatted text
// (an XHTML-like markup of p, span, br, a) as plain multi-line text in a TextBox.
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
    public enum FormattedTextMenuItems { None, All }

    public class UltraFormattedTextEditor : TextBox
    {
        private object value;

        public UltraFormattedTextEditor()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                string markup = value == null ? string.Empty : value.ToString();
                markup = Regex.Replace(markup, @"<br\s*/?>|</p>", "\r\n", RegexOptions.IgnoreCase);
                // Links in a tags end up as plain text that cannot be clicked, unlike the
                // Infragistics editor, which shows them as working hyperlinks.
                Text = WebUtility.HtmlDecode(Regex.Replace(markup, "<[^>]*>", string.Empty));
            }
        }

        /// <summary>
        /// Only stored in this stub, so the TextBox keeps its usual context menu.
        /// </summary>
        public FormattedTextMenuItems ContextMenuItems { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }
    }
}
