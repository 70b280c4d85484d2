/*
 * Converts DateTime to and from the round-trip "O" format, parsing with the invariant culture so
 * the text reads back exactly.
 */
using System;
using UnityEngine;

namespace Assets.utils
{
    public static class DateTimeUtils
    {
        private const string FMT = "O";

        public static string Stringify(DateTime datetime)
        {
            return datetime.ToString(FMT);
        }

        public static DateTime Parse(string str)
        {
            return DateTime.ParseExact(str, FMT, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
