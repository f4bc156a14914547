/*
 * Keeps a fixed table from hardware type to catalogue entry and answers lookups on it in both
 * directions. The entries are built once in a static initializer and shared by every instance, so
 * the constructor has nothing to set up. GetHardwareInfo and GetHardwareTypeFromInternalName map
 * between types and their internal names. GetSupportedHardwareTypes lists the table's keys without
 * Unknown. GetBitmap opens the one embedded picture, whatever type is asked for.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SYRAVEXDevice.Infos
{
  /// <summary>
  /// The catalogue as a plain table keyed by device id. Cards carry the XCP family (their licence
  /// holds controller counts and operating systems); network units are Runtime | Interface.
  /// </summary>
  public class HardwareInfoMapping : IHardwareInfoMapping
  {
    /// <summary>
    /// Flag value 16: a card passes HasFlag(XCP) but fails HasFlag for Runtime or Interface.
    /// </summary>
    private const DeviceFamily Card = DeviceFamily.XCP;
    /// <summary>
    /// Runtime (1) combined with Interface (8) gives 9, so a network unit passes a HasFlag test for
    /// either of them but not for XCP.
    /// </summary>
    private const DeviceFamily NetworkUnit = DeviceFamily.Runtime | DeviceFamily.Interface;

    /// <summary>
    /// The keys are mostly raw device ids cast to HardwareType, because the enum names only Unknown
    /// (0) and FlexRayBusModuleCANFD (41). Ids 5 to 36 and 41 are listed, so an id such as 37 or 40
    /// has no entry. The indexer initializer silently overwrites a repeated key, so each id must
    /// appear only once.
    /// </summary>
    private static readonly Dictionary<HardwareType, IHardwareInfo> HardwareInfos = new Dictionary<HardwareType, IHardwareInfo>
    {
      [HardwareType.Unknown] = new HardwareInfo("Unknown", "Unknown", DeviceFamily.Unknown),
      [(HardwareType)5] = new HardwareInfo("FlexCardCycloneII", "FlexCard Cyclone II", Card),
      [(HardwareType)6] = new HardwareInfo("FlexCardCycloneIIPXI", "FlexCard Cyclone II PXI", Card),
      [(HardwareType)7] = new HardwareInfo("FlexCardPMC", "FlexCard PMC", Card),
      [(HardwareType)8] = new HardwareInfo("FlexCardCycloneIISE", "FlexCard Cyclone II SE", Card),
      [(HardwareType)9] = new HardwareInfo("FlexCardPMCII", "FlexCard PMC II", Card),
      [(HardwareType)10] = new HardwareInfo("FlexXConMidgetBinderV1", "FlexXCon Midget Binder V1", Card),
      [(HardwareType)11] = new HardwareInfo("FlexXConMidgetBinderV2", "FlexXCon Midget Binder V2", Card),
      [(HardwareType)12] = new HardwareInfo("FlexXConMidgetLemo", "FlexXCon Midget Lemo", Card),
      [(HardwareType)13] = new HardwareInfo("FlexXConExpert", "FlexXCon Expert", Card),
      [(HardwareType)14] = new HardwareInfo("FlexCardUSB", "FlexCard USB", Card),
      [(HardwareType)15] = new HardwareInfo("FlexXConCompact", "FlexXCon Compact", Card),
      [(HardwareType)16] = new HardwareInfo("PCIeNGP", "PCIe NGP", Card),
      [(HardwareType)17] = new HardwareInfo("FlexDevice_L_0A01", "FlexDevice L 0A01", NetworkUnit),
      [(HardwareType)18] = new HardwareInfo("FlexDevice_L_2SOC_0S01", "FlexDevice L 2SOC 0S01", NetworkUnit),
      [(HardwareType)19] = new HardwareInfo("FlexDevice_L_2SOC_HDSUB_AS_0S01", "FlexDevice L 2SOC HDSUB AS 0S01", NetworkUnit),
      [(HardwareType)20] = new HardwareInfo("FlexDevice_L_0A02", "FlexDevice L 0A02", NetworkUnit),
      [(HardwareType)21] = new HardwareInfo("FlexDevice_L_2SOC_0S02", "FlexDevice L 2SOC 0S02", NetworkUnit),
      [(HardwareType)22] = new HardwareInfo("FlexDevice_L_2SOC_HDSUB_AS_0S02", "FlexDevice L 2SOC HDSUB AS 0S02", NetworkUnit),
      [(HardwareType)23] = new HardwareInfo("FlexDevice_S_0A01", "FlexDevice S 0A01", NetworkUnit),
      [(HardwareType)24] = new HardwareInfo("FlexCardPXIe3", "FlexCard PXIe3", Card),
      [(HardwareType)25] = new HardwareInfo("FlexCardPCIe3", "FlexCard PCIe3", Card),
      [(HardwareType)26] = new HardwareInfo("FlexDevice_L_0A03", "FlexDevice L 0A03", NetworkUnit),
      [(HardwareType)27] = new HardwareInfo("FlexDevice_L_2SOC_0S03", "FlexDevice L 2SOC 0S03", NetworkUnit),
      [(HardwareType)28] = new HardwareInfo("System_XS_0A01_01", "System XS 0A01", NetworkUnit),
      [(HardwareType)29] = new HardwareInfo("System_XS_Squared_0C01_01", "System XS Squared 0C01", NetworkUnit),
      [(HardwareType)30] = new HardwareInfo("System_XS_Cubed_0D01_01", "System XS Cubed 0D01", NetworkUnit),
      [(HardwareType)31] = new HardwareInfo("System_M_0A01_01", "System M 0A01", NetworkUnit),
      [(HardwareType)32] = new HardwareInfo("Interface_S_2A01", "Interface S 2A01", NetworkUnit),
      [(HardwareType)33] = new HardwareInfo("Interface_L_2A01", "Interface L 2A01", NetworkUnit),
      [(HardwareType)34] = new HardwareInfo("Interface_L_2SOC_2B01", "Interface L 2SOC 2B01", NetworkUnit),
      [(HardwareType)35] = new HardwareInfo("Interface_PXIe_2A01", "Interface PXIe 2A01", NetworkUnit),
      [(HardwareType)36] = new HardwareInfo("Interface_PCIe_2A01", "Interface PCIe 2A01", NetworkUnit),
      [HardwareType.FlexRayBusModuleCANFD] = new HardwareInfo("FlexRayBusModuleCANFD", "FlexRay Bus Module CAN FD", NetworkUnit)
    };

    /// <summary>
    /// The program passes false. Every type shares one blank placeholder picture, so the flag
    /// changes nothing here.
    /// </summary>
    public HardwareInfoMapping(bool loadBitmaps)
    {
    }

    public IHardwareInfo GetHardwareInfo(HardwareType hardwareType)
    {
      // TryGetValue avoids KeyNotFoundException. An uncatalogued id, for example (HardwareType)40,
      // yields null, which callers must check.
      return HardwareInfos.TryGetValue(hardwareType, out var info) ? info : null;
    }

    public HardwareType GetHardwareTypeFromInternalName(string internalName)
    {
      // Scans every entry with an ordinal, case-sensitive comparison. Without a match,
      // FirstOrDefault returns a default KeyValuePair whose Key is 0, which is Unknown. So
      // "FlexCardUSB" gives 14, while "flexcardusb" or null gives Unknown, as does the name
      // "Unknown" itself.
      return HardwareInfos.FirstOrDefault(x => x.Value.InternalName == internalName).Key;
    }

    public IEnumerable<HardwareType> GetSupportedHardwareTypes()
    {
      // The filter is deferred: it runs when the sequence is enumerated, in the dictionary's
      // enumeration order, which Dictionary does not promise to be sorted.
      return HardwareInfos.Keys.Where(x => x != HardwareType.Unknown);
    }

    public Stream GetBitmap(int deviceType)
    {
      // deviceType is not used. Each call opens a new stream over the same embedded image, and the
      // caller must dispose it. If the resource name no longer matches this string exactly,
      // GetManifestResourceStream returns null.
      return typeof(HardwareInfoMapping).Assembly.GetManifestResourceStream("SYRAVEXDevice.Infos.placeholder.png");
    }
  }
}
