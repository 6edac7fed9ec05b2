namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Accessors a remote detector wrapper uses to reach the diagnostics DLL and the instrument COM
    /// interfaces. Each is a read-only property, so the implementing class decides whether a call
    /// returns a shared or a fresh object.
    /// </summary>
    public interface IServerLib
    {
  		/// <summary>
		/// DLL FLRDiagnostics interface exposed
		/// </summary>
		W2475ServerLib.IFLRDiagnostics IDiag
		{
			get;
		}

        /// <summary>
        /// DLL FLRServerClass object
        /// </summary>
        W2475ServerLib.FLRServerClass FLRServerClass
        {
            get;
        }

		/// <summary>
		/// InstrumentIFC IInstrument interface exposed
		/// </summary>
		INSTRUMENTIFCLib.IInstrument IInstr
		{
			get;
		}

        /// <summary>
        /// InstrumentIFC IInstrument3 interface exposed
        /// </summary>
        INSTRUMENTIFCLib.IInstrument3 IInstr3
        {
            get;
        }

		/// <summary>
		/// InstrumentIFC IDetector interface exposed
		/// </summary>
		INSTRUMENTIFCLib.IDetector IDetector
		{
			get;
		}
    }
}
