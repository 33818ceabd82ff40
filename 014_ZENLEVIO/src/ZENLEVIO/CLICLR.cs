/*
 * Defines licensing data types and a static holder for the license currently in effect.
 * ApplyLicense stores a LicenseDescription in a shared static field, and the CLILicenser
 * properties derive display text and limits from it on every read. User-facing text goes through
 * TranslatorProvider.Tr, which returns the input unchanged when no OnTranslate handler is
 * installed. Many enum values are fixed either explicitly or by their position in the list, and
 * UseType copies several of its values from ProductType, so reordering or inserting members
 * changes numeric codes.
 */
using System;
using System.Collections.Generic;

public class CLRTools
{
}


namespace ZENLEVIO
{
	namespace Common
	{
		namespace Licenser
		{
			public delegate string TranslateDelegate(string msg);

			public class TranslatorProvider
			{
				/// <summary>
				/// Process-wide hook: assign a handler to localise every string passed to Tr;
				/// leaving it null keeps the original text.
				/// </summary>
				public static TranslateDelegate OnTranslate;

				public static string Tr(string msg)
				{
					if (OnTranslate != null)
					{
						return OnTranslate(msg);
					}
					return msg;
				}
			}
		}
	}
}

namespace ZENLEVIO
{
	namespace Common
	{
		public class LicenseException : Exception
		{
			/// <summary>
			/// Holds the code only for the two code-based constructors; the message constructor
			/// leaves it at its default value of zero.
			/// </summary>
			LicenseCode code;
			string message;

			public LicenseException(selriren_impl.licensing.LicenseCode errCode)
			{
				// The other enum type is converted through an explicit cast, so the result depends
				// on the numeric value rather than on the member name.
				code = (LicenseCode) errCode;
			}

			public LicenseException(LicenseCode errCode)
			{
				code = errCode;
			}

			public LicenseException(string message_) : base(message_)
			{
				message = message_;
			}
		}

		/// <summary>
		/// Positive values name the kind of license found, and negative values name verification
		/// failures.
		/// </summary>
		public enum LicenseCode : int
		{
			FileBasedLicense = 1,
			DongleLicense = 2,

			MissingKey = -1,
			DecryptionError = -2,
			IncorrectFormat = -3,
			InvalidSignature = -4,

			VersionNotSupported = -5,

			ComputerIDMismatch = -6,
			EditionMismatch = -7,

			TimeLimitExceeded = -8,
			Unknown = -9,
			ProductVersionMismatch = -10,
			TimeFileCorrupted = -11,
			ProcessLimitExceeded = -12,

			MissingProjectID = -13,
			InvalidProjectID = -14,

			CoreLimitExceeded = -15,
			AttributeMissing = -16,
			ThreadLimitExceeded = -17,
			ArchitectureMismatch = -18,
			DLProcessingUnitsLimitExceeded = -19
		}

		// container type for the license
		public enum LicenseContainer : int
		{
			Invalid = 0,
			FileBased = 1,
			CodeMeter = 2,
			Memory = 4,
			/// <summary>
			/// Values are explicit, so ServerLocal is 3 even though it is declared after Memory.
			/// </summary>
			ServerLocal = 3
		}

		// Indicates that a checking of the dongle status is
		// due to removing or attachment.
		//
		// Used as parameter of LicenseCheckRequest
		public enum DongleEventType : int
		{
			Connected,
			Disconnected,
			/// <summary>
			/// This is an alias with the same value (1) as Disconnected, so the two compare equal
			/// and cannot be told apart at runtime.
			/// </summary>
			DongleRemoved = Disconnected
		}

		// This is a callback which used for requesting a check
		// of the current license state.
		public delegate void LicenseCheckRequest(DongleEventType dongleEvent);


		public static partial class CLILicenser
		{
			// requested CLI license type
			public static ProductType ExpectedLicenseType = ProductType.Professional;
			/// <summary>
			/// Shared by every property below and null until ApplyLicense runs; IsParallelAddon,
			/// ThreadLimit and DLUnitsLimit test for null, but UsedLicenseString and
			/// IsDongleLicenseUsed read its fields directly, so ApplyLicense must be called first.
			/// </summary>
			static LicenseDescription appliedLicense;

			public static string KeyPath
			{
				get
				{
					// Evaluated on every read, so no value is cached in this class.
					return KeyPath_();
				}
			}

			public static string AppCompId
			{
				get
				{
					return AppCompId_();
				}
			}

			// Returns: string containing license-censererd variables
			public static string UsedLicenseString
			{
				get
				{
					string usedLicenseString = null;

					// An empty use-type list is treated as "no license", regardless of the user
					// and organisation names.
					if (appliedLicense.useTypes.Count == 0)
					{
						usedLicenseString = Licenser.TranslatorProvider.Tr("Not registered");
					}
					else
					{
						if (appliedLicense.container == LicenseContainer.CodeMeter)
						{
							string delimeter = ". ";
							usedLicenseString = Licenser.TranslatorProvider.Tr("Running with dongle license") + delimeter;
						}
						// When the container is not CodeMeter, usedLicenseString is still null
						// here, and string concatenation treats null as empty. Example: with
						// userName "A" and orgName "B" in a file license, the result is
						// "Registered to: A (B)".
						usedLicenseString += Licenser.TranslatorProvider.Tr("Registered to: ") + appliedLicense.userName + " (" + appliedLicense.orgName + ")";
					}
					return usedLicenseString;
				}
			}

			// Returns true if the dongle is being used
			public static bool IsDongleLicenseUsed
			{
				get
				{
					return appliedLicense.container == LicenseContainer.CodeMeter;
				}
			}

			public static bool IsParallelAddon
			{
				get
				{
					if (appliedLicense == null)
						return false;

					// No thread limit in the license counts as parallel; otherwise at least four
					// threads are required. Example: a limit of 2 gives false, and a limit of 8
					// gives true.
					return appliedLicense.threadLimit.HasValue ? appliedLicense.threadLimit.Value >= 4 : true;
				}
			}

			// Used Thread Limit
			// Zero value means no license
			public static Nullable<int> ThreadLimit
			{
				get
				{
					if (appliedLicense == null)
						return 0;

					// There are three outcomes: 0 when no license is applied, null when the
					// license sets no limit, and the limit cast to int otherwise. Example: a
					// threadLimit of 16 gives 16.
					return appliedLicense.threadLimit.HasValue ? (int)appliedLicense.threadLimit.Value : new Nullable<int>();
				}
			}

			// Used DL Units Limit
			// Zero value means no license
			public static Nullable<int> DLUnitsLimit
			{
				get
				{
					if (appliedLicense == null)
						return 0;

					// Uses the same three-way mapping as ThreadLimit, applied to dlUnitsLimit.
					return appliedLicense.dlUnitsLimit.HasValue ? (int)appliedLicense.dlUnitsLimit.Value : new Nullable<int>();
				}
			}

			/// <summary>
			/// Static and public, so every caller in the process shares one set of string-keyed
			/// check handlers.
			/// </summary>
			public static Dictionary<string, LicenseCheckRequest> callbacks = new Dictionary<string, LicenseCheckRequest>();

			public static void ApplyLicense(LicenseDescription info)
			{
				// Stores the reference rather than a copy, so later changes to info are visible
				// through every property above.
				appliedLicense = info;
			}


			/// <summary>
			/// module version
			/// </summary>
			public class Version
			{
				public int major;						// major version number
				public int minor;						// minor version number

				public Version(int vmajor, int vminor)
				{
					major = vmajor;
					minor = vminor;
				}

				public Version()
				{
					// The value -1 marks the version as unknown; ToString turns it into an empty
					// string.
					major = -1;
					minor = -1;
				}

				public override string ToString()
				{
					// Both parts must be non-negative. Example: (2,5) gives "2.5", while (2,-1)
					// gives an empty string.
					if (major >= 0 && minor >= 0)
						return major.ToString() + "." + minor.ToString();

					return string.Empty;
				}
			}


			/// <summary>
			/// verification result
			/// </summary>
			public class VerificationResult
			{
				public LicenseCode							errorCode;			// verification error
				public string								details;			// dependent on error code

				public VerificationResult()
				{
					// Starts as MissingKey, so a result that is never filled in reads as a failure
					// rather than a success.
					errorCode = LicenseCode.MissingKey;
				}
			}

			public enum UseType : uint
			{
				Dongle = 1,
				Weaver = 11,

				StudioProfessional = 2,
				StudioSmart = 3,
				StudioRuntime = 4,
				LibraryProfessional = 5,
				LibraryRuntime = 6,
				DeepLearning = 7,
				StudioRuntimeBase = 8,
				StudioRuntimeHMI = 9,
				Filters = 10,

				//
				// Foundation
				//
				FoundationBasic = (uint)ProductType.FoundationBasicRuntime,
				FoundationPro = (uint)ProductType.FoundationProRuntime,

				GenICam = (uint)ProductType.GenICamRuntime,

				Calibration = (uint)ProductType.CalibrationRuntime,

				Barcodes = (uint)ProductType.BarcodesRuntime,
				Datacodes = (uint)ProductType.DatacodesRuntime,
				OCR = (uint)ProductType.OCRRuntime,

				MetrologyBasic = (uint)ProductType.MetrologyBasicRuntime,
				MetrologyPro = (uint)ProductType.MetrologyProRuntime,

				MatchingBasic = (uint)ProductType.MatchingBasicRuntime,
				MatchingPro = (uint)ProductType.MatchingProRuntime,

				Vision3DLite = (uint)ProductType.Vision3DLiteRuntime,
				Vision3DStandard = (uint)ProductType.Vision3DStandardRuntime,
				Vision3DPro = (uint)ProductType.Vision3DProRuntime,

				Photometric = 47,

				//
				// Foundation Filters - legacy types for old clients
				//
				FoundationBasicFilters = (uint)ProductType.FoundationBasicRuntimeFilters,
				FoundationProFilters = (uint)ProductType.FoundationProRuntimeFilters,

				GenICamFilters = (uint)ProductType.GenICamRuntimeFilters,

				CalibrationFilters = (uint)ProductType.CalibrationRuntimeFilters,

				BarcodesFilters = (uint)ProductType.BarcodesRuntimeFilters,
				DatacodesFilters = (uint)ProductType.DatacodesRuntimeFilters,
				OCRFilters = (uint)ProductType.OCRRuntimeFilters,

				MetrologyBasicFilters = (uint)ProductType.MetrologyBasicRuntimeFilters,
				MetrologyProFilters = (uint)ProductType.MetrologyProRuntimeFilters,

				MatchingBasicFilters = (uint)ProductType.MatchingBasicRuntimeFilters,
				MatchingProFilters = (uint)ProductType.MatchingProRuntimeFilters,

				Vision3DLiteFilters = (uint)ProductType.Vision3DLiteRuntimeFilters,
				Vision3DStandardFilters = (uint)ProductType.Vision3DStandardRuntimeFilters,
				Vision3DProFilters = (uint)ProductType.Vision3DProRuntimeFilters,

				PhotometricFilters = 79,

				LibraryProfCN = (uint)ProductType.LibraryProfCN,
				LibraryRuntimeCN = (uint)ProductType.LibraryRuntimeCN,

				DL_DF = (uint)ProductType.DL_DF,
				DL_CO = (uint)ProductType.DL_CO,
				DL_LP = (uint)ProductType.DL_LP,
				DL_DA = (uint)ProductType.DL_DA,
				DL_IS = (uint)ProductType.DL_IS,
				DL_OCR = (uint)ProductType.DL_OCR,
				DL_LO = (uint)ProductType.DL_LO
			}

			/// <summary>
			/// used hardware architecture (CPU)
			/// </summary>
			public enum Architecture : uint
			{
				Windows_PC = 0,
				Linux_PC = 1,
				Linux_ARM = 2
			}

			/// <summary>
			/// available SIMD optimizations
			/// </summary>
			public enum SIMDLevel : uint
			{
				SIMD_OFF = 0,			// SIMD optimizations aren't allowed.
				SIMD_128 = 1,			// 128 bit optimizations are allowed.
				SIMD_256 = 2			// 256 bit optimizations are allowed.
			}


			/// <summary>
			/// Generic Product Code
			/// </summary>
			public enum ProductType : uint
			{
				Nothing = 0,
				Professional = 1,
				Smart = 2,
				HMIRuntime = 3,
				/// <summary>
				/// HMI is an alias for HMIRuntime (3), so both names map to the same value.
				/// </summary>
				HMI = HMIRuntime,
				SELRIRENFilters = 4,
				GigEFilters = 5,
				Executor = 6,
				SELRIRENRuntime = 7,
				SELRIREN = 8,
				SELRIRENAddOn = 9,
				DeepLearning = 10,
				/// <summary>
				/// Members without a value continue from the previous one: Runtime is 11, Weaver is
				/// 12 and DL_Common is 13.
				/// </summary>
				Runtime,
				Weaver,
				DL_Common,

				//
				// Foundation:
				//
				FoundationLite= 32,
				FoundationBasicRuntime,
				FoundationProRuntime,

				GenICamRuntime,

				CalibrationRuntime,

				BarcodesRuntime,
				DatacodesRuntime,
				OCRRuntime,

				MetrologyBasicRuntime,
				MetrologyProRuntime,

				MatchingBasicRuntime,
				MatchingProRuntime,

				Vision3DLiteRuntime,
				Vision3DStandardRuntime,
				Vision3DProRuntime,

				SpecialRuntime,
				PhotometricRuntime,

				//
				// Foundation Filters:
				//
				FoundationLiteFilters	= 64,
				FoundationBasicRuntimeFilters,
				FoundationProRuntimeFilters,

				GenICamRuntimeFilters,

				CalibrationRuntimeFilters,

				BarcodesRuntimeFilters,
				DatacodesRuntimeFilters,
				OCRRuntimeFilters,

				MetrologyBasicRuntimeFilters,
				MetrologyProRuntimeFilters,

				MatchingBasicRuntimeFilters,
				MatchingProRuntimeFilters,

				Vision3DLiteRuntimeFilters,
				Vision3DStandardRuntimeFilters,
				Vision3DProRuntimeFilters,

				SpecialRuntimeFilters,
				PhotometricRuntimeFilters,

				LibraryProfCN = 101,
				LibraryRuntimeCN = 102,

				DL_DF = 200,
				DL_CO = 201,
				DL_LP = 202,
				DL_DA = 203,
				DL_IS = 204,
				DL_OCR = 205,
				DL_LO = 206
			}

			/// <summary>
			/// license attributes
			/// </summary>
			public enum LicenseAttribute : uint
			{
				DL_TRAINING = 0,

				// Deep learning execution limitations
				DL_PLATFORM_ALL = 50,
				DL_PLATFORM_CPU = 51,
				DL_PLATFORM_GPU = 52,
				DL_PLATFORM_Movidius = 53,

				// feature attributes
				LICENSE_SHARING = 1000,
				LICENSE_SUBSCRIPTION = 1001
			}

			/// <summary>
			/// license holders
			/// </summary>
			public enum LicenseHolder : uint
			{
				DRAMEVAN = 42,
				WELSAVO = 77,
				ELREBEX = 78
			}

			public enum BlockType : uint
			{
				/// <summary>
				/// Only the first member is numbered, and the rest follow by position, ending with
				/// DLUnitsLimit at 19. Inserting a member shifts every member after it.
				/// </summary>
				ComputerID = 1,
				UseType,
				ProcessLimit,
				UserName,
				OrgName,
				TimeID,
				TimeLimit,
				Version,
				ProjectID,
				MaxSIMDLevel,
				MaxProcessingThreads,
				CoreLimit,
				Attributes,
				ThreadLimit,
				Comment,
				Architecture,
				UUID,
				DlPlatform,
				DLUnitsLimit
			}


			public class LicenseContainerInfo
			{
				/// <summary>
				/// Set only by the constructor here; the file path, file name and dongle fields
				/// start empty or zero until a caller fills them in.
				/// </summary>
				public bool							isValid;
				public LicenseContainer				container;
				public string							filePath;					// license file path
				public string							fileName;					// license file name
				public int							dongleMask;
				public int							dongleSerialNumber;

				public LicenseContainerInfo(bool valid, LicenseContainer licenseContainer)
				{
					this.isValid = valid;
					this.filePath = string.Empty;
					this.fileName = string.Empty;
					this.dongleMask = 0;
					this.dongleSerialNumber = 0;
					this.container = licenseContainer;
				}
			}


			public class LicenseDescription
			{
				public string								computerID;				// computer ID
				public List<UseType>						useTypes;				// use types
				public uint								processLimit;			// process limit
				public string								userName;				// user name
				public string								orgName;				// organization name
				public long								timeId;					// time id
				public long								timeLimit;				// time limit
				public Version								version;				// version number
				public uint								projectID;				// project ID
				public LicenseContainer					container;				// container type
				public Nullable<SIMDLevel>					maxSimdLevel;			// SIMD level
				public Nullable<uint>						maxProcessingThreads;	// used processing threads limit
				public Nullable<uint>						coreLimit;				// used cores limit
				public Nullable<uint>						threadLimit;			// used threads limit
				public Nullable<uint>						dlUnitsLimit;			// DL Processing Unit limit
				public Nullable<Architecture>				architecture;			// expected architecture
				public bool								formatValid;

				public LicenseDescription()
				{
					this.computerID = string.Empty;
					this.useTypes = new List<UseType>();
					// These are the defaults: one process, time id and time limit of -1, project
					// 0, an Invalid container, and all optional limits left without a value, which
					// the CLILicenser properties read as "no limit".
					this.processLimit = 1;
					this.userName = string.Empty;
					this.orgName = string.Empty;
					this.timeId = -1;
					this.timeLimit = -1;
					this.projectID = 0;
					this.version = new Version();
					this.container = LicenseContainer.Invalid;
					this.maxSimdLevel = new Nullable<SIMDLevel>();
					this.maxProcessingThreads = new Nullable<uint>();
					this.coreLimit = new Nullable<uint>();
					this.threadLimit = new Nullable<uint>();
					this.dlUnitsLimit = new Nullable<uint>();
					this.architecture = new Nullable<Architecture>();
					this.formatValid = false;
				}

				public bool HasUseType(UseType useType)
				{
					// Returns false instead of throwing when useTypes has been set to null.
					return (useTypes != null && useTypes.Contains(useType));
				}
			}

			public class License
			{
				public LicenseContainerInfo				containerInfo;
				public LicenseDescription					description;
			}
		}
	}
}
