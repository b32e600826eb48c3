// Stand-in for the Rhino.Licensing licence validator (the package is not served): only what
// TELSAFEN's LicenseManager calls. It always refuses: no licence is ever valid.
using System;

namespace Rhino.Licensing
{
    /// <summary>Outcome of a licence check.</summary>
    public enum LicenseStatus
    {
        Valid,
        Invalid
    }

    /// <summary>Kind of licence.</summary>
    public enum LicenseType
    {
        None,
        Trial
    }

    /// <summary>Validates the licence file at a path against a public key.</summary>
    public class LicenseValidator
    {
        public LicenseValidator(string publicKey, string licensePath)
        {
        }

        public LicenseType LicenseType
        {
            get { return LicenseType.None; }
        }

        public DateTime ExpirationDate
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>Always refuses.</summary>
        public LicenseStatus CheckValidLicense()
        {
            return LicenseStatus.Invalid;
        }
    }
}
