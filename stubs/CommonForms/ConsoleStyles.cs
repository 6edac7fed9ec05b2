// Stand-in for the console framework's styles: background and font style types, their colours and
// fonts (ConsoleStyles, ConsoleFontDef), and region helpers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public enum BackgroundStyleType
    {
        Default,
        Console,
        Content,
        DataPanel,
        Gradient,
        Header,
        MaintenanceTabs,
        Mimic,
        StatusPanel,
        Technical
    }

    public enum FontStyleType
    {
        Default,
        BoldBanner,
        BoldBigLabel,
        Button,
        ConsoleShort,
        ContentError,
        ContentHighlight,
        ContentNormal,
        DataHeader,
        DataTitle,
        IdleShort,
        InputData,
        Label,
        LabelStatus,
        LabelTitle,
        TechnicalStandard
    }

    public static class ConsoleStyles
    {
        /// <summary>Back colour of a control whose instrument another user holds exclusively.</summary>
        public static readonly Color ExclusiveColor = Color.FromArgb(255, 226, 170);
        /// <summary>Text colour of a control whose instrument is offline.</summary>
        public static readonly Color OfflineColor = Color.Gray;
        /// <summary>Back colour of an input control holding an invalid entry.</summary>
        public static readonly Color ErrorColor = Color.FromArgb(255, 200, 200);

        private static readonly Dictionary<FontStyleType, Font> fonts = new Dictionary<FontStyleType, Font>();
        private static ToolTip toolTip;

        public static Color GetColor(BackgroundStyleType style)
        {
            switch (style)
            {
                case BackgroundStyleType.Console:
                case BackgroundStyleType.Content:
                case BackgroundStyleType.StatusPanel:
                case BackgroundStyleType.MaintenanceTabs:
                    return Color.FromArgb(226, 234, 243);
                case BackgroundStyleType.DataPanel:
                case BackgroundStyleType.Mimic:
                    return Color.White;
                case BackgroundStyleType.Header:
                    return Color.FromArgb(176, 196, 222);
                default:
                    return Color.FromArgb(213, 223, 238);
            }
        }

        public static Font GetFont(FontStyleType style)
        {
            lock (fonts)
            {
                Font font;
                if (!fonts.TryGetValue(style, out font))
                {
                    switch (style)
                    {
                        case FontStyleType.BoldBanner: font = new Font("Tahoma", 12F, FontStyle.Bold); break;
                        case FontStyleType.BoldBigLabel:
                        case FontStyleType.LabelTitle: font = new Font("Tahoma", 9.75F, FontStyle.Bold); break;
                        case FontStyleType.Button:
                        case FontStyleType.ContentError:
                        case FontStyleType.ContentHighlight:
                        case FontStyleType.DataHeader:
                        case FontStyleType.IdleShort:
                        case FontStyleType.Label:
                        case FontStyleType.LabelStatus: font = new Font("Tahoma", 8.25F, FontStyle.Bold); break;
                        case FontStyleType.ConsoleShort:
                        case FontStyleType.ContentNormal: font = new Font("Trebuchet MS", 8.25F); break;
                        default: font = new Font("Tahoma", 8.25F); break;
                    }
                    fonts[style] = font;
                }
                return font;
            }
        }

        public static Color GetFontColor(FontStyleType style)
        {
            switch (style)
            {
                case FontStyleType.ContentError:
                case FontStyleType.IdleShort: return Color.Red;
                case FontStyleType.Button: return Color.Black;
                case FontStyleType.DataHeader:
                case FontStyleType.DataTitle: return Color.SlateGray;
                case FontStyleType.Label: return Color.FromArgb(80, 95, 110);
                default: return Color.Navy;
            }
        }

        /// <summary>
        /// Gives the control the colour of the style; a console control takes the style itself.
        /// </summary>
        public static void ChangeBackground(Control control, BackgroundStyleType style)
        {
            IConsoleControl consoleControl = control as IConsoleControl;
            if (consoleControl != null)
                consoleControl.ConsoleBackStyle = style;
            else
                control.BackColor = GetColor(style);
        }

        /// <summary>
        /// The region of the bitmap's pixels that are not of the colour (exclude true) or that
        /// are of it (exclude false), one rectangle per horizontal run.
        /// </summary>
        public static Region GetRegion(Bitmap bitmap, Color color, bool exclude)
        {
            Region region = new Region(Rectangle.Empty);
            int argb = color.ToArgb();
            for (int y = 0; y < bitmap.Height; y++)
            {
                int start = -1;
                for (int x = 0; x <= bitmap.Width; x++)
                {
                    bool inside = x < bitmap.Width && ((bitmap.GetPixel(x, y).ToArgb() == argb) != exclude);
                    if (inside && start < 0)
                        start = x;
                    else if (!inside && start >= 0)
                    {
                        region.Union(new Rectangle(start, y, x - start, 1));
                        start = -1;
                    }
                }
            }
            return region;
        }

        /// <summary>Clips the control to its bounds with rounded corners.</summary>
        public static void MakeRoundedCorners(Control control)
        {
            int w = control.Width, h = control.Height, d = Math.Min(16, Math.Min(w, h));
            if (d <= 0)
                return;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(w - d, 0, d, d, 270, 90);
                path.AddArc(w - d, h - d, d, d, 0, 90);
                path.AddArc(0, h - d, d, d, 90, 90);
                path.CloseFigure();
                control.Region = new Region(path);
            }
        }

        /// <summary>Shows (or, for an empty text, removes) the tool tip of a control.</summary>
        internal static void SetToolTip(Control control, string text)
        {
            if (toolTip == null)
            {
                if (string.IsNullOrEmpty(text))
                    return;
                toolTip = new ToolTip();
                toolTip.ShowAlways = true;
            }
            toolTip.SetToolTip(control, string.IsNullOrEmpty(text) ? null : text);
        }
    }

    /// <summary>Reads the font sizes and styles that resources give as text.</summary>
    public static class ConsoleFontDef
    {
        public static float GetFontSize(string size)
        {
            float value;
            if (float.TryParse(size, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0)
                return value;
            return 8.25F;
        }

        /// <summary>A style such as "Bold" or "Bold, Italic"; Regular when not a style.</summary>
        public static FontStyle GetFontStyle(string style)
        {
            try
            {
                return (FontStyle)Enum.Parse(typeof(FontStyle), style, true);
            }
            catch (Exception)
            {
                return FontStyle.Regular;
            }
        }
    }
}
