/*
 * Symbols for IFlexRay.TransmitSymbol; the only member is 1, so 0 names no symbol.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum SymbolType
	{
		MediaAccessTestSymbolType = 1
	}
}
