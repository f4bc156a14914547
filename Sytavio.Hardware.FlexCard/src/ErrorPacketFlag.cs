/*
 * Names the error kinds an error packet can carry; ErrorPacketInternal stores one in its Flag
 * field.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum ErrorPacketFlag
	{
		ErrNone = 0,
		/// <summary>
		/// Values count up by one from ErrNone, so inserting a member shifts every later number.
		/// </summary>
		ErrFlexcardOverflow,
		ErrPOCErrorModeChanged,
		ErrSyncFramesBelowMinimum,
		ErrSyncFrameOverflow,
		ErrClockCorrectionFailure,
		ErrParityError,
		ErrReceiveFIFOOverrun,
		ErrEmptyFIFOAccess,
		ErrIllegalInputBufferAccess,
		ErrIllegalOutputbufferAccess,
		ErrSyntax,
		ErrContent,
		ErrSlotBoundaryViolation,
		ErrTransmissionAcrossBoundary,
		ErrLatestTransmitViolation,
		ErrSyntaxSW,
		ErrSlotBoundaryViolationSW,
		ErrTransmissionConflictSW,
		ErrSyntaxNIT,
		ErrSlotBoundaryViolationNIT,
		ErrFlexDeviceCommunication
	}
}
