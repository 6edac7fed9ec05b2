/*
 * Defines the remote contract for an instrument, adding detector-specific state and commands to
 * IInstrumentBase2, along with the enums and the Channel class those members use. Nearly all
 * status values come back as strings, and each of the four channels is read through its own
 * Channel property. Long operations are declared as a bool-returning command beside a
 * Get...Results method that returns an XML string, so a client issues the command and then asks
 * for its results. The OneWay setters return without waiting for the instrument.
 */
using System;
using Talrelor.ACQUITY;

namespace Talrelor.ACQUITY.Remote
{
	/// <summary>
	/// Selects which of the four channels a wavelength setter applies to; the same four channels
	/// are read back through the ChannelA to ChannelD properties.
	/// </summary>
	public enum FLRChannel { ChannelA , ChannelB , ChannelC , ChannelD };
	
	public enum FLRFilterPosition
	{
		None, Order, Erbium, Shutter, Auto
	}
	
	// These values must match the values defined in "I_remote_internal.h"
	public enum FLRSwitches
	{
		/// <summary>
		/// Numbering starts at 1, so Switch2 implicitly takes the value 2.
		/// </summary>
		Switch1 = 1,
		Switch2
	}
	public interface IRemoteFLR : IInstrumentBase2
	{
		string IcsSoftwareVersion{ get; }
		string Checksum{ get; }
		string LampSerialNumber{ get; }
		bool IsInitializing{ get;}
		string StatusState { get; }
		string Function{ get; }
		string FunctionText { get;}
		string Alarm { get; }
		string LedState { get; }
		string Gain { get; set; }
		string DataMode { get;}
		Channel ChannelA { get;}
		Channel ChannelB { get;}
		Channel ChannelC { get;}
		Channel ChannelD { get;}
		string LampState { get; }
		string LampHours { get;}
		string LampHoursThreshold { get;}
		string LampTotalIgnitions { get; }
		string LampGoodIgnitions { get; }
		bool Switch1On { get; }
		bool Switch2On { get; }
		bool RemoteInputOn { get; }
		bool LampInputOn { get; }
		bool ChartMarkInputOn { get; }
		bool AutoZeroInputOn { get; }
		string AutoZeroOffsetChannelA { get;}
		string AutoZeroOffsetChannelB { get; }
		string AutoZeroOffsetChannelC { get; }
		string AutoZeroOffsetChannelD { get; }
		string Ratio { get; }
		string Resolution { get;}
		string Reference { get;}
		string Sample { get; }
		string FilterPositionText{ get; }
		FLRFilterPosition FilterPosition{ get; set; }
		float TemperatureCompensationFactor { get; }
		bool IsTemperatureCompensationEnabled { get; }
		bool OverrideSaturationDropEnabled {get; set;}
		string SignalUnits { get; }

	/// <summary>
	/// OneWay makes remoting send this call without waiting for a reply, so the caller gets no
	/// return value and no error back from the server side.
	/// </summary>
	[System.Runtime.Remoting.Messaging.OneWay]
		void SetExcitationWavelength( float wavelength, FLRChannel channel);
	[System.Runtime.Remoting.Messaging.OneWay]
		void SetEmissionWavelength( float wavelength, FLRChannel channel);
	[System.Runtime.Remoting.Messaging.OneWay]
		void SetLamp( bool  bOn );
	[System.Runtime.Remoting.Messaging.OneWay]
		void SetLampHoursThreshold( float lampHoursThreshold);
		bool GetLampHistory( out string[] installDates,out string[] serialNumbers,out string[] hours);
		/// <summary>
		/// The install date is passed as three separate float parts: month, day and year.
		/// </summary>
		bool ChangeLamp(string serialNumber, float month, float day, float year);
		bool SetSerialNumber(string serialNumber);
		bool PerformSampleScan(float startWaveLen, float endWavelen, float scanRate, bool scanEmission, float staticWavelength, float gain,  bool isEmissionUnits);
		bool PerformZeroScan(float startWaveLen, float endWavelen, float scanRate, bool scanEmission, float staticWavelength, float gain,  bool isEmissionUnits);
		/// <summary>
		/// Wavelengths and absorbance values come back as two separate arrays.
		/// </summary>
		bool GetScanData( out float[] wavelength, out float[] absorbance);
		void GetSampleScanResults(out string resultsXml);
		bool PerformCalibration();
		void GetCalibrationResults( out string resultsXml);
		bool NormalizeUnits();
		void GetNormalizeUnitsResults(out string resultsXml);
		void SetSwitchState(FLRSwitches switchSelection, bool state);
		bool AutoZero();
		bool CancelAutoZero();
		bool RamanNoiseTest();
		bool AutoOptimizeGain();
		void GetAutoOptimizeGainResults(out string resultsXml);
		bool MinimizeInitialization();
		void GetRamanNoiseTestResults(out string resultsXml);
		bool CalibratePmt();
		void GetPmtCalibrationResults(out string resultsXml);
		bool PerformNoiseTest();
		void GetNoiseTestResults( out string resultsXml);
		bool PerformDriftTest();
		void GetDriftTestResults(out string resultsXml);
		bool ResetNvRam();
		bool AlignMirror(bool align);
		/// <summary>
		/// Both compensation settings change through this one call, because the
		/// TemperatureCompensationFactor and IsTemperatureCompensationEnabled properties have only
		/// getters.
		/// </summary>
		bool SetThermalCompensation(float compensationFactor, bool enabled);
	}

	// This needs to match the mode strings in the instrument.
	public enum Mode {
		singleChannel, doubleChannel, tripleChannel, quadrupleChannel, threeDScan
	};

	/// <summary>
	/// Channel is Serializable and not derived from MarshalByRefObject, so remoting passes it by
	/// value and the client works on a copy.
	/// </summary>
	[Serializable]
		public class Channel
	{
		public String emission;
		public String emissionWavelength;
		public String excitationWavelength;
		public String timeConstant;
		public String referenceEnergy;

		/// <summary>
		/// Every field starts as an empty string rather than null.
		/// </summary>
		public Channel()
		{
			emission = String.Empty;
			emissionWavelength = String.Empty;
			excitationWavelength = String.Empty;
			timeConstant = String.Empty;
			referenceEnergy = String.Empty;
		}
	}
}
