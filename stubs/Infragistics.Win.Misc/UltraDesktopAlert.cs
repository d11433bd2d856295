// Stand-in for Infragistics.Win.Misc.UltraDesktopAlert: each Show opens a small top-most window in the
// lower right corner of the screen with image, caption and text (the text as a link when asked),
// closes it after AutoCloseDelay, and raises DesktopAlertLinkClicked and DesktopAlertClosed.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum AnimationSpeed { Default, Slow, Medium, Fast }
    public enum AnimationStyle { Default, None, Fade, Scroll }
    public enum MultipleWindowDisplayStyle { Default, Tiled, Cascaded }

    public delegate void DesktopAlertClosedHandler(object sender, DesktopAlertClosedEventArgs e);
    public delegate void DesktopAlertLinkClickedHandler(object sender, DesktopAlertLinkClickedEventArgs e);

    public class DesktopAlertClosedEventArgs : EventArgs
    {
        public DesktopAlertClosedEventArgs(UltraDesktopAlertShowWindowInfo windowInfo) { WindowInfo = windowInfo; }
        public UltraDesktopAlertShowWindowInfo WindowInfo { get; private set; }
    }

    public class DesktopAlertLinkClickedEventArgs : EventArgs
    {
        public DesktopAlertLinkClickedEventArgs(UltraDesktopAlertShowWindowInfo windowInfo) { WindowInfo = windowInfo; }
        public UltraDesktopAlertShowWindowInfo WindowInfo { get; private set; }
    }

    public class UltraDesktopAlertShowWindowInfo
    {
        public string Key { get; set; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// Sound is kept but never played in this stub, while the library's alert plays it when the
        /// window shows.
        /// </summary>
        public object Sound { get; set; }
    }

    public class UltraDesktopAlert : Component
    {
        private static int openWindows;
        private readonly Appearance captionAreaAppearance = new Appearance();

        public UltraDesktopAlert(IContainer container)
        {
            if (container != null) container.Add(this);
            AutoCloseDelay = 5000;
        }

        public event DesktopAlertClosedHandler DesktopAlertClosed;
        public event DesktopAlertLinkClickedHandler DesktopAlertLinkClicked;

        public int AutoCloseDelay { get; set; }
        /// <summary>
        /// AllowMove, AnimationSpeed, the two AnimationStyle settings, ButtonImageSize,
        /// CloseButtonVisible and the caption and footer link settings are stored but never read in
        /// this stub, while the library's alert applies them, for example by animating the window
        /// and drawing a close button.
        /// </summary>
        public DefaultableBoolean AutoClose { get; set; }
        public DefaultableBoolean AllowMove { get; set; }
        public AnimationSpeed AnimationSpeed { get; set; }
        public AnimationStyle AnimationStyleShow { get; set; }
        public AnimationStyle AnimationStyleAutoClose { get; set; }
        public Size ImageSize { get; set; }
        public Size ButtonImageSize { get; set; }
        public MultipleWindowDisplayStyle MultipleWindowDisplayStyle { get; set; }
        public DefaultableBoolean CloseButtonVisible { get; set; }
        public DefaultableBoolean TreatTextAsLink { get; set; }
        public DefaultableBoolean TreatCaptionAsLink { get; set; }
        public DefaultableBoolean TreatFooterTextAsLink { get; set; }
        public Appearance CaptionAreaAppearance { get { return captionAreaAppearance; } }

        public void Show(UltraDesktopAlertShowWindowInfo windowInfo)
        {
            Form window = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(300, 120),
                Text = windowInfo.Caption,
                BackColor = Color.White
            };
            Image image = windowInfo.Image ?? captionAreaAppearance.Image as Image;
            if (image != null)
                window.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(new Point(6, 6), ImageSize.IsEmpty ? new Size(32, 32) : ImageSize) });
            string text = WebUtility.HtmlDecode(Regex.Replace((windowInfo.Text ?? string.Empty).Replace("<br/>", "\n"), "<[^>]*>", string.Empty));
            Label label;
            if (TreatTextAsLink == DefaultableBoolean.True)
            {
                LinkLabel link = new LinkLabel();
                link.LinkClicked += delegate
                {
                    if (DesktopAlertLinkClicked != null) DesktopAlertLinkClicked(this, new DesktopAlertLinkClickedEventArgs(windowInfo));
                };
                label = link;
            }
            else
            {
                label = new Label();
            }
            label.Text = text;
            label.Bounds = new Rectangle(44, 6, window.ClientSize.Width - 50, window.ClientSize.Height - 12);
            window.Controls.Add(label);

            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            // Cascaded windows take the bottom slot like Default ones, so they cover each other
            // here, while the library offsets cascaded alerts.
            int slot = MultipleWindowDisplayStyle == MultipleWindowDisplayStyle.Tiled ? openWindows : 0;
            window.Location = new Point(screen.Right - window.Width - 4, screen.Bottom - (window.Height + 4) * (slot + 1));
            openWindows++;
            window.FormClosed += delegate
            {
                openWindows--;
                if (DesktopAlertClosed != null) DesktopAlertClosed(this, new DesktopAlertClosedEventArgs(windowInfo));
            };
            if (AutoClose != DefaultableBoolean.False && AutoCloseDelay > 0)
            {
                Timer timer = new Timer { Interval = AutoCloseDelay };
                timer.Tick += delegate
                {
                    timer.Dispose();
                    window.Close();
                };
                timer.Start();
            }
            window.Show();
        }
    }
}
