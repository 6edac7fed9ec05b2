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

        /// <summary>Adds an image; fitToWidth scales it to the page width.</summary>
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
            RectangleF area = e.MarginBounds;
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
                    g.DrawString(item.Text, textFont, Brushes.Black, new RectangleF(area.Left, y, area.Width, h));
                    y += h;
                }
                else
                {
                    float w = item.Image.Width, h = item.Image.Height;
                    if (item.FitToWidth || w > area.Width)
                    {
                        h = h * area.Width / w;
                        w = area.Width;
                    }
                    if (y + h > area.Bottom && y > area.Top)
                        break;
                    g.DrawImage(item.Image, area.Left, y, w, h);
                    y += h;
                }
                next++;
            }
            e.HasMorePages = next < items.Count;
        }
    }
}
