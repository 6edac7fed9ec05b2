// Stand-in for the console framework's ConsoleLabel: a label with console styles, numeric formatting
// of numeric text, word wrap or an ellipsis, and the Offline/Exclusive marks.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ConsoleLabel : Label, IConsoleControl, ISupportInitialize
    {
        public enum NumericFormatEnum
        {
            Fixed,
            General,
            Exponential
        }

        private readonly ConsoleLook look;
        private int decimalPlaces = -1;
        private NumericFormatEnum numericFormat = NumericFormatEnum.Fixed;
        private bool wordWrap = true;

        public ConsoleLabel()
        {
            look = new ConsoleLook(this);
        }

        public BackgroundStyleType ConsoleBackStyle
        {
            get { return look.BackStyle; }
            set { look.SetBackStyle(value); }
        }

        public FontStyleType ConsoleFontStyle
        {
            get { return look.FontStyle; }
            set { look.SetFontStyle(value); }
        }

        public bool Offline
        {
            get { return look.Offline; }
            set { look.Offline = value; Invalidate(); }
        }

        public bool Exclusive
        {
            get { return look.Exclusive; }
            set { look.Exclusive = value; Invalidate(); }
        }

        /// <summary>Decimals shown for numeric text; -1 shows the text as it is.</summary>
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; Invalidate(); }
        }

        public NumericFormatEnum NumericFormat
        {
            get { return numericFormat; }
            set { numericFormat = value; Invalidate(); }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set { wordWrap = value; Invalidate(); }
        }

        /// <summary>
        /// Sets the text; when it does not fit on one line it ends in an ellipsis and the full
        /// text becomes the tool tip.
        /// </summary>
        public string TruncatedText
        {
            get { return Text; }
            set
            {
                Text = value;
                bool fits = TextRenderer.MeasureText(value ?? "", Font).Width <= Width;
                look.ToolTip = fits ? "" : value;
            }
        }

        /// <summary>The text as shown: numeric text formatted by DecimalPlaces and NumericFormat.</summary>
        public string DisplayText
        {
            get
            {
                double number;
                if (decimalPlaces < 0 || !double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    return Text;
                switch (numericFormat)
                {
                    case NumericFormatEnum.Exponential:
                        return number.ToString("E" + decimalPlaces, CultureInfo.CurrentCulture);
                    case NumericFormatEnum.General:
                        return Math.Round(number, Math.Min(decimalPlaces, 15)).ToString("G", CultureInfo.CurrentCulture);
                    default:
                        return number.ToString("F" + decimalPlaces, CultureInfo.CurrentCulture);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                format.Trimming = StringTrimming.Word;
                if (!wordWrap)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                int align = (int)TextAlign;
                // ContentAlignment: bits 0-2 top, 4-6 middle, 8-10 bottom; left, center, right within each.
                format.Alignment = (align & 0x111) != 0 ? StringAlignment.Near : (align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                format.LineAlignment = align < 0x10 ? StringAlignment.Near : align < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                string text = DisplayText;
                if (!wordWrap)
                    text = Ellipsize(e.Graphics, text, ClientSize.Width);
                e.Graphics.DrawString(text, Font, brush, ClientRectangle, format);
            }
        }

        // The text shortened to end in "..." where it is wider than width.
        private string Ellipsize(Graphics g, string text, int width)
        {
            if (string.IsNullOrEmpty(text) || g.MeasureString(text, Font).Width <= width)
                return text;
            int length = text.Length;
            while (length > 0 && g.MeasureString(text.Substring(0, length) + "...", Font).Width > width)
                length--;
            return text.Substring(0, length).TrimEnd() + "...";
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
