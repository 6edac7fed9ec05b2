using W2475ServerLib;
using INSTRUMENTIFCLib;
namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Contract for one access point to the instrument server's interfaces; members are read-only.
	/// </summary>
	public interface IServerLib
	{
		IFLRDiagnostics IDiag
		{
			get;
		}

		FLRServerClass FLRServerClass
		{
			get;
		}

		IInstrument IInstr
		{
			get;
		}

		IInstrument3 IInstr3
		{
			get;
		}

		IDetector IDetector
		{
			get;
		}

	}
}
