/*
 * Exposes one FLRServerClass instance through several interface views, so callers share a single
 * server object whichever property they use.
 */
namespace Talrelor.ACQUITY
{
    using INSTRUMENTIFCLib;
    using W2475ServerLib;

    public class ServerLibClass : IServerLib
    {
        /// <summary>
        /// Created once per wrapper, and every property returns this same instance, so anything
        /// done through one view acts on the object the others see.
        /// </summary>
        protected W2475ServerLib.FLRServerClass serverClass = new W2475ServerLib.FLRServerClass();

        public const string GUID_CONTROL_PANEL = "81669DC2-18AD-4E0D-B6B2-628BBE9B060C";

        public IFLRDiagnostics IDiag
        {
            get
            {
                return this.serverClass;
            }
        }

        public FLRServerClass FLRServerClass
        {
            get
            {
                return this.serverClass;
            }
        }

        public IInstrument IInstr
        {
            get
            {
                // The as cast yields null instead of throwing when the server object lacks this
                // interface; IInstr3 and IDetector behave the same way, so callers should check
                // for null.
                return this.serverClass as IInstrument;
            }
        }

        public INSTRUMENTIFCLib.IInstrument3 IInstr3
        {
            get
            {
                return this.serverClass as IInstrument3;
            }
        }

        public IDetector IDetector
        {
            get
            {
                return this.serverClass as IDetector;
            }
        }
    }
}
