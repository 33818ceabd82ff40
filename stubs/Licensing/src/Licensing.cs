// Stand-in for the licence service behind 014's CLILicenser (licence key files and the USB dongle).
// It always refuses: no licence is found, no key is accepted and no dongle is present.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace selriren_impl.licensing
{
    /// <summary>
    /// Results of a licence search; the numbers are those of ZENLEVIO.Common.LicenseCode.
    /// </summary>
    public enum LicenseCode
    {
        FileBasedLicense = 1,
        DongleLicense = 2,
        MissingKey = -1
    }

    public static class LicenseService
    {
        /// <summary>
        /// The folder where licence key files are kept.
        /// </summary>
        public static string KeyPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Licenses"); }
        }

        /// <summary>
        /// The identifier of this computer that a key is ordered for: four groups of four
        /// hexadecimal digits taken from a hash of the machine's name and processor count.
        /// </summary>
        public static string ComputerId
        {
            get
            {
                byte[] hash;
                using (var sha = SHA256.Create())
                    hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.ProcessorCount));
                string hex = BitConverter.ToString(hash, 0, 8).Replace("-", "");
                return string.Join("-", hex.Substring(0, 4), hex.Substring(4, 4), hex.Substring(8, 4), hex.Substring(12, 4));
            }
        }

        /// <summary>
        /// Looks for a licence of the product; this stand-in holds none and finds no dongle.
        /// </summary>
        public static LicenseCode FindLicense(uint productType, uint projectId, out string details)
        {
            details = "No licence key and no dongle found.";
            return LicenseCode.MissingKey;
        }
    }
}
