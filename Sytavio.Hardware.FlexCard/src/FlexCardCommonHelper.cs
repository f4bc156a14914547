namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Provides common CAN FD conversion helpers.
	/// </summary>
	public static class FlexCardCommonHelper
	{
		/// <summary>
		/// Converts a CAN FD-DLC value to the real length
		/// </summary>
		/// <param name="codedDlc">Coded DLC value</param>
		/// <returns>Real length of the CAN FD message</returns>
		public static int ConvertCodedCanFdDlcToRealLength(uint codedDlc)
		{
            // Codes 0-8 map to themselves, and 9-15 map to 12, 16, 20, 24, 32, 48 and 64. Any code
            // above 15 also yields 64.
            if (codedDlc <= 8)
            {
                return (int) codedDlc;
            }
            if (codedDlc == 9)
            {
                return 12;
            }
            if (codedDlc == 10)
            {
                return 16;
            }
            if (codedDlc == 11)
            {
                return 20;
            }
            if (codedDlc == 12)
            {
                return 24;
            }
            if (codedDlc == 13)
            {
                return 32;
            }
            if (codedDlc == 14)
            {
                return 48;
            }
            return 64;
		}

		/// <summary>
		/// Converts real CAn FD data length to the corresponding DLC value
		/// </summary>
		/// <param name="dataLength">Real CAN FD data length</param>
		/// <returns>Coded CAN FD DLC value</returns>
		public static uint ConvertRealCanFdLengthToCodedDlc(uint dataLength)
		{
            // Rounds up to the next valid frame size. Example: 13 bytes gives code 10, which
            // stands for 16 bytes. Anything above 48, including lengths over 64, gives 15.
            if (dataLength <= 8)
            {
                return dataLength;
            }
            if (dataLength <= 12)
            {
                return 9;
            }
            if (dataLength <= 16)
            {
                return 10;
            }
            if (dataLength <= 20)
            {
                return 11;
            }
            if (dataLength <= 24)
            {
                return 12;
            }
            if (dataLength <= 32)
            {
                return 13;
            }
            if (dataLength <= 48)
            {
                return 14;
            }
            return 15;
		}
	}
}
