// Stand-in for DevExpress WinForms editors (DevExpress.XtraEditors): PanelControl, TextEdit, HScrollBar,
// ProgressBarControl, LabelControl, SimpleButton, their repository items, event arguments and enums.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Default }

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public enum ExportMode { Default, Value, DisplayText }

    public class RepositoryItem : Component, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; } = BorderStyles.Default;
        public ExportMode ExportMode { get; set; }

        internal event EventHandler Changed;

        public void BeginInit() { }

        public void EndInit() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public bool ShowTitle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    internal static class AppearanceHelper
    {
        public static void Apply(AppearanceObject appearance, Control control)
        {
            if (appearance.BackColor != Color.Empty) control.BackColor = appearance.BackColor;
            if (appearance.ForeColor != Color.Empty) control.ForeColor = appearance.ForeColor;
            if (appearance.Font != null) control.Font = appearance.Font;
        }

        public static HorizontalAlignment ToHorizontal(HorzAlignment alignment)
        {
            if (alignment == HorzAlignment.Center) return HorizontalAlignment.Center;
            if (alignment == HorzAlignment.Far) return HorizontalAlignment.Right;
            return HorizontalAlignment.Left;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
    }

    public class SimpleButton : Button
    {
    }

    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }

    /// <summary>Text box whose EditValue changes can be cancelled by EditValueChanging.</summary>
    public class TextEdit : TextBox
    {
        private string committedText = "";
        private bool reverting;

        public TextEdit()
        {
            Properties.Changed += (s, e) => ApplyProperties();
        }

        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();

        public object EditValue
        {
            get => Text;
            set => Text = value?.ToString() ?? "";
        }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        private void ApplyProperties()
        {
            AppearanceHelper.Apply(Properties.Appearance, this);
            TextAlign = AppearanceHelper.ToHorizontal(Properties.Appearance.TextOptions.HAlignment);
            base.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            if (Properties.MaxLength > 0) MaxLength = Properties.MaxLength;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (reverting || Text == committedText)
            {
                base.OnTextChanged(e);
                return;
            }
            var changing = new ChangingEventArgs(committedText, Text);
            EditValueChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                reverting = true;
                Text = committedText;
                reverting = false;
                return;
            }
            committedText = Text;
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Progress bar that draws its bar and a title given by CustomDisplayText.</summary>
    public class ProgressBarControl : Control
    {
        private int position;

        public ProgressBarControl()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            Properties.Changed += (s, e) => Invalidate();
        }

        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();

        public object EditValue { get; set; }

        public bool ShowProgressInTaskBar { get; set; }

        public int Position
        {
            get => position;
            set
            {
                position = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value));
                Invalidate();
            }
        }

        public event CustomDisplayTextEventHandler CustomDisplayText;

        public string GetDisplayText()
        {
            int range = Math.Max(1, Properties.Maximum - Properties.Minimum);
            var e = new CustomDisplayTextEventArgs(position, (position - Properties.Minimum) * 100 / range + "%");
            CustomDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            AppearanceObject appearance = Properties.Appearance;
            Color back = appearance.BackColor != Color.Empty ? appearance.BackColor : SystemColors.Control;
            using (var brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, ClientRectangle);
            int range = Math.Max(1, Properties.Maximum - Properties.Minimum);
            int width = ClientSize.Width * (position - Properties.Minimum) / range;
            e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, width, ClientSize.Height);
            if (Properties.BorderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, appearance.BorderColor != Color.Empty ? appearance.BorderColor : SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (Properties.ShowTitle)
                TextRenderer.DrawText(e.Graphics, GetDisplayText(), appearance.Font ?? Font, ClientRectangle,
                    appearance.ForeColor != Color.Empty ? appearance.ForeColor : ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
