// Stand-in for App Center's JavaDateHelper: turns a DateTime into a java.util.Date object (a
// stand-in Java object here) by its milliseconds since 1970 UTC.
using System;
using UnityEngine;

namespace Microsoft.AppCenter.Unity.Internal.Utility
{
    public static class JavaDateHelper
    {
        static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static AndroidJavaObject DateTimeConvert(DateTime date)
        {
            long milliseconds = (long)(date.ToUniversalTime() - s_epoch).TotalMilliseconds;
            return new AndroidJavaObject("java.util.Date", milliseconds);
        }
    }
}
