/*
 * Reads information about the firmware image at an index and selects the image at an index.
 */
namespace Sytavio.Hardware.FlexCard
{
	public interface IFirmware
	{
		uint FWGetImageInfo(uint index, ref FWInfo imageSlotInfo);

		uint FWSelectImage(uint index);
	}
}
