// Stand-in for the console framework's ConsoleTextBox: a numeric entry box with a range (an entry
// outside it, or not a number, marks HasError and says the range in the tool tip), console styles
// and the Offline/Exclusive marks. Its text is invariant-culture.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ConsoleTextBox : TextBox, IConsoleControl, ISupportInitialize
    {
        public enum InitializationTypeEnum
        {
            Value,
            InvariantText
        }

        private readonly ConsoleLook look;
        private float value;
        private float minimum;
        private float maximum = 100;
        private int decimalPlaces = -1;
        private string invariantText = "";
        private string toolTip = "";

        public ConsoleTextBox()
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
            set { look.Offline = value; }
        }

        public bool Exclusive
        {
            get { return look.Exclusive; }
            set { look.Exclusive = value; }
        }

        public bool HasError
        {
            get { return look.HasError; }
            set { look.HasError = value; }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? ""; look.ToolTip = toolTip; }
        }

        /// <summary>Which of Value and InvariantText gives the box its first text.</summary>
        public InitializationTypeEnum InitializationType { get; set; }

        /// <summary>Shown as "Off" when the value is 0, and "Off" reads as 0.</summary>
        public bool OffIsZero { get; set; }

        /// <summary>Schema, element and XPath of the method parameter the box edits.</summary>
        public string ValidationSchema { get; set; }
        public string ValidationElement { get; set; }
        public string ValidationXPath { get; set; }

        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; }
        }

        public float Minimum
        {
            get { return minimum; }
            set { minimum = value; Check(); }
        }

        public float Maximum
        {
            get { return maximum; }
            set { maximum = value; Check(); }
        }

        public string InvariantText
        {
            get { return invariantText; }
            set
            {
                invariantText = value ?? "";
                if (InitializationType == InitializationTypeEnum.InvariantText)
                    Text = invariantText;
            }
        }

        /// <summary>The number in the box (the last valid one while the text is not a number).</summary>
        public float Value
        {
            get
            {
                float parsed;
                if (TryParse(Text, out parsed))
                    value = parsed;
                return value;
            }
            set
            {
                this.value = value;
                if (OffIsZero && value == 0)
                    Text = "Off";
                else
                    Text = decimalPlaces >= 0 ? value.ToString("F" + decimalPlaces, CultureInfo.InvariantCulture) : value.ToString(CultureInfo.InvariantCulture);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Check();
        }

        private bool TryParse(string text, out float parsed)
        {
            if (OffIsZero && string.Equals(text, "Off", StringComparison.OrdinalIgnoreCase))
            {
                parsed = 0;
                return true;
            }
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed);
        }

        private void Check()
        {
            float parsed;
            bool valid = TryParse(Text, out parsed) && parsed >= minimum && parsed <= maximum;
            if (look.HasError != !valid)
                look.HasError = !valid;
            string range = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", minimum, maximum);
            look.ToolTip = valid ? toolTip : range;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
