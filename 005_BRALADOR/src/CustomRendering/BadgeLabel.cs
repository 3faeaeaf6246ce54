/*
 * A label that draws a small filled badge with text at its top-right corner after normal painting.
 * Setting BadgeValue repaints, and an empty value draws no badge.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomRendering
{
    /// <summary>
    /// 글자 오른쪽 위에 숫자 배지(BadgeValue, ""이면 숨김)를 그리는 라벨
    /// </summary>
    public class BadgeLabel : Label
    {
        private string _badgeValue = "";

        public Color BadgeBackColor { get; set; } = Color.Red;
        public Color BadgeTextColor { get; set; } = Color.White;

        public string BadgeValue
        {
            get => _badgeValue;
            // Null is stored as "", which hides the badge; every set repaints.
            set { _badgeValue = value ?? ""; Invalidate(); }
        }

        public BadgeLabel()
        {
            // Double buffering keeps the extra drawing from flickering.
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_badgeValue == "")
                return;

            using (var font = new Font(Font.FontFamily, 7f, FontStyle.Bold))
            {
                Size textSize = TextRenderer.MeasureText(_badgeValue, font);
                int height = textSize.Height;
                // Width is at least the height, so short text gives a circle and longer text an
                // oval: text measuring 10×14 gives a 14×14 badge.
                int width = System.Math.Max(height, textSize.Width);
                // The badge sits 1 pixel in from the top and right edges.
                var rect = new Rectangle(Width - width - 1, 1, width, height);
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (var brush = new SolidBrush(BadgeBackColor))
                    e.Graphics.FillEllipse(brush, rect);
                TextRenderer.DrawText(e.Graphics, _badgeValue, font, rect, BadgeTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
