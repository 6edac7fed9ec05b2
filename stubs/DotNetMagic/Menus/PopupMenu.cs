// Stand-in for Crownwood.DotNetMagic.Menus.PopupMenu: a context menu shown from a list of MenuCommands.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Menus
{
    public class PopupMenu
    {
        private readonly List<MenuCommand> menuCommands = new List<MenuCommand>();
        private ContextMenuStrip strip;

        public List<MenuCommand> MenuCommands
        {
            get { return menuCommands; }
        }

        /// <summary>
        /// Raises each command's Update, then shows the commands at the screen point.
        /// </summary>
        public void TrackPopup(Point screenPos)
        {
            if (strip != null)
                strip.Dispose();
            strip = new ContextMenuStrip();
            foreach (MenuCommand command in menuCommands)
            {
                if (command.IsSeparator)
                {
                    strip.Items.Add(new ToolStripSeparator());
                    continue;
                }
                command.OnUpdate(EventArgs.Empty);
                MenuCommand chosen = command;
                ToolStripMenuItem item = new ToolStripMenuItem(command.Text);
                item.Enabled = command.Enabled;
                item.Click += delegate { chosen.OnClick(EventArgs.Empty); };
                strip.Items.Add(item);
            }
            // Returns at once, and the choice arrives only through the command's Click. The
            // library's TrackPopup instead waits for the menu to close and returns the chosen
            // MenuCommand.
            strip.Show(screenPos);
        }
    }
}
