/*
 * Wraps a Java-side event properties object created through the Android bridge. Each Set overload
 * forwards one key and value to EventPropertiesInternal and returns this, so calls can be chained.
 */
namespace Microsoft.AppCenter.Unity.Analytics
{
    using System;
    using UnityEngine;

    using Internal;

    /// <summary>
    /// Container for event properties.
    /// </summary>
    public class EventProperties
    {
        /// <summary>
        /// Created once in the constructor and exposed internally through GetRawObject.
        /// </summary>
        private readonly AndroidJavaObject _rawObject;

        internal AndroidJavaObject GetRawObject()
        {
            return _rawObject;
        }

        public EventProperties()
        {
            _rawObject = EventPropertiesInternal.Create();
        }

        /// <summary>
        /// Example: new EventProperties().Set("level", 3L).Set("won", true) fills one object.
        /// </summary>
        public EventProperties Set(string key, string val)
        {
            EventPropertiesInternal.SetString(_rawObject, key, val);
            return this;
        }

        public EventProperties Set(string key, DateTime val)
        {
            EventPropertiesInternal.SetDate(_rawObject, key, val);
            return this;
        }

        /// <summary>
        /// The long and double overloads both end in SetNumber; an int argument binds to this long
        /// overload.
        /// </summary>
        public EventProperties Set(string key, long val)
        {
            EventPropertiesInternal.SetNumber(_rawObject, key, val);
            return this;
        }

        public EventProperties Set(string key, double val)
        {
            EventPropertiesInternal.SetNumber(_rawObject, key, val);
            return this;
        }

        public EventProperties Set(string key, bool val)
        {
            EventPropertiesInternal.SetBool(_rawObject, key, val);
            return this;
        }
    }
}
