/*
 * Holds a CAN buffer setting's kind and one optional slot per kind; the constructors set only the
 * kind.
 */
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Базовый класс для настроек буферов CAN
    /// </summary>
    public abstract class CANBufCfg
    {
        /// <summary>
        /// Starts with kind None; only code in this assembly can pick another kind at construction.
        /// </summary>
        public CANBufCfg()
        {
            Type = CANBufCfgType.CANBufCfgTypeNone;
        }

        internal CANBufCfg(CANBufCfgType type)
        {
            Type = type;
        }

        public CANBufCfgType Type { get; set; }

        /// <summary>
        /// Every slot starts null, and nothing here links the filled slot to Type.
        /// </summary>
        public CANBufCfgRxAll RxAll { get; set; } = null;

        public CANBufCfgRx Rx { get; set; } = null;

        public CANBufCfgTx Tx { get; set; } = null;

        public CANBufCfgRemoteRx RemoteRx { get; set; } = null;

        public CANBufCfgRemoteTx RemoteTx { get; set; } = null;

        public CANBufCfgCommon Common { get; set; } = null;
    }
}
