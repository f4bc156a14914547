/*
 * Converts a date to a whole-day count since Start and back, sized for a 16-bit key field, with
 * 65535 (ushort.MaxValue) reserved in both directions for LifeTime.
 */
using System;

namespace GarveRen.Core
{
    public static class DateTimeHelper
    {
        public static readonly DateTime Start = new DateTime(2022, 01, 01);
        public static readonly DateTime LifeTime = DateTime.MaxValue.Date;
        private static readonly uint LifeTimeInDays = ushort.MaxValue;

        public static uint ConvertToRuntimeDays(this DateTime time)
        {

            // The comparison uses Date, so any time on the LifeTime day maps to 65535.
            if (time.Date == DateTimeHelper.LifeTime)
            {
                return LifeTimeInDays;
            }
            double days = (time - DateTimeHelper.Start).TotalDays;

            if (days < 0)
            {
                return 0;
            }
            
            // Convert.ToUInt32 rounds fractional days to the nearest integer, with ties going to
            // even: 2.5 days gives 2 and 3.5 gives 4.
            return Convert.ToUInt32(days);
        }

        public static DateTime ConvertFromRuntimeDays(this uint daysSince)
        {
            if (daysSince == LifeTimeInDays)
            {
                return DateTimeHelper.LifeTime;
            }

            return DateTimeHelper.Start.AddDays(daysSince);
        }
    }
}
