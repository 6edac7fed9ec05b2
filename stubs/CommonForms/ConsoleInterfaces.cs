// Stand-in for the console framework's host-facing interfaces: what the console host calls on an
// instrument plug-in (form manager, startup, leak detectors, console arguments) and what the
// plug-in calls on the host's main form (IParentForm).
using System;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Menus;

namespace Talrelor.ACQUITY
{
    /// <summary>State of an instrument's part of the system startup.</summary>
    public enum StState
    {
        UNSUPPORTED,
        IDLE,
        RUNNING,
        COMPLETE,
        FAILED
    }

    /// <summary>The plug-in's forms, navigator nodes, tool bar buttons and system view image.</summary>
    public interface IFormManager
    {
        string TopFormNodeName { get; }
        bool UseLongName { get; set; }
        string[] AdditionalForms { get; }
        UserControl ControlPanel { get; }
        UserControl StatusControl { get; }
        InstrumentImage Image { get; }
        IInstrumentBase Instrument { get; }
        string InstrumentId { get; }

        void Initialize(string instrumentId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler);
        void SetSystemToolBar(ConsoleToolBar toolBar);
        void SetSystemMenu(MenuControl systemMenu);
        void RegisterCallbacks(ConsoleTreeView navigatorTree);
        TreeNode GetSubSystemNavigatorNode(string configuration);
        void LoadForms();
        void ShowForm(string formName);
        void UpdateSystemGui();
        bool XmlToText(string xmlIn, out string textOut);
    }

    public interface IFormManager2 : IFormManager
    {
        ICounterControl[] CounterControls { get; }
        IParameterControl FlowControl { get; }
        Panel ControlPanelViewPort(int height, int width);
    }

    public interface IFormManagerEx
    {
        bool ShowInConsole { get; set; }
    }

    public interface ILeakDetectors
    {
        LeakDetectorUserControl[] LeakDetControls { get; }
    }

    public interface IConsoleArguments
    {
        string ConsoleArguments { get; set; }
    }

    /// <summary>The plug-in's startup settings controls and parameters.</summary>
    public interface IStartup
    {
        UserControl EquilControl { get; }
        UserControl PrimeControl { get; }
        UserControl CharacterizeControl { get; }
        MessageLog Log { get; set; }
        XmlDocument doc { get; }

        void LoadSettings();
        string Get(string parameter);
        void Set(string parameter, string value);
        void UpdateData(bool readFromForms);
        bool Validate(out string msg);
    }

    /// <summary>The plug-in's run of the system startup.</summary>
    public interface IStartupFormManager
    {
        string Settings { get; set; }
        int StartupStage { get; set; }
        StState StartupState { get; }

        void RestoreSettings();
        void DefaultSettings();
        void DefaultNanoSettings();
        void StoreSettings();
        bool RunStartup();
        bool AdvanceStartup();
        void InterruptStartup();
        bool LogResult(string functionName, string instrumentName, string context);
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

    /// <summary>A counter a plug-in shows in the console's system view.</summary>
    public interface ICounterControl
    {
        string Title { get; }
        Talrelor.Controls.CounterControl Counter { get; }
        void UpdateCounter();
    }

    /// <summary>A parameter control (such as flow) a plug-in lends to the console's system view.</summary>
    public interface IParameterControl
    {
        UserControl Control { get; }
        void Apply();
    }
}
