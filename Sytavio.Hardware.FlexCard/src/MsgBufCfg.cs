/*
 * Holds the settings shared by every message buffer configuration: a channel filter, a cycle
 * counter filter and a buffer type fixed at construction. FRDevice switches on Type to choose
 * which subclass to cast to, so each subclass must pass its own type.
 */
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    public abstract class MsgBufCfg
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        internal MsgBufCfg(MsgBufType type)
        {
            // Without explicit filters, no channel is selected and the cycle counter filter is
            // zero.
            ChannelFilter = Channel.ChannelNone;
            CycleCounterFilter = 0x0;
            this.type = type;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal MsgBufCfg(Channel channelFilter, uint cycleCounterFilter, MsgBufType type)
        {
            this.ChannelFilter = channelFilter;
            this.CycleCounterFilter = cycleCounterFilter;
            this.type = type;
        }

        #endregion

        #region Members

        /// <summary>
        /// Has no setter because FRDevice casts the object by this value.
        /// </summary>
        public MsgBufType Type
        {
            get { return this.type; }
        }
        
        /// <summary>
        /// Channel SLOT FILTER
        /// </summary>
        public Channel ChannelFilter { get; set; }

        /// <summary>
        /// All bits SLOT FILTER
        /// </summary>
        public uint CycleCounterFilter { get; set; }
        #endregion

        #region Private members

        /// <summary>
        /// The type
        /// </summary>
        private readonly MsgBufType type;

        #endregion
    }
}
