// Stand-in for the console framework's host-facing interfaces: what the console host calls on an
// instrument plug-in (form manager, startup, console arguments) and what the plug-in calls on the
// host's main form (IParentForm).
using System;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>State of an instrument's part of the system startup.</summary>
    public enum StState
    {
        UNSUPPORTED
    }

    /// <summary>The plug-in's forms, navigator nodes, tool bar buttons and system view image.</summary>
    public interface IFormManager
    {
        bool UseLongName { get; set; }
        UserControl ControlPanel { get; }
        UserControl StatusControl { get; }
        InstrumentImage Image { get; }

        void Initialize(string instrumentId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler);
        void SetSystemToolBar(ConsoleToolBar toolBar);
        void RegisterCallbacks(ConsoleTreeView navigatorTree);
        TreeNode GetSubSystemNavigatorNode(string configuration);
        void UpdateSystemGui();
        bool XmlToText(string xmlIn, out string textOut);
    }

    public interface IFormManager2 : IFormManager
    {
    }

    public interface IFormManagerEx
    {
    }

    public interface ILeakDetectors
    {
    }

    public interface IConsoleArguments
    {
        string ConsoleArguments { get; set; }
    }

    /// <summary>The plug-in's startup settings control and log.</summary>
    public interface IStartup
    {
        UserControl EquilControl { get; }
        MessageLog Log { get; set; }
    }

    /// <summary>The plug-in's run of the system startup.</summary>
    public interface IStartupFormManager
    {
        void RestoreSettings();
        void DefaultSettings();
        void DefaultNanoSettings();
        void StoreSettings();
        bool RunStartup();
        void InterruptStartup();
    }

    /// <summary>The host's main (MDI parent) form as the plug-in's forms use it.</summary>
    public interface IParentForm
    {
        /// <summary>While true the form does not repaint (set around swapping child forms).</summary>
        bool FreezePainting { get; set; }
        void SetFormCaption(string caption);
        /// <summary>Sizes the form for a schematic (interactive display) child form.</summary>
        void SetSchematicSize();
    }

    /// <summary>A counter a plug-in shows in the console's system view (the plug-in lends none).</summary>
    public interface ICounterControl
    {
    }

    /// <summary>A parameter control a plug-in lends to the console's system view (the plug-in lends none).</summary>
    public interface IParameterControl
    {
    }
}
