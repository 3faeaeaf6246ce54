/*
 * Borderless, always-on-top balloon that paints an image stretched to its size with centred white
 * text over it. ShowBalloon replaces the image, text and font, then resizes and moves the window;
 * a click hides it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NPL.Popup
{
    /// <summary>
    /// 말풍선 툴팁 (이미지 위에 글자)
    /// </summary>
    public class BalloonLayeredForm : Form
    {
        private Image _image;
        private string _message = "";
        private Font _font;

        public BalloonLayeredForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            DoubleBuffered = true;
            BackColor = Color.FromArgb(30, 32, 40);
            Click += (s, e) => Hide();
        }

        public void ShowBalloon(Image image, string message, Point location, float scale, Font font)
        {
            _image = image;
            _message = message;
            // The font is cloned so the caller can dispose its own copy; the previous clone is
            // disposed here, so the form holds only the current one.
            _font?.Dispose();
            _font = (Font)font.Clone();
            // The size follows the scaled image, e.g. a 200×80 image at scale 1.5 gives 300×120.
            Size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
            Location = location;
            Invalidate();
            if (!Visible)
                Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
                e.Graphics.DrawImage(_image, ClientRectangle);
            if (_font != null)
                TextRenderer.DrawText(e.Graphics, _message, _font, ClientRectangle, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
