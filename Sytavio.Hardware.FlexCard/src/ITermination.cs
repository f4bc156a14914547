/*
 * Sets and reads bus termination either by BusChannel or by Cc and Channel, with a BusType in both
 * forms; getters return the flag through ref.
 */
namespace Sytavio.Hardware.FlexCard
{
	public interface ITermination
	{
		uint SetBusTermination(BusChannel busChannel, BusType busType, bool termination);

        uint GetBusTermination(BusChannel busChannel, BusType busType, ref bool termination);

        uint SetBusTerminationCc(BusType busType, Cc cc, Channel channel, bool termination);

        uint GetBusTerminationCc(BusType busType, Cc cc, Channel channel, ref bool termination);
	}
}
