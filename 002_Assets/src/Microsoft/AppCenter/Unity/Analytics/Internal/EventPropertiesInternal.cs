/*
 * Bridges to the Java EventProperties class through AndroidJavaObject. Create instantiates the
 * class, and each setter calls its Java set method with a key and a value.
 */
namespace Microsoft.AppCenter.Unity.Analytics.Internal
{
    using System;

    using Microsoft.AppCenter.Unity.Internal.Utility;
    using UnityEngine;

    internal class EventPropertiesInternal
    {
        public static AndroidJavaObject Create()
        {
            return new AndroidJavaObject(
                "com.microsoft.appcenter.analytics.EventProperties");
        }

        public static void SetString(AndroidJavaObject properties, string key, string val)
        {
            // The result of set is typed as a Java object and discarded.
            properties.Call<AndroidJavaObject>("set", key, val);
        }

        public static void SetNumber(AndroidJavaObject properties, string key, long val)
        {
            // Unity builds the Java method signature from the argument types, so the string, long,
            // double and bool calls each reach a different set overload.
            properties.Call<AndroidJavaObject>("set", key, val);
        }

        public static void SetNumber(AndroidJavaObject properties, string key, double val)
        {
            properties.Call<AndroidJavaObject>("set", key, val);
        }

        public static void SetBool(AndroidJavaObject properties, string key, bool val)
        {
            properties.Call<AndroidJavaObject>("set", key, val);
        }

        public static void SetDate(AndroidJavaObject properties, string key, DateTime val)
        {
            // The DateTime is converted with JavaDateHelper.DateTimeConvert first, so set receives
            // the converted value rather than the C# struct.
            properties.Call<AndroidJavaObject>("set", key, JavaDateHelper.DateTimeConvert(val));
        }
    }
}
