// Stand-in for the console framework's interfaces and enums of remote instrument objects: method
// editor, leak detectors, system role.
namespace Talrelor.ACQUITY
{
    /// <summary>The method editor of an instrument.</summary>
    public interface IEditorManager
    {
        string ProgID { get; }
        string RootXmlElement { get; }
        /// <summary>The instrument type.</summary>
        string ShortName { get; }
    }

    /// <summary>The leak detectors of an instrument.</summary>
    public interface ILeakDetector
    {
        LeakDetectorState State(int index);
        LeakDetectorConfig Config(int index);
        void EnableConfig(bool enable, int index);
    }

    public enum LeakDetectorState
    {
        NotInstalled,
    }

    public enum LeakDetectorConfig
    {
        Disabled,
    }

    public enum SystemRole
    {
        Analytical,
    }
}
