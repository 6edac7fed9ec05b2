// Stand-in for Crownwood.DotNetMagic.Controls.ButtonWithStyle: a flat button showing an image.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public class ButtonWithStyle : Button
    {
        public ButtonWithStyle()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }
    }
}
