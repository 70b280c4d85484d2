/*
 * Holds the details of a distributed release. Only code in the same assembly can create it or set
 * its properties, so other callers can only read them.
 */
namespace Microsoft.AppCenter.Unity.Distribute
{
    using System;

    public class ReleaseDetails
    {
        internal ReleaseDetails()
        {
        }

        public int Id { get; internal set; }

        public string Version { get; internal set; }

        public string ShortVersion { get; internal set; }

        public string ReleaseNotes { get; internal set; }

        public Uri ReleaseNotesUrl { get; internal set; }

        public bool MandatoryUpdate { get; internal set; }
    }
}
