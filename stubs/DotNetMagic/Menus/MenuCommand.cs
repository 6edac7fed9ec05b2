// Stand-in for Crownwood.DotNetMagic.Menus.MenuCommand: one command of a popup menu ("-" is a separator).
using System;

namespace Crownwood.DotNetMagic.Menus
{
    public class MenuCommand
    {
        private string text;
        private bool enabled = true;

        /// <summary>Raised when the command is chosen.</summary>
        public event EventHandler Click;

        /// <summary>Raised just before the menu holding the command shows, so its owner can adjust it.</summary>
        public event EventHandler Update;

        public MenuCommand(string text)
        {
            this.text = text;
        }

        public MenuCommand(string text, EventHandler clickHandler)
        {
            this.text = text;
            if (clickHandler != null)
                Click += clickHandler;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public bool IsSeparator
        {
            get { return text == "-"; }
        }

        public void OnUpdate(EventArgs e)
        {
            if (Update != null)
                Update(this, e);
        }

        public void OnClick(EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }
    }
}
