/*
 * Gives the current local time as whole seconds since the Unix epoch, with any fractional part
 * truncated.
 */
using System;

namespace DraneTro.Security
{
    internal class DateUtil
    {
        private static readonly DateTime UnixStart = new DateTime(1970, 1, 1);

        public static int Timestamp => (int) (DateTime.Now - UnixStart).TotalSeconds;
    }
}
