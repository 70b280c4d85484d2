// Stand-in for Unity IAP's UnityEngine.Purchasing.Security exceptions thrown by receipt validation.
using System;

namespace UnityEngine.Purchasing.Security
{
    public partial class IAPSecurityException : Exception
    {
        public IAPSecurityException() { }
        public IAPSecurityException(string message) : base(message) { }
    }

    public partial class InvalidBundleIdException : IAPSecurityException { }

    public partial class MissingStoreSecretException : IAPSecurityException { }
}
