// Stand-in for Crownwood.DotNetMagic.Forms (the namespace the plug-in imports): the console's form base.
namespace Crownwood.DotNetMagic.Forms
{
    public class DotNetMagicForm : System.Windows.Forms.Form
    {
    }
}
