// Stand-in for Crownwood.DotNetMagic.Menus.MenuControl: the console's menu bar, handed to plug-ins.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Menus
{
    public class MenuControl : MenuStrip
    {
    }
}
