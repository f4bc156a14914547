using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Trigger configuration passed to the driver as it is, so keep the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TriggerConfigurationEx
    {
        /// <summary>
        /// Trigger conditions, ORed from TriggerConditionEx.
        /// </summary>
        public TriggerConditionEx Condition;
    }
}
