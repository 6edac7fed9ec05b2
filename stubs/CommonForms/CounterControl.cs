// Stand-in for Talrelor.Controls.CounterControl: a horizontal counter bar that draws Value against
// Minimum..Maximum, with set point and warning point lines, extents and the value as text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Talrelor.ACQUITY;

namespace Talrelor.Controls
{
    public class CounterControl : Control, IConsoleControl, ISupportInitialize
    {
        private readonly ConsoleLook look;
        private double value, minimum, maximum = 100, setPoint = 100, warningPoint = 90;
        private int counterHeight = 20, counterY = 1, decimalPlaces = 1;
        private bool unbounded, showExtents = true, showMaximum = true, showSetPointLine = true;
        private bool showWarningPointLine, showTickMarks, enableWarningPoint;
        private Color backFillColor = Color.White, belowSetFillColor = Color.Green;
        private Color aboveSetPointFillColor = Color.Green, aboveWarningPointFillColor = Color.Red;

        public CounterControl()
        {
            look = new ConsoleLook(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public BackgroundStyleType ConsoleBackStyle { get { return look.BackStyle; } set { look.SetBackStyle(value); Invalidate(); } }
        public FontStyleType ConsoleFontStyle { get { return look.FontStyle; } set { look.SetFontStyle(value); Invalidate(); } }
        public bool Offline { get { return look.Offline; } set { look.Offline = value; Invalidate(); } }
        public bool Exclusive { get { return look.Exclusive; } set { look.Exclusive = value; Invalidate(); } }

        public double Value { get { return value; } set { this.value = value; Invalidate(); } }
        public double Minimum { get { return minimum; } set { minimum = value; Invalidate(); } }
        public double Maximum { get { return maximum; } set { maximum = value; Invalidate(); } }
        public double SetPoint { get { return setPoint; } set { setPoint = value; Invalidate(); } }
        public double WarningPoint { get { return warningPoint; } set { warningPoint = value; Invalidate(); } }
        public int CounterHeight { get { return counterHeight; } set { counterHeight = value; Invalidate(); } }
        public int CounterY { get { return counterY; } set { counterY = value; Invalidate(); } }
        public int DecimalPlaces { get { return decimalPlaces; } set { decimalPlaces = value; Invalidate(); } }

        /// <summary>The end is not known: the bar is hatched and the maximum not shown.</summary>
        public bool Unbounded { get { return unbounded; } set { unbounded = value; Invalidate(); } }
        public bool ShowExtents { get { return showExtents; } set { showExtents = value; Invalidate(); } }
        public bool ShowMaximum { get { return showMaximum; } set { showMaximum = value; Invalidate(); } }
        public bool ShowSetPointLine { get { return showSetPointLine; } set { showSetPointLine = value; Invalidate(); } }
        public bool ShowWarningPointLine { get { return showWarningPointLine; } set { showWarningPointLine = value; Invalidate(); } }
        public bool ShowTickMarks { get { return showTickMarks; } set { showTickMarks = value; Invalidate(); } }
        public bool EnableWarningPoint { get { return enableWarningPoint; } set { enableWarningPoint = value; Invalidate(); } }

        /// <summary>Whether the user may drag the set point along the bar.</summary>
        public bool EnableThumbDragging { get; set; }

        public Color BackFillColor { get { return backFillColor; } set { backFillColor = value; Invalidate(); } }
        public Color BelowSetFillColor { get { return belowSetFillColor; } set { belowSetFillColor = value; Invalidate(); } }
        public Color AboveSetPointFillColor { get { return aboveSetPointFillColor; } set { aboveSetPointFillColor = value; Invalidate(); } }
        public Color AboveWarningPointFillColor { get { return aboveWarningPointFillColor; } set { aboveWarningPointFillColor = value; Invalidate(); } }

        private string Format(double v)
        {
            return v.ToString("F" + Math.Max(0, decimalPlaces), CultureInfo.CurrentCulture);
        }

        private float XOf(Rectangle bar, double v)
        {
            double span = maximum - minimum;
            double f = span > 0 ? (v - minimum) / span : 0;
            f = Math.Max(0, Math.Min(1, f));
            return bar.Left + (float)(f * bar.Width);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            string minText = Format(minimum);
            string maxText = unbounded || !showMaximum ? "" : Format(maximum);
            int left = 2, right = Width - 3;
            if (showExtents)
            {
                left += TextRenderer.MeasureText(minText, Font).Width + 2;
                right -= TextRenderer.MeasureText(maxText, Font).Width + 2;
            }
            Rectangle bar = new Rectangle(left, counterY, Math.Max(1, right - left), Math.Max(1, counterHeight));

            using (SolidBrush back = new SolidBrush(backFillColor))
                g.FillRectangle(back, bar);

            Color fill = belowSetFillColor;
            if (enableWarningPoint && value >= warningPoint)
                fill = aboveWarningPointFillColor;
            else if (value >= setPoint)
                fill = aboveSetPointFillColor;
            if (Offline)
                fill = ConsoleStyles.OfflineColor;
            RectangleF filled = new RectangleF(bar.Left, bar.Top, XOf(bar, value) - bar.Left, bar.Height);
            Brush fillBrush = unbounded ? (Brush)new HatchBrush(HatchStyle.WideUpwardDiagonal, fill, backFillColor) : new SolidBrush(fill);
            using (fillBrush)
                g.FillRectangle(fillBrush, filled);

            if (showTickMarks)
            {
                for (int i = 1; i < 10; i++)
                {
                    float x = bar.Left + bar.Width * i / 10f;
                    g.DrawLine(Pens.Gray, x, bar.Bottom - bar.Height / 4f, x, bar.Bottom);
                }
            }
            if (showSetPointLine && !unbounded)
                g.DrawLine(Pens.Black, XOf(bar, setPoint), bar.Top, XOf(bar, setPoint), bar.Bottom);
            if (showWarningPointLine && enableWarningPoint && !unbounded)
                g.DrawLine(Pens.Red, XOf(bar, warningPoint), bar.Top, XOf(bar, warningPoint), bar.Bottom);
            g.DrawRectangle(Pens.SlateGray, bar);

            TextFormatFlags center = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            string valueText = string.IsNullOrEmpty(Text) ? Format(value) : Text + " " + Format(value);
            TextRenderer.DrawText(g, valueText, Font, bar, ForeColor, center);
            if (showExtents)
            {
                TextRenderer.DrawText(g, minText, Font, new Rectangle(0, bar.Top, bar.Left, bar.Height), ForeColor, center);
                TextRenderer.DrawText(g, maxText, Font, new Rectangle(bar.Right, bar.Top, Width - bar.Right, bar.Height), ForeColor, center);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
