// Stand-in for the console framework's ConsoleToolBar: the system tool bar whose eight button slots
// plug-ins fill; a click calls the slot's delegate, then raises ToolButtonClick.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Talrelor.ACQUITY
{
    public class ConsoleToolBar : ToolStrip
    {
        public enum ToolButton
        {
            Button1,
            Button2,
            Button3,
            Button4,
            Button5,
            Button6,
            Button7,
            Button8
        }

        public delegate void ToolButtonDelegate(object sender, EventArgs e);

        /// <summary>Raised after a button's own delegate.</summary>
        public event EventHandler ToolButtonClick;

        private class Slot
        {
            public ToolStripButton Button;
            public ToolButtonDelegate Delegate;
            public string InstrumentName;
            public int ImageIndex = -1;
        }

        private readonly Dictionary<ToolButton, Slot> slots = new Dictionary<ToolButton, Slot>();
        private readonly ImageList images = new ImageList();

        public ConsoleToolBar()
        {
            // Button images by index: 0 lamp off, 1 lamp on, 2 lamp error.
            foreach (string name in new string[] { "LampOffTool_small.gif", "LampOnTool_small.gif", "LampErrorTool_small.gif" })
                images.Images.Add(ResourceHelper.LoadBitmap("Talrelor.ACQUITY.CommonForms", "Talrelor.ACQUITY.Images." + name, new Point(0, 0)));
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.Top;
        }

        /// <summary>Puts a button named name with the tool tip in the slot (in slot order).</summary>
        public void AddButton(ToolButton toolButton, string toolTip, string name)
        {
            Slot slot;
            if (!slots.TryGetValue(toolButton, out slot))
            {
                slot = new Slot();
                slot.Button = new ToolStripButton();
                slot.Button.Click += delegate { ButtonClicked(slot); };
                slots[toolButton] = slot;
                int index = 0;
                foreach (ToolButton other in slots.Keys)
                {
                    if (other < toolButton)
                        index++;
                }
                Items.Insert(index, slot.Button);
            }
            slot.Button.Name = name;
            slot.Button.ToolTipText = toolTip;
            // Until an image is set the button shows its name after the last '_' (FLR_AutoZero: AutoZero).
            slot.Button.Text = name.Substring(name.LastIndexOf('_') + 1);
            slot.Button.DisplayStyle = slot.ImageIndex < 0 ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
        }

        /// <summary>The delegate a click on the slot calls, with the instrument name as sender.</summary>
        public void SetButtonDelegate(ToolButton toolButton, ToolButtonDelegate handler, string instrumentName)
        {
            Slot slot = slots[toolButton];
            slot.Delegate = handler;
            slot.InstrumentName = instrumentName;
        }

        public void EnableButton(string name, bool enabled)
        {
            Find(name).Button.Enabled = enabled;
        }

        public bool IsButtonEnabled(string name)
        {
            return Find(name).Button.Enabled;
        }

        public void SetButtonImage(string name, int imageIndex)
        {
            Slot slot = Find(name);
            slot.ImageIndex = imageIndex;
            slot.Button.Image = images.Images[imageIndex];
            slot.Button.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        /// <summary>The image index last set, -1 when none.</summary>
        public int GetButtonImage(string name)
        {
            return Find(name).ImageIndex;
        }

        /// <summary>Clicks the button as the user would (nothing happens while it is disabled).</summary>
        public void PerformClick(string name)
        {
            ToolStripButton button = Find(name).Button;
            if (button.Enabled)
                button.PerformClick();
        }

        private Slot Find(string name)
        {
            foreach (Slot slot in slots.Values)
            {
                if (slot.Button.Name == name)
                    return slot;
            }
            throw new ArgumentException("No tool bar button " + name);
        }

        private void ButtonClicked(Slot slot)
        {
            if (slot.Delegate != null)
                slot.Delegate(slot.InstrumentName, EventArgs.Empty);
            if (ToolButtonClick != null)
                ToolButtonClick(this, EventArgs.Empty);
        }
    }
}
