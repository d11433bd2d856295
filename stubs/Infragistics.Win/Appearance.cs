// Stand-in for Infragistics.Win.Appearance, FontData and AppearancesCollection: the look of an
// element (colours, image, alignment, font), applied by the stand-in controls to their WinForms parts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class Appearance
    {
        private readonly FontData fontData = new FontData();

        public Appearance()
        {
        }

        public Appearance(string key, int hashCode)
        {
            Key = key;
        }

        public string Key { get; private set; }
        /// <summary>
        /// Only BackColor, ForeColor and the font data reach a control, through ApplyTo; BackColor2
        /// down to TextTrimming are just stored in this stub, whereas Infragistics paints
        /// gradients, borders, images, alignment and trimming from them.
        /// </summary>
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Color BorderColor3DBase { get; set; }
        public Alpha BorderAlpha { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public FontData FontData { get { return fontData; } }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        public void ResetBackColor() { BackColor = Color.Empty; }
        public void ResetForeColor() { ForeColor = Color.Empty; }
        public void ResetImage() { Image = null; }

        // Puts the colours and the font of this appearance on a WinForms control.
        internal void ApplyTo(Control control)
        {
            if (!BackColor.IsEmpty) control.BackColor = BackColor;
            if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
            Font font = fontData.Apply(control.Font);
            if (font != control.Font) control.Font = font;
        }
    }

    public class FontData
    {
        public DefaultableBoolean Bold { get; set; }
        public float SizeInPoints { get; set; }

        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }

        // The given font with this data's size and weight, or the font itself when nothing is set.
        internal Font Apply(Font font)
        {
            if (Bold == DefaultableBoolean.Default && SizeInPoints <= 0) return font;
            FontStyle style = Bold == DefaultableBoolean.True ? font.Style | FontStyle.Bold
                : Bold == DefaultableBoolean.False ? font.Style & ~FontStyle.Bold : font.Style;
            return new Font(font.FontFamily, SizeInPoints > 0 ? SizeInPoints : font.SizeInPoints, style);
        }
    }

    // Named appearances of a control, looked up by key.
    public class AppearancesCollection
    {
        private readonly Dictionary<string, Appearance> items = new Dictionary<string, Appearance>();

        public Appearance this[string key] { get { return items[key]; } }

        public Appearance Add(Appearance appearance)
        {
            items[appearance.Key ?? string.Empty] = appearance;
            return appearance;
        }

        public bool Exists(string key) { return items.ContainsKey(key); }
    }
}
