using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The TinySlots of a card. All 255 native entries are copied; the number of slots in use
    /// comes separately with GetTinyInfo.
    /// </summary>
    public class TinyInfoCollection
    {
        internal TinyInfoCollection(TinyInfoCollectionInternal info)
        {
            TinyInfos = new TinyInfo[info.Info.Length];
            for (int i = 0; i < info.Info.Length; i++)
            {
                TinyInfos[i] = new TinyInfo(info.Info[i]);
            }
        }

        /// <summary>
        /// One entry per TinySlot, in slot order.
        /// </summary>
        public TinyInfo[] TinyInfos { get; }
    }
}
