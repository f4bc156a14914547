using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Version of one communication controller, copied from one node of the native list.
    /// </summary>
    public class VersionCC
    {
        internal VersionCC(VersionCCInternal versionCC)
        {
            BusType = versionCC.BusType;
            CCIndex = versionCC.CCIndex;
            CCType = versionCC.CCType;
            CCVersion = versionCC.CCVersion;
            Protocol = versionCC.Protocol;
            ConnectorIndex = versionCC.ConnectorIndex;
        }

        /// <summary>
        /// Bus of the controller.
        /// </summary>
        public BusType BusType { get; set; }

        /// <summary>
        /// Index of the controller on its bus.
        /// </summary>
        public Cc CCIndex { get; set; }

        /// <summary>
        /// Kind of the controller.
        /// </summary>
        public CcType CCType { get; set; }

        /// <summary>
        /// Version of the controller.
        /// </summary>
        public VersionNumber CCVersion { get; set; }

        /// <summary>
        /// Version of the bus protocol.
        /// </summary>
        public VersionNumber Protocol { get; set; }

        /// <summary>
        /// Connector the controller is wired to.
        /// </summary>
        public Connector ConnectorIndex { get; set; }
    }
}
