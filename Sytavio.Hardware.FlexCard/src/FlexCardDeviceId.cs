/*
 * Device identifiers where NoDevice is 0, numbering restarts at 5, and many fcFL3X_ names repeat
 * the value of the name before them, making aliases.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum FlexCardDeviceId
	{
		NoDevice,
		FlexCardCycloneII = 5,
		FlexCardCycloneIIPXI,
		FlexCardPMC,
		FlexCardCycloneIISE,
		FlexCardPMCII,
		/// <summary>
		/// Also 9, the same value FlexCardPMCII reaches counting up from 5.
		/// </summary>
		fcFL3X_Interface_PMC = 9,
		FlexXConMidgetBinderV1,
		FlexXConMidgetBinderV2,
		FlexXConMidgetLemo,
		FlexXConExpert,
		FlexCardUSB_M,
		/// <summary>
		/// Repeats FlexCardUSB_M's 14, so FlexXConCompact follows as 15; with duplicate values,
		/// Enum.ToString may return either name.
		/// </summary>
		FlexCardUSB = 14,
		FlexXConCompact,
		PCIeNGP,
		FlexDevice_L_0A01,
		fcFL3X_Device_L_0A01 = 17,
		FlexDevice_L_2SOC_0S01,
		fcFL3X_Device_L_2SOC_0S01 = 18,
		FlexDevice_L_2SOC_HDSUB_AS_0S01,
		FlexDevice_L_0A02,
		fcFL3X_Device_L_0A02 = 20,
		FlexDevice_L_2SOC_0S02,
		fcFL3X_Device_L_2SOC_0S02 = 21,
		FlexDevice_L_2SOC_HDSUB_AS_0S02,
		FlexDevice_S_0A01,
		fcFL3X_Device_S_0A01 = 23,
		FlexCardPXIe3,
		fcFL3X_Device_PXIe_0A01 = 24,
		FlexCardPCIe3,
		fcFL3X_Device_PCIe_0A01 = 25,
		FlexDevice_L_0A03,
		fcFL3X_Device_L_0A03 = 26,
		FlexDevice_L_2SOC_0S03,
		fcFL3X_Device_L_2SOC_0S03 = 27,
		/// <summary>
		/// Implicit numbering resumes after 27, giving 28 through 36 to the remaining members.
		/// </summary>
		fcFL3X_System_XS_0A01_01,
		fcFL3X_System_XS_Squared_0C01_01,
		fcFL3X_System_XS_Cubed_0D01_01,
		fcFL3X_System_M_0A01_01,
		fcFL3X_Interface_S_2A01,
		fcFL3X_Interface_L_2A01,
		fcFL3X_Interface_L_2SOC_2B01,
		fcFL3X_Interface_PXIe_2A01,
		fcFL3X_Interface_PCIe_2A01
	}
}
