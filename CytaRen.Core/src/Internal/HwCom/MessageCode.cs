namespace CytaRen.Core.Internal.HwCom
{
  /// <summary>
  /// Codes are unique only within their category, so the same value means different requests in
  /// different categories. Only the low six bits go on the wire, because higher bits mark ack and
  /// failure.
  /// </summary>
  internal static class MessageCode
  {
    // Message Category: CommunicationGeneral
    internal const byte VersionRequest = 0x01; // Version request, which is interpreted in firmwares +V2.0.0.0 as a helpful message for the initial connection establishment. In addition version information string and build date for Hardware and CCs
    /// <summary>
    /// Deprecated.
    /// </summary>
    internal const byte GetConnectedHwRequest = 0x02;	// Request for a listing of all active Flexgates. Not used for hardware diagnostic purposes and intended to determine (vader.exe). Deprecated
    internal const byte LockHw = 0x05; // Request for establishing exclusive access to the hardware services. Deprecated
    internal const byte UnlockHw = 0x06; // Request for releasing previously established exclusive access to the hardware services. Deprecated
    internal const byte GetNicConfig = 0x0C; // Request for HW TCP parameters
    /// <summary>
    /// The name says NIC configuration, but the comment describes formatting. The code value alone
    /// is what the device reads.
    /// </summary>
    internal const byte SetNicConfig = 0x0D; // Request to format HW file system
    internal const byte GetDeviceName = 0x0E; // Request to get the Flexgate alias chosen by the user for the identification of the Flexgate
    internal const byte SetDeviceName = 0x0F; // Request to set the Flexgate alias chosen by the user for the identification of the Flexgate
    internal const byte GetWakeupSleepConfig = 0x10; // Request to get wakeup settings for CAN and FlexRay
    internal const byte SetWakeupSleepConfig = 0x11; // Request to set wakeup settings for CAN and FlexRay
    internal const byte GetTerminationConfig = 0x12; // Request to get termination settings for CAN and FlexRay
    internal const byte SetTerminationConfig = 0x13; // Request to set termination settings for CAN and FlexRay
    internal const byte GetSwSleepConfig = 0x14; // Request to get software sleep settings for CAN and FlexRay
    internal const byte SetSwSleepConfig = 0x15; // Request to set software sleep settings for CAN and FlexRay

    // Message Category: HwInit
    internal const byte Download = 0x01; // sends Firmware, aka system data file
    internal const byte DownloadFpga = 0x02; // sends FPGA configuration data
    /// <summary>
    /// Written in decimal. 16 is 0x10.
    /// </summary>
    internal const byte Erase = 16; // Erase a Firmware or Fpga flash area

    // Message Category: HwInfo
    internal const byte GetHwConfig = 0x01; // Request for overall general hardware parameters (versions, ids,...)
    /// <summary>
    /// The reply holds 24 data bytes. ReadLicenseKeyRequest decodes it.
    /// </summary>
    internal const byte GetLicenseConfig = 0x03; // Request encrypted Flexcard license (package)
    internal const byte GetSwConfig = 0x05; // Request firmware-configured applicationtype (laogic application OR cc's) and application restart options
    internal const byte GetFpgaConfig = 0x06; // Request all fpga-configurations (everything about controllers, baud, topology) for selecting a specific fpga-configuration and in preparation for download into fpga
    internal const byte GetFpgaImages = 0x07; // Request hardware for user accessible configuration descriptions. Not yet used (4.7.1.3 SubIds xcl, and extensions)
    /// <summary>
    /// 0x12 and 0x13 fit within the six-bit code mask.
    /// </summary>
    internal const byte SetActiveApplication = 0x12; // Request to set Software application
    internal const byte GetActiveApplication = 0x13; // Request to get Software application

    // Message Category: CpuControl
    internal const byte CpuRun = 0x01; // Request for starting operation of the hardware
    internal const byte CpuStop = 0x02; // Request for stopping operation of the hardware
    /// <summary>
    /// Sent by CpuResetRequest.
    /// </summary>
    internal const byte CpuReset = 0x03; // Request for restarting operation of the hardware

    // Message Category: ApplicationGeneral
    internal const byte Ping = 0x01; // PING request to check if Flexcard is up and running
    internal const byte AppStart = 0x02; // Send app start
    internal const byte AppStop = 0x03; // Send app stop
    /// <summary>
    /// Obsolete.
    /// </summary>
    internal const byte StatusRequest = 0x07; // Status request. OBSOLETE

    // category 129 - Streaming and Logging request - Streaming and Logging messages

    internal const byte StreamStart = 0x01; // Start streaming sent by Client
    internal const byte StreamStop = 0x02; // Stop streaming sent by Client
    internal const byte Stream = 0x03; // Streaming (stream data)

    // Category 130 - Busmessage Transmiss - Generic busmessages open protocol simulation messages

    internal const byte ChangeSignal = 0x01; // set signal values request to node simulation API
    internal const byte ChangePdu = 0x02; // set PDU request to node simulation API
    internal const byte ChangeMessage = 0x03; // set frame value request to node simulation API
    internal const byte ChangeControl = 0x04; // set changes control request to node simulation API

    // Category 131 - Flexrbs - FlexRay RBS messages

    internal const byte FlexRbsStatus = 0x01; // FlexRbsStatus message
    internal const byte RbsManipulation = 0x02; // RbsManipulation message
    internal const byte FlexRbsEcuControl = 0x03; // FlexRbsEcuControl message
    internal const byte FlexRbsEcuFullControl = 0x04; // FlexRbsEcuFullControl message
    internal const byte TimestampRequest = 0x05; // TimestampRequest message
    internal const byte VersionStringRequest = 0x06; // VersionStringRequest message
    internal const byte GetRbsManipulationActive = 0x07; // Request to get information if RBS manipulation is active
    internal const byte StartRbsManipulation = 0x08; // Request to start RBS manipulation
    internal const byte StartRbsManipulationCyclic = 0x09; // Request to start cyclic RBS manipulation
    /// <summary>
    /// Despite its name, this code is described as resuming manipulation.
    /// </summary>
    internal const byte StopRbsManipulation = 0x0A; // Request to resume RBS manipulation
    internal const byte SaveRbsManipulation = 0x0B; // Request to save RBS manipulation
    internal const byte DeleteRbsManipulation = 0x0C; // Request to delete current RBS manipulation
    internal const byte SetValue = 0x0D; // Request to set specific RBS manipulation values
    internal const byte GetValue = 0x0E; // Request to get specific RBS manipulation values
    internal const byte GetRbsChannelsInfo = 0x0F; // Request to get RBS channel info

    // Category 132 - Analyzer - Analyzer messages
    internal const byte AnalyzerConfigureChannel = 0x01; // Configure Channel
    internal const byte AnalyzerConfigureFilter = 0x02; // Configure Filter
    internal const byte AnalyzerResetAllFilters = 0x03; // Reset all filters
    internal const byte AnalyzerStart = 0x04; // Start analyzer for selected channel
    internal const byte AnalyzerStop = 0x05; // Stop analyzer for selected channel
    internal const byte AnalyzerSendMessage = 0x06; // Send message
    internal const byte AnalyzerReceiveMessages = 0x07; // Receive messages
    internal const byte AnalyzerVersion = 0x08; // Version
    internal const byte AnalyzerConfigure = 0x09; // Change logging configuration
    internal const byte AnalyzerStartChannel = 0x0A; // Start logging
    internal const byte AnalyzerStopChannel = 0x0B; // Stop logging
    internal const byte AnalyzerReceiveContainer = 0x0C; // Receive container
    internal const byte AnalyzerSendContainer = 0x0D; // Send container
    internal const byte AnalyzerPersistenceControl = 0x0E; // Persistence control messages
    internal const byte AnalyzerPtpTimeSync = 0x0F; // Ptp time synchonization
    /// <summary>
    /// 0x10 is skipped in this list.
    /// </summary>
    internal const byte AnalyzerConfigureLogging = 0x11; // Configure data logging

    // Category 133 - Logging
    internal const byte LoggerLoggingStartAll = 0x01; // Start Logging (all channels) request
    internal const byte LoggerLoggingStopAll = 0x02; // Stop Logging (all channels) request
    internal const byte LoggerGetLoggingActive = 0x03; // Get info whether one ore more logging sessions are in progress on any of the channels request
    internal const byte LoggerLoggingVersion = 0x04; // Get LoggerVersion
    /// <summary>
    /// 0x05 is skipped in this list.
    /// </summary>
    internal const byte EnvTestStart = 0x06; // Start environment test module
    internal const byte EnvTestStop = 0x07; // Stop environment test module
    internal const byte EnvTestConfigure = 0x08; // Configure environment test module
    internal const byte EnvTestGetStatus = 0x09; // Status of environment test module

    /// <summary>
    /// 0x08 also appears here as EnvTestConfigure. Only the category tells the two apart.
    /// </summary>
    internal const byte GetFeature = 0x08; // Get license feature code: Info: this message intentionally uses high level code because of different interpretations in freffx/flexgate (so in adaptercache.dll) and hwcom.dll, so this is cleaner and identifies messages pretty good; garuanty

    // Category 193/1 - debug module
    internal const byte SetSerial = 0x09; // Set Serial Number
    // Category 193/1 - debug module
    internal const byte SetMac = 0x0A; // Set MAC address
    /// <summary>
    /// Sent by WriteLicenseKeyRequest under the LowLevelFunctions category.
    /// </summary>
    internal const byte SetFeature = 0x0B; // Set license feature code: Info: this message intentionally uses high level code because of different interpretations in freffx/flexgate (so in adaptercache.dll) and hwcom.dll, so this is cleaner and identifies messages pretty good; garuanty
  }
}
