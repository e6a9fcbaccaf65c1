/*
 * Gives the English ordinal suffix for a date's day of month: day 22 gets "nd", while days 11 to
 * 13 fall through to "th".
 */
using System;

namespace Extensions
{
    public static class DateTimeExtensions
    {
        public static string DaySuffix(this DateTime date)
        {
            switch (date.Day)
            {
                case 1:
                case 21:
                case 31: return "st";
                case 2:
                case 22: return "nd";
                case 3:
                case 23: return "rd";
                default: return "th";
            }
        }
    }
}
