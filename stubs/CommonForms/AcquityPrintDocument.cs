// Stand-in for the console framework's AcquityPrintDocument: a print document of a title, a header
// and the texts and images added to it, laid out down the pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Talrelor.ACQUITY
{
    public class AcquityPrintDocument : PrintDocument
    {
        private class Item
        {
            public string Text;
            public Image Image;
            public bool FitToWidth;
        }

        private readonly string title;
        private readonly string header;
        private readonly List<Item> items = new List<Item>();
        private readonly Font titleFont = new Font("Tahoma", 12F, FontStyle.Bold);
        private readonly Font textFont = new Font("Courier New", 9F);
        private int next;

        public AcquityPrintDocument(string title)
            : this(title, "")
        {
        }

        public AcquityPrintDocument(string title, string header)
        {
            this.title = title ?? "";
            this.header = header ?? "";
            DocumentName = this.title;
        }

        /// <summary>Adds text, one item per line.</summary>
        public void AddText(string text)
        {
            foreach (string line in (text ?? "").Replace("\r\n", "\n").Split('\n'))
                items.Add(new Item { Text = line });
        }

        /// <summary>Adds an image; fitToWidth scales it to the page width, as far as the height left on the page allows.</summary>
        public void AddImage(Image image, bool fitToWidth)
        {
            items.Add(new Item { Image = image, FitToWidth = fitToWidth });
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            next = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics g = e.Graphics;
            // Laid out in points (the margins come in hundredths of an inch): Mono places printed text
            // in points whatever the page unit, and images in the page unit.
            g.PageUnit = GraphicsUnit.Point;
            RectangleF area = e.MarginBounds;
            area = new RectangleF(area.X * 0.72f, area.Y * 0.72f, area.Width * 0.72f, area.Height * 0.72f);
            float y = area.Top;

            if (next == 0)
            {
                g.DrawString(title, titleFont, Brushes.Black, area.Left, y);
                y += titleFont.GetHeight(g) * 1.5f;
                foreach (string line in header.Replace("\r\n", "\n").Split('\n'))
                {
                    g.DrawString(line, textFont, Brushes.Black, area.Left, y);
                    y += textFont.GetHeight(g);
                }
            }

            while (next < items.Count)
            {
                Item item = items[next];
                if (item.Image == null)
                {
                    float h = textFont.GetHeight(g);
                    if (y + h > area.Bottom && y > area.Top)
                        break;
                    g.DrawString(item.Text, textFont, Brushes.Black, area.Left, y);
                    y += h;
                }
                else
                {
                    // Scaled to the page width (fitToWidth) or down to it, and down to the height left on the page.
                    float w = item.Image.Width, h = item.Image.Height;
                    float scale = Math.Min(item.FitToWidth ? area.Width / w : Math.Min(1, area.Width / w), (area.Bottom - y) / h);
                    if (scale <= 0 && y > area.Top)
                        break;
                    g.DrawImage(item.Image, area.Left, y, w * scale, h * scale);
                    y += h * scale;
                }
                next++;
            }
            e.HasMorePages = next < items.Count;
        }
    }
}
