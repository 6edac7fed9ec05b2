// Stand-in for Crownwood.DotNetMagic.Docking (the namespace the plug-in imports): where a docked window sits.
namespace Crownwood.DotNetMagic.Docking
{
    public enum State
    {
        Floating,
        DockTop,
        DockBottom,
        DockLeft,
        DockRight
    }
}
