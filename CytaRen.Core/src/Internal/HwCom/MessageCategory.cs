namespace CytaRen.Core.Internal.HwCom
{
  /// <summary>
  /// Category byte values. They must match the device's protocol exactly.
  /// </summary>
  internal class MessageCategory
  {
    internal const byte CommunicationGeneral = 0x00; // Category for general communication messages (NACK, PING,...)
    internal const byte LowLevelFunctions = 0x01; // Category for low level functions (TimeStamp, CpuControl, DeviceSlotNumber,...)
    internal const byte HwInit = 0x02; // Category for requests, whose intension is to help during application 'HW' configuration handling.
    internal const byte HwInfo = 0x03; // Category for requests regarding Hardware-flash-programming and licensing
    internal const byte CpuControl = 0x04; // Category for requests to control the hardware cpu (reset, stop, run,...)
    internal const byte ApplicationGeneral = 0x05; // Category for general host-application-specific messages (General app start and config,...)
    internal const byte GeneralEvents = 0x06; // Generic event messages
    /// <summary>
    /// From 0x41 up, the categories are event and module traffic rather than control requests.
    /// </summary>
    internal const byte FlexrayEvents = 0x41; // Category for message events on FlexRay channel
    internal const byte CanEvents = 0x42; // Category for message events on CAN channel
    internal const byte StreamingLogging = 0x81; // Streaming and logging messages
    internal const byte BusmessageTransmission = 0x82; // Generic busmessages open protocol simulation messages
    internal const byte Flexrbs = 0x83; // Category for fast event-, and error-, and mode-switching simulation software simulation messages
    internal const byte Analyzer = 0x84; // Category for analyzer module
    internal const byte Logger = 0x85; // Category for file based logging
    /// <summary>
    /// Debug messages use the highest category value, 0xC1.
    /// </summary>
    internal const byte Debug = 0xC1; // Generic debug protocol and Hardware request, for debugging and development purpose
  }
}
