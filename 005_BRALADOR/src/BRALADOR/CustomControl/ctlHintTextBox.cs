/*
 * A TextBox that shows a gray hint while it is empty and unfocused. _showingHint marks when Text
 * holds the hint, so GetText returns "" during that time. Gaining focus clears the hint and
 * restores DefaultColor, and losing focus puts the hint back if nothing was typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRALADOR.CustomControl
{
    /// <summary>
    /// 비어 있을 때 안내 문구(PlaceHolderText)를 회색으로 보여 주는 입력칸
    /// </summary>
    public class ctlHintTextBox : TextBox
    {
        private string _placeHolderText = "";
        /// <summary>
        /// This flag is needed because Text alone cannot tell the hint apart from typed text that
        /// happens to equal it.
        /// </summary>
        private bool _showingHint;

        // 실제 입력 글자색
        public Color DefaultColor { get; set; } = Color.Black;

        private readonly Color HintColor = Color.Gray;

        public string PlaceHolderText
        {
            get => _placeHolderText;
            // Setting the hint calls ShowHint, which acts only while unfocused and empty or
            // already hinting, so a new hint replaces one that is showing.
            set { _placeHolderText = value; ShowHint(); }
        }

        /// <summary>
        /// 입력된 글자 (안내 문구만 보이면 "")
        /// </summary>
        public string GetText()
        {
            return _showingHint ? "" : Text;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (_showingHint)
            {
                _showingHint = false;
                Text = "";
                ForeColor = DefaultColor;
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ShowHint();
        }

        private void ShowHint()
        {
            // An empty PlaceHolderText shows nothing, and the _showingHint test lets a showing
            // hint be replaced.
            if (!Focused && (Text == "" || _showingHint) && _placeHolderText != "")
            {
                _showingHint = true;
                Text = _placeHolderText;
                ForeColor = HintColor;
            }
        }
    }
}
