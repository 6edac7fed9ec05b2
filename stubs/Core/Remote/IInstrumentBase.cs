// Stand-in for the console framework's instrument interfaces: what the console and the plug-in call
// on every remote instrument object.
namespace Talrelor.ACQUITY
{
    public interface IInstrumentBase
    {
        string Name { get; }
        string ProductName { get; set; }
        string StatusXml { get; }
        bool IsOnLine { get; }
        bool IsExclusive { get; }
        bool IsAvailable { get; }
        string RoleName { get; set; }
        void ResetInstrument();
    }

    public interface IInstrumentBase2 : IInstrumentBase
    {
    }
}
