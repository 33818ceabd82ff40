using selriren_impl.licensing;

namespace ZENLEVIO.Common
{
	/// <summary>
	/// The half of CLILicenser that asks the licence service (stubs/Licensing).
	/// </summary>
	public static partial class CLILicenser
	{
		static string KeyPath_()
		{
			return LicenseService.KeyPath;
		}

		static string AppCompId_()
		{
			return LicenseService.ComputerId;
		}

		/// <summary>
		/// Asks the licence service for a licence of the product; null when none is found, and
		/// the reason is then in result.
		/// </summary>
		public static License FindApplicableLicense(ProductType productType, uint? projectId, ref VerificationResult result)
		{
			string details;
			var code = (LicenseCode)LicenseService.FindLicense((uint)productType, projectId ?? 0, out details);
			result.errorCode = code;
			result.details = details;
			if (code <= 0)
				return null;
			var container = code == LicenseCode.DongleLicense ? LicenseContainer.CodeMeter : LicenseContainer.FileBased;
			return new License { containerInfo = new LicenseContainerInfo(true, container), description = new LicenseDescription { container = container } };
		}

		public static string LicenseCodeToString(LicenseCode code)
		{
			switch (code)
			{
				case LicenseCode.FileBasedLicense: return Licenser.TranslatorProvider.Tr("License key file");
				case LicenseCode.DongleLicense: return Licenser.TranslatorProvider.Tr("Dongle license");
				case LicenseCode.MissingKey: return Licenser.TranslatorProvider.Tr("No license key found");
				case LicenseCode.DecryptionError: return Licenser.TranslatorProvider.Tr("License key cannot be decrypted");
				case LicenseCode.IncorrectFormat: return Licenser.TranslatorProvider.Tr("Incorrect license key format");
				case LicenseCode.InvalidSignature: return Licenser.TranslatorProvider.Tr("Invalid license key signature");
				case LicenseCode.VersionNotSupported: return Licenser.TranslatorProvider.Tr("License key version not supported");
				case LicenseCode.ComputerIDMismatch: return Licenser.TranslatorProvider.Tr("License key issued for another computer");
				case LicenseCode.EditionMismatch: return Licenser.TranslatorProvider.Tr("License key issued for another edition");
				case LicenseCode.TimeLimitExceeded: return Licenser.TranslatorProvider.Tr("License time limit exceeded");
				case LicenseCode.ProductVersionMismatch: return Licenser.TranslatorProvider.Tr("License key issued for another product version");
				case LicenseCode.TimeFileCorrupted: return Licenser.TranslatorProvider.Tr("License time file corrupted");
				case LicenseCode.ProcessLimitExceeded: return Licenser.TranslatorProvider.Tr("License process limit exceeded");
				case LicenseCode.MissingProjectID: return Licenser.TranslatorProvider.Tr("License project ID missing");
				case LicenseCode.InvalidProjectID: return Licenser.TranslatorProvider.Tr("Invalid license project ID");
				case LicenseCode.CoreLimitExceeded: return Licenser.TranslatorProvider.Tr("License core limit exceeded");
				case LicenseCode.AttributeMissing: return Licenser.TranslatorProvider.Tr("License attribute missing");
				case LicenseCode.ThreadLimitExceeded: return Licenser.TranslatorProvider.Tr("License thread limit exceeded");
				case LicenseCode.ArchitectureMismatch: return Licenser.TranslatorProvider.Tr("License issued for another architecture");
				case LicenseCode.DLProcessingUnitsLimitExceeded: return Licenser.TranslatorProvider.Tr("License deep learning units limit exceeded");
				default: return Licenser.TranslatorProvider.Tr("Unknown license error");
			}
		}

		/// <summary>
		/// The checker is called when a dongle is attached or removed.
		/// </summary>
		public static void RegisterChecker(string name, LicenseCheckRequest checker)
		{
			lock (callbacks)
				callbacks[name] = checker;
		}

		public static void UnRegisterChecker(string name)
		{
			lock (callbacks)
				callbacks.Remove(name);
		}
	}
}
