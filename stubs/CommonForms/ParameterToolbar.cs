// Stand-in for the console framework's ParameterToolbar: the OK / Cancel / Help bar of a parameter
// dialog; a button sets Tag to "ok", "cancel" or "help" and raises the bar's Click.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ParameterToolbar : UserControl, ISupportInitialize
    {
        public ParameterToolbar()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = FlowDirection.RightToLeft;
            flow.WrapContents = false;
            flow.BackColor = Color.Transparent;
            flow.Controls.Add(MakeButton("?", "help"));
            flow.Controls.Add(MakeButton("Cancel", "cancel"));
            flow.Controls.Add(MakeButton("OK", "ok"));
            Controls.Add(flow);
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 30); }
        }

        private Button MakeButton(string text, string tag)
        {
            Button button = new Button();
            button.Text = text;
            button.Name = tag + "Button";
            button.Size = new Size(56, 24);
            button.CausesValidation = tag != "cancel";
            button.Click += delegate
            {
                Tag = tag;
                OnClick(EventArgs.Empty);
            };
            return button;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
