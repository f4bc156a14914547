/*
 * Lists baud rate choices: FRBaudRateNone is zero and the three rates follow as 1 to 3.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum FRBaudRate
	{
		FRBaudRateNone = 0,
		FRBaudRate2M5,
		FRBaudRate5M,
		FRBaudRate10M
	}
}
