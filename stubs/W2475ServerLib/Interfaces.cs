// Stand-in for the detector's COM server: the interfaces of its interop (W2475ServerLib, INSTRUMENTIFCLib).
using System;
using Talrelor.ACQUITY.Remote;

namespace W2475ServerLib
{
    /// <summary>Diagnostic and control commands of the W2475 server.</summary>
    public interface IFLRDiagnostics
    {
        void VisualID(int seconds);
        void ResetInstrument();
        string GetContext();
        void GetDiagnosticData(out string resultsXml);
        void SetExcitationWavelength(float wavelength, FLRChannel channel);
        void SetEmissionWavelength(float wavelength, FLRChannel channel);
        void SetGain(float gain);
        void SetFilterPosition(FLRFilterPosition position);
        void SetLamp(sbyte on);
        void SetLampHoursThreshold(float lampHoursThreshold);
        void GetLampHistory(out Array installDates, out Array serialNumbers, out Array hours);
        void ChangeLamp(ref string serialNumber, float month, float day, float year);
        void SetSerialNumber(string serialNumber);
        void PerformSampleScan(float startWavelen, float endWavelen, float scanRate, sbyte scanEmission, float staticWavelength, float gain, sbyte isEmissionUnits);
        void PerformZeroScan(float startWavelen, float endWavelen, float scanRate, sbyte scanEmission, float staticWavelength, float gain, sbyte isEmissionUnits);
        void GetScanData(out Array wavelength, out Array values);
        void GetSampleScanResults(out string resultsXml);
        void PerformCalibration();
        void GetCalibrationResults(out string resultsXml);
        void NormalizeUnits();
        void GetNormalizeUnitsResults(out string resultsXml);
        void SetSwitchState(FLRSwitches switchSelection, sbyte on);
        void Autozero();
        void CancelAutoZero();
        void RamanNoiseTest();
        void GetRamanNoiseTestResults(out string resultsXml);
        void AutoOptimizeGain();
        void GetAutoOptimizeGainResults(out string resultsXml);
        void MinimizeInitialization();
        void CalibratePmt();
        void GetPmtCalibrationResults(out string resultsXml);
        void PerformNoiseTest();
        void GetNoiseTestResults(out string resultsXml);
        void PerformDriftTest();
        void GetDriftTestResults(out string resultsXml);
        void ResetNVRam();
        void AlignMirror(sbyte align);
        void SetThermalCompensation(float compensationFactor, sbyte enabled);
        void SetLeakDetectConfig(sbyte enable, int index);
    }
}

namespace INSTRUMENTIFCLib
{
    /// <summary>Instrument interface every server object exposes.</summary>
    public interface IInstrument
    {
        void Identify(string instrumentId, int seconds);
        void GetConfiguration(out string configurationXml);
        void RequestExclusive(string requester, out sbyte granted);
        void ReleaseExclusive();
    }

    public interface IInstrument2 : IInstrument
    {
    }

    public interface IInstrument3 : IInstrument2
    {
    }

    public interface IDetector
    {
    }

    public interface IAutoSampler
    {
    }
}
