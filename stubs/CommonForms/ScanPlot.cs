// Stand-in for the console framework's ScanPlot: a line plot of data sets ("grobs") whose x/y points
// are appended as a scan delivers them, drawn with axes, tick labels and titles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ScanPlot : UserControl
    {
        private class Grob
        {
            public string Id, Name, Title;
            public float XStart, XEnd;
            public readonly List<PointF> Points = new List<PointF>();
        }

        private readonly List<Grob> grobs = new List<Grob>();
        private readonly Color[] pens = { Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue, Color.Blue };

        public ScanPlot()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        // Colours of the data sets, in the order they were added.
        public Color PenDataLine1 { get { return pens[0]; } set { pens[0] = value; Invalidate(); } }
        public Color PenDataLine2 { get { return pens[1]; } set { pens[1] = value; Invalidate(); } }
        public Color PenDataLine3 { get { return pens[2]; } set { pens[2] = value; Invalidate(); } }
        public Color PenDataLine4 { get { return pens[3]; } set { pens[3] = value; Invalidate(); } }
        public Color PenDataLine5 { get { return pens[4]; } set { pens[4] = value; Invalidate(); } }
        public Color PenDataLine6 { get { return pens[5]; } set { pens[5] = value; Invalidate(); } }
        public Color PenDataLine7 { get { return pens[6]; } set { pens[6] = value; Invalidate(); } }
        public Color PenDataLine8 { get { return pens[7]; } set { pens[7] = value; Invalidate(); } }
        public Color PenDataLine9 { get { return pens[8]; } set { pens[8] = value; Invalidate(); } }
        public Color PenDataLine10 { get { return pens[9]; } set { pens[9] = value; Invalidate(); } }

        /// <summary>"None" draws no grid; any other style draws dotted grid lines at the ticks.</summary>
        public string GridLineStyle { get; set; }
        public bool GridLinesPerMinorTick { get; set; }
        public string PlotLabel { get; set; }

        // Settings of the plot's hosting (tool tips, property page, stored layout, session); kept as given.
        public int HoverTimePause { get; set; }
        public int HoverTimeStart { get; set; }
        public string InitialXml { get; set; }
        public bool InWindowForm { get; set; }
        public string PlotId { get; set; }
        public string PlotImagePath { get; set; }
        public object PropPage { get; set; }
        public string SelectedGrobId { get; set; }
        public string SessionId { get; set; }
        public bool StoreDrawDefInIso { get; set; }
        public bool UseScrollBars { get; set; }
        public string VisibleChromatogramsXml { get; set; }

        /// <summary>Removes every data set.</summary>
        public void InitializePlot()
        {
            grobs.Clear();
            Invalidate();
        }

        /// <summary>Adds (or replaces) a data set plotted over xStart..xEnd.</summary>
        public void AddGrob(string id, string name, string title, float xStart, float xEnd)
        {
            grobs.RemoveAll(g => g.Id == id);
            grobs.Add(new Grob { Id = id, Name = name, Title = title, XStart = xStart, XEnd = xEnd });
            Invalidate();
        }

        public void AppendPlotdata(string id, float[] x, float[] y)
        {
            Grob grob = Find(id);
            if (grob == null)
                return;
            for (int i = 0; i < x.Length && i < y.Length; i++)
                grob.Points.Add(new PointF(x[i], y[i]));
            Invalidate();
        }

        /// <summary>Removes the points of a data set; the set stays.</summary>
        public void ClearData(string id)
        {
            Grob grob = Find(id);
            if (grob != null)
                grob.Points.Clear();
            Invalidate();
        }

        /// <summary>The plot as a bitmap of the control's size.</summary>
        public Bitmap GetImage()
        {
            Bitmap image = new Bitmap(Math.Max(Width, 100), Math.Max(Height, 80));
            using (Graphics g = Graphics.FromImage(image))
                Draw(g, new Rectangle(Point.Empty, image.Size));
            return image;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        private Grob Find(string id)
        {
            return grobs.Find(g => g.Id == id);
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Ranges: x over the data sets' ranges and points, y over the points.
            float xMin = float.MaxValue, xMax = float.MinValue, yMin = float.MaxValue, yMax = float.MinValue;
            foreach (Grob grob in grobs)
            {
                xMin = Math.Min(xMin, Math.Min(grob.XStart, grob.XEnd));
                xMax = Math.Max(xMax, Math.Max(grob.XStart, grob.XEnd));
                foreach (PointF p in grob.Points)
                {
                    xMin = Math.Min(xMin, p.X);
                    xMax = Math.Max(xMax, p.X);
                    yMin = Math.Min(yMin, p.Y);
                    yMax = Math.Max(yMax, p.Y);
                }
            }
            if (xMin > xMax) { xMin = 0; xMax = 1; }
            if (yMin > yMax) { yMin = 0; yMax = 1; }
            if (xMax - xMin < 1e-6f) xMax = xMin + 1;
            float yPad = Math.Max((yMax - yMin) * 0.05f, 1e-6f);
            yMin -= yPad;
            yMax += yPad;

            string yTitle = grobs.Count > 0 ? grobs[grobs.Count - 1].Title : "";
            Rectangle plot = new Rectangle(bounds.Left + 60, bounds.Top + 20, bounds.Width - 75, bounds.Height - 55);
            if (plot.Width < 10 || plot.Height < 10)
                return;

            Func<float, float> px = x => plot.Left + (x - xMin) / (xMax - xMin) * plot.Width;
            Func<float, float> py = y => plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height;

            bool grid = !string.IsNullOrEmpty(GridLineStyle) && GridLineStyle != "None";
            using (Pen gridPen = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            {
                foreach (float x in Ticks(xMin, xMax, plot.Width / 70))
                {
                    g.DrawLine(Pens.Black, px(x), plot.Bottom, px(x), plot.Bottom + 4);
                    if (grid)
                        g.DrawLine(gridPen, px(x), plot.Top, px(x), plot.Bottom);
                    string label = x.ToString("G5", CultureInfo.CurrentCulture);
                    SizeF size = g.MeasureString(label, Font);
                    g.DrawString(label, Font, Brushes.Black, px(x) - size.Width / 2, plot.Bottom + 5);
                }
                foreach (float y in Ticks(yMin, yMax, plot.Height / 30))
                {
                    g.DrawLine(Pens.Black, plot.Left - 4, py(y), plot.Left, py(y));
                    if (grid)
                        g.DrawLine(gridPen, plot.Left, py(y), plot.Right, py(y));
                    string label = y.ToString("G4", CultureInfo.CurrentCulture);
                    SizeF size = g.MeasureString(label, Font);
                    g.DrawString(label, Font, Brushes.Black, plot.Left - 5 - size.Width, py(y) - size.Height / 2);
                }
            }
            g.DrawRectangle(Pens.Black, plot);
            g.DrawString(yTitle, Font, Brushes.Black, plot.Left, bounds.Top + 3);
            if (!string.IsNullOrEmpty(PlotLabel))
            {
                SizeF size = g.MeasureString(PlotLabel, Font);
                g.DrawString(PlotLabel, Font, Brushes.Black, plot.Right - size.Width, bounds.Top + 3);
            }

            g.SetClip(plot);
            for (int i = 0; i < grobs.Count; i++)
            {
                List<PointF> points = grobs[i].Points;
                if (points.Count < 2)
                    continue;
                PointF[] line = new PointF[points.Count];
                for (int j = 0; j < line.Length; j++)
                    line[j] = new PointF(px(points[j].X), py(points[j].Y));
                using (Pen pen = new Pen(pens[i % pens.Length], 1.5f))
                    g.DrawLines(pen, line);
            }
            g.ResetClip();
        }

        /// <summary>Round tick values (1, 2 or 5 times a power of ten apart) within min..max, about count of them.</summary>
        private static List<float> Ticks(float min, float max, int count)
        {
            List<float> ticks = new List<float>();
            double raw = (max - min) / Math.Max(count, 2);
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double r = raw / magnitude;
            double step = magnitude * (r < 1.5 ? 1 : r < 3 ? 2 : r < 7 ? 5 : 10);
            for (double t = Math.Ceiling(min / step) * step; t <= max; t += step)
                ticks.Add((float)t);
            return ticks;
        }
    }
}
