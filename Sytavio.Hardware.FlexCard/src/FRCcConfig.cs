using System;
using System.Runtime.InteropServices;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Represents FlexRay CC configuration data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct FRCcConfig
    {
        #region Fields

        /// <summary>
        /// FlexRay baud rate in bit/s.
        /// </summary>
        private FRBaudRate baudRate;

        /// <summary>
        /// Action point offset.
        /// </summary>
        private uint actionPointOffset;

        /// <summary>
        /// Threshold of when the CC deters from starting up due to sensing repeated low phases
        /// during the CAS/MTS rx window.
        /// </summary>
        private uint casRxLowMax;

        /// <summary>
        /// Number of microticks in one dynamic slot idle phase
        /// (PD-DynamicSlotIdlePhase).
        /// </summary>
        private uint dynamicSlotIdlePhase;

        /// <summary>
        /// Duration of the minislot in number of macroticks.
        /// </summary>
        private uint minislot;

        /// <summary>
        /// Action point offset of the minislot in number of macroticks.
        /// </summary>
        private uint minislotActionPointOffset;

        /// <summary>
        /// Length of the NIT. The difference between the cycle length
        /// (PD-MacroPerCycle) and the sum of the static slot
        /// length (PD-StaticSlot), the network idle length
        /// (PD-Minislot) and protocol overhead.
        /// </summary>
        private uint nit;

        /// <summary>
        /// Duration of the static slot in number of macroticks.
        /// </summary>
        private uint staticSlot;

        /// <summary>
        /// Duration of the transmission start sequence in number of microticks.
        /// </summary>
        private uint tssTransmitter;

        /// <summary>
        /// Duration in number of microticks of the wakeup symbol
        /// “listen” for idle, taking propagation delay into account.
        /// 
        /// Hint: The expected value idle window is specified with
        /// 0.45*PD-CasRxLowMax + 121 - PropDelay.
        /// A value of 0 allows the Communication Controller
        /// to calculate it automatically.
        /// </summary>
        private uint wakeupSymbolRxIdle;

        /// <summary>
        /// Duration in number of microticks of the wakeup
        /// symbol "listen for low", taking propagation delay into account.
        /// 
        /// Hint: The expected value for the listen low phase is specified with
        /// 0.75*PD-CasRxLowMax - 53 - PropDelay.
        /// A value of 0 allows the Communication Controller
        /// to calculate it automatically.
        /// </summary>
        private uint wakeupSymbolRxLow;

        /// <summary>
        /// Detection threshold for the wakeup symbol in number of microticks.
        /// 
        /// Hint: The expected wakeup symbol rx window is specified with
        /// 0.225*PD-CasRxLowMax - 22 - PropDelay.
        /// A value of 0 allows the Communication Controller
        /// to calculate it automatically.
        /// </summary>
        private uint wakeupSymbolRxWindow;

        /// <summary>
        /// Duration of the idle phase in number of microticks.
        /// </summary>
        private uint wakeupSymbolTxIdle;

        /// <summary>
        /// Duration of the low phase in number of microticks.
        /// </summary>
        private uint wakeupSymbolTxLow;

        /// <summary>
        /// Maximum number of times that the CC is allowed to send startup frame transmissions.
        /// </summary>
        private uint coldStartAttempts;

        /// <summary>
        /// Sets the relative listen timeout with respect to the node’s local view of the schedule;
        /// specified number of macroticks.
        /// </summary>
        private uint listenNoise;

        /// <summary>
        /// Duration of the cycle length in number of macroticks.
        /// </summary>
        private uint macroPerCycle;

        /// <summary>
        /// Upper limit for the number of consecutive even/odd cycle pairs
        /// that have even/odd cycle number difference greater than 1 in local view
        /// (before the CC transitions to the POC:halt state).
        /// A 0 indicates that this check is disabled and the protocol will not trigger a halt
        /// due to clock synchronization failures if communication has been established.
        /// This parameter applies only in the sync states.
        /// </summary>
        private uint maxWithoutClockCorrectionFatal;

        /// <summary>
        /// Upper limit for the number of consecutive even/odd cycle pairs
        /// that have even/odd cycle number difference greater than 1 in local view
        /// (before the CC transitions to the POC:normal passive state).
        /// A 0 indicates that this check is disabled and the protocol will not trigger a halt
        /// due to clock synchronization failures if communication has been established.
        /// This parameter applies only in the sync states.
        /// Ensure that the value of PD-MaxWithoutClockCorrectionPassive
        /// is smaller than or equal to the value of
        /// PD-MaxWithoutClockCorrectionFatal.
        /// </summary>
        private uint maxWithoutClockCorrectionPassive;

        /// <summary>
        /// Length of network management vector based on the sum of the
        /// network management vector of the longest message in the frame
        /// and the value of the first byte of the message.
        /// </summary>
        private uint networkManagementVectorLength;

        /// <summary>
        /// Duration of the minislot phase in number of macroticks.
        /// </summary>
        private uint numberOfMinislots;

        /// <summary>
        /// Number of static slots.
        /// </summary>
        private uint numberOfStaticSlots;

        /// <summary>
        /// Used for synchronization of the CC action point offset against other nodes.
        /// This is the position of the offset correction compare point back from the
        /// timing reference point of the NIT.
        /// The parameter specifies an operating time offset in macroticks
        /// for the offset correction.
        /// </summary>
        private uint offsetCorrectionStart;

        /// <summary>
        /// Number of two-byte words in the payload segment of a static NIT.
        /// </summary>
        private uint payloadLengthStatic;

        /// <summary>
        /// Number of frames in static slots with sync frame indicator set allowed in a cluster.
        /// If the number of received frames with sync frame indicator in a cycle is greater than 
        /// this parameter, the cycle is said to have a “sync node failure”.
        /// 
        /// Hint: Just ignore this config item.
        /// </summary>
        private uint syncNodeMax;

        /// <summary>
        /// Difference between expected and measured arrival time of an acceptable wakeup pattern
        /// in microticks.
        /// </summary>
        private uint acceptedStartupRange;

        /// <summary>
        /// Sets the listen timeout counter to determine an error condition
        /// in units of macroticks.
        /// </summary>
        private uint listenTimeout;

        /// <summary>
        /// Indicates the upper bound for the measurable drift; range in number of microticks
        /// for the measurable drift.
        /// </summary>
        private uint maxDrift;

        /// <summary>
        /// Determines whether the CC should transition to the POC:halt or the POC:readyucc state
        /// to halt the protocol operation and eventually starting and achieving clock
        /// synchronization with other nodes if communication has been established and the
        /// protocol is in the pOperationControl == POC:normal active or
        /// pOperationControl == POC:normal passive state but the timing synchronization
        /// is lost and therefore communication is no longer possible.
        /// </summary>
        private uint allowHaltDueToClock;

        /// <summary>
        /// Determines whether the CC should transition to normal passive or stay in normal active.
        /// </summary>
        private uint allowPassiveToActive;

        /// <summary>
        /// Allocates the communication channels to the POC MTS column.
        /// </summary>
        private Channel channelsMTS;

        /// <summary>
        /// Allocates the communication channels to the POC Normal Operation column.
        /// </summary>
        private Channel channels;

        /// <summary>
        /// Determines the oscillator drift damping value utilized in the
        /// clock synchronization correction term calculation.
        /// </summary>
        private uint clusterDriftDamping;

        /// <summary>
        /// Receive decoding latency including logical delays, counted
        /// backwards from syncFrameIndicatorPosition. Contains the difference
        /// in microticks between the start of the frame and the
        /// synchFrameIndicatorPosition.
        /// The default value is calculated.
        /// </summary>
        private uint decodingCorrection;

        /// <summary>
        /// Vector encoding the communication in the static segment of the
        /// macrocycle in slot A.
        /// Indicates whether the CC has either sent or received a startup,
        /// sync or null frame in slot A within the last two consecutive cycles.
        /// </summary>
        private uint delayCompensationA;

        /// <summary>
        /// Vector encoding the communication in the static segment of the
        /// macrocycle in slot B.
        /// Indicates whether the CC has either sent or received a startup,
        /// sync or null frame in slot B within the last two consecutive cycles.
        /// </summary>
        private uint delayCompensationB;

        /// <summary>
        /// Controls the application of the calculated offset correction value in the
        /// current cycle with mode of application determined by
        /// PD-ExternOffsetControl.
        /// </summary>
        private uint externOffsetCorrection;

        /// <summary>
        /// Controls the application of the calculated rate correction value in the
        /// current cycle with the mode of application determined by
        /// PD-ExternOffsetControl.
        /// </summary>
        private uint externRateCorrection;

        /// <summary>
        /// Slot ID of the message buffer to be used by the CC during startup.
        /// 
        /// ID = 0 ... 1024
        /// If 0, the CC is not able to send or receive startup frames.
        /// </summary>
        private uint keySlotUsedForStartup;

        /// <summary>
        /// Slot ID of the message buffer to be used by the CC during
        /// synchronization.
        /// 
        /// ID = 0 ... 1024
        /// If 0, the CC is not able to receive sync frames.
        /// </summary>
        private uint keySlotUsedForSync;

        /// <summary>
        /// Latest possible transmit start of the dynamic segment in minislots.
        /// </summary>
        private uint latestTx;

        /// <summary>
        /// Contains the captured clock synchronization macrotick offset from the
        /// regular interval A in macroticks.
        /// </summary>
        private uint macroInitialOffsetA;

        /// <summary>
        /// Contains the captured clock synchronization macrotick offset from the
        /// regular interval B in macroticks.
        /// </summary>
        private uint macroInitialOffsetB;

        /// <summary>
        /// Contains the captured clock synchronization microtick offset from the
        /// regular interval A in microticks.
        /// </summary>
        private uint microInitialOffsetA;

        /// <summary>
        /// Contains the captured clock synchronization microtick offset from the
        /// regular interval B in microticks.
        /// </summary>
        private uint microInitialOffsetB;

        /// <summary>
        /// Duration of the cycle length in number of microticks.
        /// </summary>
        private uint microPerCycle;

        /// <summary>
        /// Last calculated offset correction value in number of microticks.
        /// (range: -32767 - +32767).
        /// </summary>
        private uint offsetCorrectionOut;

        /// <summary>
        /// Last calculated rate correction value in number of microticks.
        /// (range: -1885 - +1885).
        /// </summary>
        private uint rateCorrectionOut;

        /// <summary>
        /// Field order is the native layout, so move or insert nothing between the documented
        /// fields.
        /// </summary>
        private uint singleSlotEnabled;

        /// <summary>
        /// Determines if the wakeup transmission is send on channel A or B.
        /// </summary>
        private Channel wakeupChannel;

        /// <summary>
        /// The wakeup preamble to be sent on the channel selected in
        /// PD-WakeupChannel is specified with PD-WakeupPattern + 2.
        /// The preamble length is used by the node upon wakeup to determine if
        /// the node shall send two or three wakeup symbols.
        /// </summary>
        private uint wakeupPattern;

        /// <summary>
        /// Determines status of the offset correction of the FR cluster.
        /// </summary>
        private uint externOffsetControl;

        /// <summary>
        /// Determines status of the rate correction of the FR cluster.
        /// </summary>
        private uint externRateControl;

        #region Reserved

        /// <summary>
        /// Reserved fields take up native space so that the struct size and the offsets before them
        /// match the driver's layout. Keep their count and position.
        /// </summary>
        internal uint Reserved1;
        internal uint Reserved2;
        internal uint Reserved3;
        internal uint Reserved4;
        internal uint Reserved5;
        internal uint Reserved6;
        internal uint Reserved7;
        internal uint Reserved8;
        internal uint Reserved9;
        internal uint Reserved10;
        internal uint Reserved11;
        internal uint Reserved12;
        internal uint Reserved13;
        internal uint Reserved14;
        internal uint Reserved15;
        internal uint Reserved16;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// FlexRay baud rate in bit/s.
        /// </summary>
        public FRBaudRate BaudRate
        {
            get 
            {
                // The accessors only store and return values. There is no range checking, so
                // values the controller cannot accept reach the driver unchanged.
                return this.baudRate;
            }

            set 
            {
                this.baudRate = value;
            }
        }

        /// <summary>
        /// Action point offset.
        /// </summary>
        public uint ActionPointOffset
        {
            get 
            {
                return this.actionPointOffset;
            }

            set 
            {
                this.actionPointOffset = value;
            }
        }
        
        /// <summary>
        /// Threshold of when the CC deters from starting up due to sensing repeated low phases
        /// during the CAS/MTS rx window.
        /// </summary>
        public uint CasRxLowMax
        {
            get 
            {
                return this.casRxLowMax;
            }

            set 
            {
                this.casRxLowMax = value;
            }
        }
        
        /// <summary>
        /// Number of microticks in one dynamic slot idle phase
        /// (PD-DynamicSlotIdlePhase).
        /// </summary>
        public uint DynamicSlotIdlePhase
        {
            get 
            {
                return this.dynamicSlotIdlePhase;
            }

            set 
            {
                this.dynamicSlotIdlePhase = value;
            }
        }

        /// <summary>
        /// Duration of the minislot in number of macroticks.
        /// </summary>
        public uint Minislot
        {
            get 
            {
                return this.minislot;
            }

            set 
            {
                this.minislot = value;
            }
        }

        /// <summary>
        /// Action point offset of the minislot in number of macroticks.
        /// </summary>
        public uint MinislotActionPointOffset
        {
            get 
            {
                return this.minislotActionPointOffset;
            }

            set 
            {
                this.minislotActionPointOffset = value;
            }
        }

        /// <summary>
        /// Length of the NIT. The difference between the cycle length
        /// (PD-MacroPerCycle) and the sum of the static slot
        /// length (PD-StaticSlot), the network idle length
        /// (PD-Minislot) and protocol overhead.
        /// </summary>
        public uint NIT
        {
            get 
            {
                return this.nit;
            }

            set 
            {
                this.nit = value;
            }
        }

        /// <summary>
        /// Duration of the static slot in number of macroticks.
        /// </summary>
        public uint StaticSlot
        {
            get 
            {
                return this.staticSlot;
            }

            set 
            {
                this.staticSlot = value;
            }
        }

        /// <summary>
        /// Duration of the transmission start sequence in number of microticks.
        /// </summary>
        public uint TSSTransmitter
        {
            get 
            {
                return this.tssTransmitter;
            }

            set 
            {
                this.tssTransmitter = value;
            }
        }

        /// <summary>
        /// Duration in number of microticks of the wakeup symbol 
        /// “listen” for idle, taking propagation delay into account.
        /// 
        /// Hint: The expected value idle window is specified with
        /// 0.45*PD-CasRxLowMax + 121 - PropDelay.
        /// A value of 0 allows the Communication Controller
        /// to calculate it automatically.
        /// </summary>
        public uint WakeupSymbolRxIdle
        {
            // Example for the hint formula: CasRxLowMax 200 with PropDelay 10 gives
            // 0.45*200+121-10 = 201.
            get 
            {
                return this.wakeupSymbolRxIdle;
            }

            set 
            {
                this.wakeupSymbolRxIdle = value;
            }
        }
        
        /// <summary>
        /// Duration in number of microticks of the wakeup
        /// symbol "listen for low", taking propagation delay into account.
        /// 
        /// Hint: The expected value for the listen low phase is specified with
        /// 0.75*PD-CasRxLowMax - 53 - PropDelay.
        /// A value of 0 allows the Communication Controller
        /// to calculate it automatically.
        /// </summary>
        public uint WakeupSymbolRxLow
        {
            // Example: CasRxLowMax 200 with PropDelay 10 gives 0.75*200-53-10 = 87.
            get 
            {
                return this.wakeupSymbolRxLow;
            }

            set 
            {
                this.wakeupSymbolRxLow = value;
            }
        }

        /// <summary>
        /// Detection threshold for the wakeup symbol in number of microticks.
        /// 
        /// Hint: The expected wakeup symbol rx window is specified with
        /// 0.225*PD-CasRxLowMax - 22 - PropDelay.
        /// A value of 0 allows the Communication Controller
        /// to calculate it automatically.
        /// </summary>
        public uint WakeupSymbolRxWindow
        {
            // Example: CasRxLowMax 200 with PropDelay 10 gives 0.225*200-22-10 = 13.
            get 
            {
                return this.wakeupSymbolRxWindow;
            }

            set 
            {
                this.wakeupSymbolRxWindow = value;
            }
        }

        /// <summary>
        /// Duration of the idle phase in number of microticks.
        /// </summary>    
        public uint WakeupSymbolTxIdle
        {
            get 
            {
                return this.wakeupSymbolTxIdle;
            }

            set 
            {
                this.wakeupSymbolTxIdle = value;
            }
        }

        /// <summary>
        /// Duration of the low phase in number of microticks.
        /// </summary>    
        public uint WakeupSymbolTxLow
        {
            get 
            {
                return this.wakeupSymbolTxLow;
            }

            set 
            {
                this.wakeupSymbolTxLow = value;
            }
        }

        /// <summary>
        /// Maximum number of times that the CC is allowed to send startup frame transmissions.
        /// </summary>
        public uint ColdStartAttempts
        {
            get 
            {
                return this.coldStartAttempts;
            }

            set 
            {
                this.coldStartAttempts = value;
            }
        }

        /// <summary>
        /// Sets the relative listen timeout with respect to the node’s local view of the schedule;
        /// specified number of macroticks.
        /// </summary>
        public uint ListenNoise
        {
            get 
            {
                return this.listenNoise;
            }

            set 
            {
                this.listenNoise = value;
            }
        }

        /// <summary>
        /// Duration of the cycle length in number of macroticks.
        /// </summary>
        public uint MacroPerCycle
        {
            get 
            {
                return this.macroPerCycle;
            }

            set 
            {
                this.macroPerCycle = value;
            }
        }

        /// <summary>
        /// Upper limit for the number of consecutive even/odd cycle pairs 
        /// that have even/odd cycle number difference greater than 1 in local view
        /// (before the CC transitions to the POC:halt state).
        /// A 0 indicates that this check is disabled and the protocol will not trigger a halt
        /// due to clock synchronization failures if communication has been established.
        /// This parameter applies only in the sync states.
        /// </summary>    
        public uint MaxWithoutClockCorrectionFatal
        {
            get 
            {
                return this.maxWithoutClockCorrectionFatal;
            }

            set 
            {
                this.maxWithoutClockCorrectionFatal = value;
            }
        }

        /// <summary>
        /// Upper limit for the number of consecutive even/odd cycle pairs 
        /// that have even/odd cycle number difference greater than 1 in local view
        /// (before the CC transitions to the POC:normal passive state).
        /// A 0 indicates that this check is disabled and the protocol will not trigger a halt
        /// due to clock synchronization failures if communication has been established.
        /// This parameter applies only in the sync states.
        /// Ensure that the value of PD-MaxWithoutClockCorrectionPassive
        /// is smaller than or equal to the value of
        /// PD-MaxWithoutClockCorrectionFatal.
        /// </summary> 
        public uint MaxWithoutClockCorrectionPassive
        {
            // The setter does not enforce the rule that this must not exceed
            // MaxWithoutClockCorrectionFatal. The caller has to keep that order.
            get 
            {
                return this.maxWithoutClockCorrectionPassive;
            }

            set 
            {
                this.maxWithoutClockCorrectionPassive = value;
            }
        }

        /// <summary>
        /// Length of network management vector based on the sum of the
        /// network management vector of the longest message in the frame
        /// and the value of the first byte of the message.
        /// </summary>
        public uint NetworkManagementVectorLength
        {
            get 
            {
                return this.networkManagementVectorLength;
            }

            set 
            {
                this.networkManagementVectorLength = value;
            }
        }

        /// <summary>
        /// Duration of the minislot phase in number of macroticks.
        /// </summary>
        public uint NumberOfMinislots
        {
            get 
            {
                return this.numberOfMinislots;
            }

            set 
            {
                this.numberOfMinislots = value;
            }
        }

        /// <summary>
        /// Number of static slots.
        /// </summary>
        public uint NumberOfStaticSlots
        {
            get 
            {
                return this.numberOfStaticSlots;
            }

            set 
            {
                this.numberOfStaticSlots = value;
            }
        }

        /// <summary>
        /// Used for synchronization of the CC action point offset against other nodes.
        /// This is the position of the offset correction compare point back from the
        /// timing reference point of the NIT.
        /// The parameter specifies an operating time offset in macroticks
        /// for the offset correction.
        /// </summary>
        public uint OffsetCorrectionStart
        {
            get 
            {
                return this.offsetCorrectionStart;
            }

            set 
            {
                this.offsetCorrectionStart = value;
            }
        }

        /// <summary>
        /// Number of two-byte words in the payload segment of a static NIT.
        /// </summary>
        public uint PayloadLengthStatic
        {
            get 
            {
                return this.payloadLengthStatic;
            }

            set 
            {
                this.payloadLengthStatic = value;
            }
        }

        /// <summary>
        /// Number of frames in static slots with sync frame indicator set allowed in a cluster.
        /// If the number of received frames with sync frame indicator in a cycle is greater than 
        /// this parameter, the cycle is said to have a “sync node failure”.
        /// 
        /// Hint: Just ignore this config item.
        /// </summary>
        public uint SyncNodeMax
        {
            get 
            {
                return this.syncNodeMax;
            }

            set 
            {
                this.syncNodeMax = value;
            }
        }

        /// <summary>
        /// Difference between expected and measured arrival time of an acceptable wakeup pattern
        /// in microticks.
        /// </summary>
        public uint AcceptedStartupRange
        {
            get 
            {
                return this.acceptedStartupRange;
            }

            set 
            {
                this.acceptedStartupRange = value;
            }
        }

        /// <summary>
        /// Sets the listen timeout counter to determine an error condition
        /// in units of macroticks.
        /// </summary>
        public uint ListenTimeout
        {
            get 
            {
                return this.listenTimeout;
            }

            set 
            {
                this.listenTimeout = value;
            }
        }

        /// <summary>
        /// Indicates the upper bound for the measurable drift; range in number of microticks 
        /// for the measurable drift.
        /// </summary>    
        public uint MaxDrift
        {
            get 
            {
                return this.maxDrift;
            }

            set 
            {
                this.maxDrift = value;
            }
        }

        /// <summary>
        /// Determines whether the CC should transition to the POC:halt or the POC:readyucc state
        /// to halt the protocol operation and eventually starting and achieving clock 
        /// synchronization with other nodes if communication has been established and the 
        /// protocol is in the pOperationControl == POC:normal active or 
        /// pOperationControl == POC:normal passive state but the timing synchronization
        /// is lost and therefore communication is no longer possible.
        /// </summary>
        public uint AllowHaltDueToClock
        {
            get 
            {
                return this.allowHaltDueToClock;
            }

            set 
            {
                this.allowHaltDueToClock = value;
            }
        }

        /// <summary>
        /// Determines whether the CC should transition to normal passive or stay in normal active.
        /// </summary>    
        public uint AllowPassiveToActive
        {
            get 
            {
                return this.allowPassiveToActive;
            }

            set 
            {
                this.allowPassiveToActive = value;
            }
        }

        /// <summary>
        /// Allocates the communication channels to the POC MTS column.
        /// </summary>
        public Channel ChannelsMTS
        {
            get 
            {
                return this.channelsMTS;
            }

            set 
            {
                this.channelsMTS = value;
            }
        }

        /// <summary>
        /// Allocates the communication channels to the POC Normal Operation column.
        /// </summary>
        public Channel Channels
        {
            get 
            {
                return this.channels;
            }

            set 
            {
                this.channels = value;
            }
        }
        
        /// <summary>
        /// Determines the oscillator drift damping value utilized in the
        /// clock synchronization correction term calculation.
        /// </summary>        
        public uint ClusterDriftDamping
        {
            get 
            {
                return this.clusterDriftDamping;
            }

            set 
            {
                this.clusterDriftDamping = value;
            }
        }

        /// <summary>
        /// Receive decoding latency including logical delays, counted
        /// backwards from syncFrameIndicatorPosition. Contains the difference 
        /// in microticks between the start of the frame and the
        /// synchFrameIndicatorPosition.
        /// The default value is calculated.
        /// </summary>
        public uint DecodingCorrection
        {
            get 
            {
                return this.decodingCorrection;
            }

            set 
            {
                this.decodingCorrection = value;
            }
        }

        /// <summary>
        /// Vector encoding the communication in the static segment of the
        /// macrocycle in slot A.
        /// Indicates whether the CC has either sent or received a startup, 
        /// sync or null frame in slot A within the last two consecutive cycles.
        /// </summary>
        public uint DelayCompensationA
        {
            get 
            {
                return this.delayCompensationA;
            }

            set 
            {
                this.delayCompensationA = value;
            }
        }

        /// <summary>
        /// Vector encoding the communication in the static segment of the
        /// macrocycle in slot B.
        /// Indicates whether the CC has either sent or received a startup, 
        /// sync or null frame in slot B within the last two consecutive cycles.
        /// </summary>    
        public uint DelayCompensationB
        {
            get 
            {
                return this.delayCompensationB;
            }

            set 
            {
                this.delayCompensationB = value;
            }
        }

        /// <summary>
        /// Controls the application of the calculated offset correction value in the
        /// current cycle with mode of application determined by
        /// PD-ExternOffsetControl.
        /// </summary>
        public uint ExternOffsetCorrection
        {
            get 
            {
                return this.externOffsetCorrection;
            }

            set 
            {
                this.externOffsetCorrection = value;
            }
        }

        /// <summary>
        /// Controls the application of the calculated rate correction value in the
        /// current cycle with the mode of application determined by
        /// PD-ExternOffsetControl.
        /// </summary>
        public uint ExternRateCorrection
        {
            get 
            {
                return this.externRateCorrection;
            }

            set 
            {
                this.externRateCorrection = value;
            }
        }

        /// <summary>
        /// Slot ID of the message buffer to be used by the CC during startup.
        /// 
        /// ID = 0 ... 1024
        /// If 0, the CC is not able to send or receive startup frames.
        /// </summary>       
        public uint KeySlotUsedForStartup
        {
            // Stored as uint with no bound check, although the documented range is 0 to 1024.
            get 
            {
                return this.keySlotUsedForStartup;
            }

            set 
            {
                this.keySlotUsedForStartup = value;
            }
        }
        
        /// <summary>
        /// Slot ID of the message buffer to be used by the CC during
        /// synchronization.
        /// 
        /// ID = 0 ... 1024
        /// If 0, the CC is not able to receive sync frames.
        /// </summary> 
        public uint KeySlotUsedForSync
        {
            get 
            {
                return this.keySlotUsedForSync;
            }

            set 
            {
                this.keySlotUsedForSync = value;
            }
        }
        
        /// <summary>
        /// Latest possible transmit start of the dynamic segment in minislots.
        /// </summary>
        public uint LatestTx
        {
            get 
            {
                return this.latestTx;
            }

            set 
            {
                this.latestTx = value;
            }
        }

        /// <summary>
        /// Contains the captured clock synchronization macrotick offset from the 
        /// regular interval A in macroticks.
        /// </summary>
        public uint MacroInitialOffsetA
        {
            get 
            {
                return this.macroInitialOffsetA;
            }

            set 
            {
                this.macroInitialOffsetA = value;
            }
        }

        /// <summary>
        /// Contains the captured clock synchronization macrotick offset from the 
        /// regular interval B in macroticks.
        /// </summary>    
        public uint MacroInitialOffsetB
        {
            get 
            {
                return this.macroInitialOffsetB;
            }

            set 
            {
                this.macroInitialOffsetB = value;
            }
        }

        /// <summary>
        /// Contains the captured clock synchronization microtick offset from the 
        /// regular interval A in microticks.
        /// </summary>
        public uint MicroInitialOffsetA
        {
            get 
            {
                return this.microInitialOffsetA;
            }

            set 
            {
                this.microInitialOffsetA = value;
            }
        }

        /// <summary>
        /// Contains the captured clock synchronization microtick offset from the 
        /// regular interval B in microticks.
        /// </summary>    
        public uint MicroInitialOffsetB
        {
            get 
            {
                return this.microInitialOffsetB;
            }

            set 
            {
                this.microInitialOffsetB = value;
            }
        }

        /// <summary>
        /// Duration of the cycle length in number of microticks.
        /// </summary>    
        public uint MicroPerCycle
        {
            get 
            {
                return this.microPerCycle;
            }

            set 
            {
                this.microPerCycle = value;
            }
        }

        /// <summary>
        /// Last calculated offset correction value in number of microticks.
        /// (range: -32767 - +32767).
        /// </summary>    
        public uint OffsetCorrectionOut
        {
            get 
            {
                return this.offsetCorrectionOut;
            }

            set 
            {
                this.offsetCorrectionOut = value;
            }
        }

        /// <summary>
        /// Last calculated rate correction value in number of microticks.
        /// (range: -1885 - +1885).
        /// </summary>    
        public uint RateCorrectionOut
        {
            get 
            {
                return this.rateCorrectionOut;
            }

            set 
            {
                this.rateCorrectionOut = value;
            }
        }

        public uint SingleSlotEnabled
        {
            get 
            {
                return this.singleSlotEnabled;
            }

            set 
            {
                this.singleSlotEnabled = value;
            }
        }

        /// <summary>
        /// Determines if the wakeup transmission is send on channel A or B.
        /// </summary>
        public Channel WakeupChannel
        {
            get 
            {
                return this.wakeupChannel;
            }

            set 
            {
                this.wakeupChannel = value;
            }
        }

        /// <summary>
        /// The wakeup preamble to be sent on the channel selected in
        /// PD-WakeupChannel is specified with PD-WakeupPattern + 2.
        /// The preamble length is used by the node upon wakeup to determine if
        /// the node shall send two or three wakeup symbols.
        /// </summary>
        public uint WakeupPattern
        {
            // Example: a stored value of 1 means a wakeup preamble of 1 + 2 = 3.
            get 
            {
                return this.wakeupPattern;
            }

            set 
            {
                this.wakeupPattern = value;
            }
        }

        /// <summary>
        /// Determines status of the offset correction of the FR cluster.
        /// </summary>    
        public uint ExternOffsetControl
        {
            get 
            {
                return this.externOffsetControl;
            }

            set 
            {
                this.externOffsetControl = value;
            }
        }

        /// <summary>
        /// Determines status of the rate correction of the FR cluster.
        /// </summary>    
        public uint ExternRateControl
        {
            get 
            {
                return this.externRateControl;
            }

            set 
            {
                this.externRateControl = value;
            }
        }

        #endregion
    }
}
