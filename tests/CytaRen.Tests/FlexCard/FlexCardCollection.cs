using System.Collections.Generic;
using Sytavio.Hardware.FlexCard;
using Xunit;

namespace CytaRen.Tests.FlexCard
{
    /// <summary>
    /// The card driver stand-in keeps its cards for the whole test process, so the tests that
    /// configure them share one collection and never run at the same time.
    /// </summary>
    [CollectionDefinition(Name)]
    public class FlexCardCollection
    {
        public const string Name = "fcBase cards";

        /// <summary>Default cards of the stand-in (FCBASE_CARDS unset).</summary>
        public const uint PmcCard = 1;
        public const uint UsbCard = 2;

        public static List<PacketBase> Receive(Device device)
        {
            var packets = new List<PacketBase>();
            Assert.Equal(0u, device.General.Receive(ref packets));
            return packets;
        }

        public static string ErrorText(uint error)
        {
            Device.GetErrorText(error, out string text);
            return text;
        }
    }
}
