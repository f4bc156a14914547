/*
 * Grades an outcome as success, information, warning or error, numbered 0 to 3.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum ErrorType
	{
		ErrorTypeSuccess,
		ErrorTypeInformation,
		ErrorTypeWarning,
		ErrorTypeError
	}
}
