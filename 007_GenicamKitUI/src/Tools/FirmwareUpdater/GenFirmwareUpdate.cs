/*
 * Loads a firmware update archive, validates its update description, and runs a chosen update
 * procedure against a device. The archive is an outer zip that holds a nested "package.zip", which
 * in turn holds "control.xml". Load opens both archives, checks the schema version attributes,
 * validates the XML against an embedded schema, then turns each Procedure element into typed steps
 * and each Update element into a GenUpdate. BeginUpdate checks the update's conditions on the
 * device and looks up its procedure by ID, then runs PerformUpdate on a thread-pool task.
 * PerformUpdate verifies every step before executing any, then executes them in order and reports
 * progress weighted by each step's expected duration. The nested package archive is shared with
 * the file-upload steps, so it must stay open until the update ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using static ZENLEVIO.Common.Translator;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
    /// <summary>
    /// Instances come only from Load, because the constructor is private. Dispose simply calls
    /// Close.
    /// </summary>
    class GenFirmwareUpdate : IDisposable
    {
        /// <summary>
        /// ReportProgress is raised from inside PerformUpdate, which runs inside Task.Run, so
        /// handlers are called on a thread-pool thread, not on the thread that called BeginUpdate.
        /// </summary>
        public delegate void ReportProgressDelegate(object sender, ReportProgressEventArgs e);
        public event ReportProgressDelegate ReportProgress;

        /// <summary>
        /// Outer archive, opened from the file path; the nested package is read out of it.
        /// </summary>
        ZipFile gufZip;
        /// <summary>
        /// Nested package archive opened from gufZip. The same object is handed to every
        /// GenFileUploadStep, which reads files from it during both Verify and Execute, so it must
        /// not be closed while an update runs.
        /// </summary>
        ZipFile packageZip;
        /// <summary>
        /// Both lists are read-only wrappers assigned at the end of LoadControlXml; they stay null
        /// until a load succeeds.
        /// </summary>
        IList<GenUpdateProcedure> procedures;
        IList<GenUpdate> updates;
        string gufFileName;
        /// <summary>
        /// Null when the caller gave a blank language; steps then fall back to their default
        /// description.
        /// </summary>
        string userLanguage;

        public string FileName { get { return gufFileName; } }
        public IList<GenUpdate> Updates { get { return updates; } }

        private GenFirmwareUpdate() { }

        /// <summary>
        /// Scans the list in a linear pass and returns null when no ID matches. It throws when two
        /// procedures share the ID, so duplicates are only detected when that ID is requested, not
        /// at load time.
        /// </summary>
        GenUpdateProcedure GetProcedure(string id)
        {
            GenUpdateProcedure ret = null;
            foreach (GenUpdateProcedure p in procedures)
            {
                if (p.Id == id)
                {
                    if (ret == null)
                        ret = p;
                    else
                        throw new GenFirmwareException(string.Format("Multiple procedures with ID \"{0}\" defined in the update description.", id));
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs in two phases. First every step is verified against the device's current node set;
        /// only if all pass are the steps executed in order, and the first failing step stops the
        /// run.
        /// </summary>
        void PerformUpdate(GenUpdateProcedure procedure, IGenUpdatableDevice device)
        {
            // Initial report with zero completed and zero step duration, so listeners see the
            // total before any step starts.
            if (ReportProgress != null)
                ReportProgress(this, new ReportProgressEventArgs("Verifying update", 0, 0, procedure.TotalExpectedDuration));

            // Verify the new firmware
            try
            {
                // The empty-procedure check sits inside the try, so it reaches the caller with the
                // "verification failed" prefix.
                if (procedure.Steps.Count == 0)
                    throw new GenFirmwareException("Update procedure is empty.");

                GenNodeSet nodeSet = device.OpenDevice();
                bool newFirmware = false;
                for (int i = 0; i < procedure.Steps.Count; i++)
                {
                    GenProcedureStep step = procedure.Steps[i];
                    step.Verify(nodeSet, newFirmware);
                    // A reset as the very first step does not set the flag. Any later reset does,
                    // so the steps after it may name features that only the new firmware has.
                    // Example: for [FeatureWrite, DeviceReset, FeatureAssert], the first two are
                    // verified with false and the assert with true, so its feature may be absent
                    // right now.
                    if (i > 0 && step is GenDeviceResetStep)
                        newFirmware = true;   // Some steps may fail if done after the firmware update + device reset
                }
            }
            catch (Exception ex)
            {
                // Every verification error is wrapped, including GenFirmwareException from the
                // steps; no step has executed at this point.
                throw new GenFirmwareException("Unable to start the update process. Firmware package verification failed. " + ex.Message, ex);
            }

            // Perform the update
            int completedDuration = 0;
            for (int i = 0; i < procedure.Steps.Count; i++)
            {
                GenProcedureStep step = procedure.Steps[i];

                if (ReportProgress != null)
                {
                    string description = step.Description;
                    // A blank step description is replaced, e.g. "Step 2 out of 5" for the second
                    // of five steps.
                    if (string.IsNullOrWhiteSpace(description))
                        description = string.Format("Step {0} out of {1}", i + 1, procedure.Steps.Count);
                    // Example: durations 100, 300 and 600 give a total of 1000; the third step is
                    // reported with 400 completed and 600 for the step.
                    ReportProgress(this, new ReportProgressEventArgs(description, completedDuration, step.ExpectedDuration, procedure.TotalExpectedDuration));
                }

                try
                {
                    step.Execute(device);
                }
                catch (Exception ex)
                {
                    // The step number in the message is one-based, matching the fallback
                    // description.
                    throw new GenFirmwareException(string.Format("Device firmware update failed. Failed to perform step #{0} ({1}). {2}", i + 1, step.Description, ex.Message), ex);
                }

                completedDuration += step.ExpectedDuration;
            }

            device.CloseDevice();
        }

        /// <summary>
        /// Argument, archive, applicability and procedure checks run synchronously and throw
        /// directly to the caller. Errors from the update itself surface only through the returned
        /// Task.
        /// </summary>
        public System.Threading.Tasks.Task BeginUpdate(GenUpdate update, IGenUpdatableDevice device)
        {
            if (update == null)
                throw new ArgumentNullException("update");
            if (device == null)
                throw new ArgumentNullException("device");
            // packageZip is null after Close, so a closed instance is rejected here.
            if (packageZip == null || packageZip.FilesCount == 0)
                throw new GenFirmwareException("Firmware update archive is not loaded.");
            // Conditions are evaluated on the node set from OpenDevice; PerformUpdate calls
            // OpenDevice again for verification.
            if (!update.CheckConditions(device.OpenDevice()))
                throw new GenFirmwareException("Update is not applicable for this device.");

            // Find the procedure
            GenUpdateProcedure procedure = GetProcedure(update.ProcedureId);
            if (procedure == null)
                throw new GenFirmwareException(string.Format("Procedure \"{0}\" is not defined in the update description.", update.ProcedureId));

            // Start update
            return System.Threading.Tasks.Task.Run(() => PerformUpdate(procedure, device));
        }
        #region Loading and parsing

        /// <summary>
        /// Returns a fully loaded instance or throws a GenFirmwareException that names the file and
        /// wraps the inner error. A blank language code becomes null, so description lookup skips
        /// the user-language step.
        /// </summary>
        public static GenFirmwareUpdate Load(string filePath, string languageCode)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("Empty file name specified.");
            if (string.IsNullOrWhiteSpace(languageCode))
                languageCode = null;

            // Only the file name part is kept, for messages and FileName; the full path is used
            // for opening.
            string gufFileName = Path.GetFileName(filePath);

            GenFirmwareUpdate ret = new GenFirmwareUpdate();
            try
            {
                ret.gufFileName = gufFileName;
                ret.userLanguage = languageCode;
                ret.LoadInternal(filePath);
                return ret;
            }
            catch (Exception ex)
            {
                // Close checks each archive for null, so it releases whatever LoadInternal managed
                // to open before the failure.
                ret.Close();
                throw new GenFirmwareException(string.Format("Unable to load the file \"{0}\". {1}", gufFileName, ex.Message), ex);
            }
        }

        /// <summary>
        /// Loads in a fixed order: outer archive, nested package, then control.xml. Each stage has
        /// its own message, and Load adds the file name on top, so one failure yields a chained
        /// message.
        /// </summary>
        void LoadInternal(string path)
        {
            int index;

            // Load the GUF archive
            try
            {
                // InvalidZipFormatException is caught separately to report a file that is not a
                // valid update or is corrupted; any other error keeps its own message.
                gufZip = ZipFile.Open(path);
            }
            catch (InvalidZipFormatException ex)
            {
                throw new GenFirmwareException("File is not a valid GenICam Firmware Update or is corrupted.", ex);
            }
            catch (Exception ex)
            {
                throw new GenFirmwareException("Unable to load GUF firmware archive. " + ex.Message, ex);
            }

            // Load the package
            index = gufZip.FindFile("package.zip");
            if (index < 0)
                throw new GenFirmwareException("File is not a valid GenICam Firmware Update (\"package.zip\" not found in the firmware archive).");
            try
            {
                packageZip = gufZip.OpenStoredZip(index);
            }
            catch (Exception ex)
            {
                throw new GenFirmwareException("Unable to load the nested \"package.zip\" file from the GUF archive. " + ex.Message, ex);
            }

            // Load the control.xml
            index = packageZip.FindFile("control.xml");
            if (index < 0)
                throw new GenFirmwareException("File \"control.xml\" not found in the firmware archive.");
            try
            {
                // The whole entry is read into a read-only MemoryStream. Errors from
                // LoadControlXml, including its own GenFirmwareExceptions, are wrapped again with
                // the "Failed to load" prefix.
                using (Stream controlStream = new MemoryStream(packageZip.LoadFileData(index), false))
                    LoadControlXml(controlStream);
            }
            catch (Exception ex)
            {
                throw new GenFirmwareException("Failed to load \"control.xml\" file from the firmware archive. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds and compiles a new schema set from an embedded resource on each call. The
        /// resource name must match the manifest name exactly; otherwise GetManifestResourceStream
        /// returns null and reading the schema fails.
        /// </summary>
        static XmlSchemaSet LoadXmlSchema()
        {
            XmlSchemaSet ret = new XmlSchemaSet();
            using (Stream schemaStream = typeof(GenFirmwareUpdate).Assembly.GetManifestResourceStream("GenicamKit.UI.Tools.FirmwareUpdater.GenFwUpdateSchema_Version_1_0.xsd"))
                ret.Add(XmlSchema.Read(schemaStream, null));
            ret.Compile();
            return ret;
        }

        /// <summary>
        /// Returns null for a missing root element, a missing attribute, or a non-integer value.
        /// Example: SchemaMajorVersion="1" and SchemaMinorVersion="0" give 1.0, while a major value
        /// of "1.5" fails int.TryParse and gives null.
        /// </summary>
        static Version LoadGufSchemaVersion(XmlDocument document)
        {
            if (document == null || document.DocumentElement == null) return null;

            XmlAttribute major = document.DocumentElement.Attributes["SchemaMajorVersion"];
            XmlAttribute minor = document.DocumentElement.Attributes["SchemaMinorVersion"];

            if (major == null || minor == null) return null;

            int iMajor, iMinor;
            if (!int.TryParse(major.Value, out iMajor) || !int.TryParse(minor.Value, out iMinor)) return null;

            return new Version(iMajor, iMinor);
        }

        /// <summary>
        /// The version is checked before schema validation, so a description written for another
        /// schema version fails with a version error rather than a validation error.
        /// </summary>
        void LoadControlXml(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);

            // Check the version
            Version schemaVersion = LoadGufSchemaVersion(document);
            if (schemaVersion == null)
                throw new GenFirmwareException("Update description control xml schema version definition is missing or invalid.");
            if (schemaVersion.Major != 1 || schemaVersion.Minor != 0)
                throw new GenFirmwareException("Update description control xml schema version is not supported.");

            // Verify the update description
            try
            {
                document.Schemas = LoadXmlSchema();
                // With a null handler, Validate throws on the first schema error, and the catch
                // below wraps it.
                document.Validate(null);
            }
            catch (Exception ex)
            {
                throw new GenFirmwareException("Update description control xml verification failed. " + ex.Message, ex);
            }

            // Read procedures
            List<GenUpdateProcedure> procedureList = new List<GenUpdateProcedure>();
            // GetElementsByTagName searches all descendants, not only direct children. Procedures
            // are built in document order, and any step parse error aborts the load.
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Procedure").OfType<XmlElement>())
                procedureList.Add(new GenUpdateProcedure(element, userLanguage, packageZip));
            if (procedureList.Count == 0)
                throw new GenFirmwareException("No procedures defined in the description control xml file.");

            // Read update instructions
            List<GenUpdate> updateList = new List<GenUpdate>();
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Update").OfType<XmlElement>())
                updateList.Add(new GenUpdate(element, userLanguage));
            if (updateList.Count == 0)
                throw new GenFirmwareException("No updates defined in the description control xml file.");

            // Both fields are assigned only after both loops succeed, so a failed load never
            // leaves partial lists.
            procedures = procedureList.AsReadOnly();
            updates = updateList.AsReadOnly();
        }

        #endregion

        /// <summary>
        /// Repeated calls do nothing more. The nested archive is closed first, then the outer
        /// archive it was opened from.
        /// </summary>
        public void Close()
        {
            if (packageZip != null)
            {
                packageZip.Close();
                packageZip = null;
            }
            if (gufZip != null)
            {
                gufZip.Close();
                gufZip = null;
            }
        }
        public void Dispose() { Close(); }
    }

    /// <summary>
    /// Base for all procedure steps. Load reads the shared Description and ExpectedDuration, then
    /// calls LoadStep for the subtype's parameters. PerformUpdate calls Verify on every step before
    /// calling Execute on any.
    /// </summary>
    abstract class GenProcedureStep
    {
        public string Description { get; private set; }
        public int ExpectedDuration { get; private set; }

        /// <summary>
        /// Returns the text of the first Description element whose language matches. A missing or
        /// blank Lang counts as the empty string, and a null lang matches the first Description of
        /// any language.
        /// </summary>
        static string FindDescription(XmlElement node, string lang)
        {
            foreach (XmlElement description in node.GetElementsByTagName("Description").OfType<XmlElement>())
            {
                XmlAttribute langAttr = description.Attributes["Lang"];
                string itemLang = (langAttr != null && !string.IsNullOrWhiteSpace(langAttr.Value)) ? langAttr.Value : string.Empty;
                if (lang == null || itemLang == lang)
                    return description.InnerText;
            }
            return null;
        }

        public void Load(XmlElement node, string lang)
        {
            string description = null;

            // A null or empty language skips the user-language lookup entirely.
            if (!string.IsNullOrEmpty(lang))
                description = FindDescription(node, lang);
            // Fallback chain: the user language (e.g. "de"), then a description with no Lang, then
            // "en", then the first description of any language, and finally an empty string.
            Description = description ?? FindDescription(node, string.Empty) ?? FindDescription(node, "en") ?? FindDescription(node, null) ?? string.Empty;

            // A missing or non-integer ExpectedDurationMs gives 1, so the step still counts in the
            // total. Parsed values are not range-checked.
            XmlElement expectedDurationNode = node["ExpectedDurationMs"];
            int expectedDuration;
            if (expectedDurationNode != null && int.TryParse(expectedDurationNode.InnerText, out expectedDuration))
                ExpectedDuration = expectedDuration;
            else
                ExpectedDuration = 1;

            LoadStep(node);
        }

        protected abstract void LoadStep(XmlElement node);
        /// <summary>
        /// Reads a direct child element by name; the text is returned untrimmed. A missing element
        /// always throws. Whitespace-only text throws unless allowEmpty is true.
        /// </summary>
        protected static string LoadParameter(XmlElement node, string name, bool allowEmpty = false)
        {
            XmlElement el = node[name];
            if (el == null)
                throw new GenFirmwareException(string.Format("Step obligatory parameter \"{0}\" is missing.", name));

            string ret = el.InnerText;
            if (!allowEmpty && string.IsNullOrWhiteSpace(ret))
                throw new GenFirmwareException(string.Format("Step obligatory parameter \"{0}\" is empty.", name));

            return ret;
        }

        public abstract void Verify(GenNodeSet nodeSet, bool newFirmware);
        public abstract void Execute(IGenUpdatableDevice device);
    }

    /// <summary>
    /// Stores the value as text; it is parsed per node type once in Verify and again in Execute.
    /// </summary>
    class GenFeatureWriteStep : GenProcedureStep
    {
        string featureName;
        string value;

        protected override void LoadStep(XmlElement node)
        {
            featureName = LoadParameter(node, "FeatureName");
            // Value may be empty, which a string feature accepts; for the other types an empty
            // value fails parsing in Verify.
            value = LoadParameter(node, "Value", true);
        }

        #region Value parsing help functions

        /// <summary>
        /// Accepts exactly "true" or "false" (case-sensitive), or the integers 0 and 1. "True" or
        /// "2" throw FormatException, which Verify turns into an invalid-value message.
        /// </summary>
        static bool ParseBool(string value)
        {
            if (string.Equals(value, "true", StringComparison.Ordinal)) return true;
            if (string.Equals(value, "false", StringComparison.Ordinal)) return false;

            int i;
            if (int.TryParse(value, out i))
            {
                if (i == 0) return false;
                if (i == 1) return true;
            }

            throw new FormatException();
        }
        static int ParseHex(char c)
        {
            if (c >= '0' && c <= '9')
                return c - '0';
            if (c >= 'a' && c <= 'f')
                return 10 + (c - 'a');
            if (c >= 'A' && c <= 'F')
                return 10 + (c - 'A');
            throw new FormatException();
        }
        /// <summary>
        /// Accepts an optional 0x or 0X prefix followed by an even number of hex digits, at least
        /// two. Example: "0x0A1B" gives {0x0A, 0x1B}; "ABC" has odd length and throws; inner spaces
        /// fail as invalid digits.
        /// </summary>
        static byte[] ParseHex(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex))
                throw new FormatException();
            hex = hex.Trim();
            if (hex.Length >= 2 && hex[0] == '0' && char.ToLowerInvariant(hex[1]) == 'x')
                hex = hex.Substring(2);
            if (hex.Length < 2 || hex.Length % 2 != 0)
                throw new FormatException();
            byte[] ret = new byte[hex.Length / 2];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = (byte)((ParseHex(hex[i * 2]) << 4) | ParseHex(hex[i * 2 + 1]));
            return ret;
        }
        /// <summary>
        /// Shortens values for messages, e.g. a 200-character hex string shows its first 50
        /// characters plus "...".
        /// </summary>
        static string ValueToDisplay(string value)
        {
            if (value == null) return "<null>";
            if (value.Length > 50) return value.Substring(0, 50) + "...";
            return value;
        }

        #endregion

        /// <summary>
        /// A missing or unimplemented feature is tolerated only after a reset step. Otherwise the
        /// value must parse and fit the node's type. Type errors throw FormatException or
        /// OverflowException, which the catches below convert into messages.
        /// </summary>
        public override void Verify(GenNodeSet nodeSet, bool newFirmware)
        {
            Node node = nodeSet.PeekNode(featureName);
            if (node == null || !node.IsImplemented())
            {
                if (newFirmware)
                    return;
                throw new GenFirmwareException(string.Format("Parameter \"{0}\" is not implemented by the device.", featureName));
            }

            try
            {
                if (node is IntegerNode)
                {
                    IntegerNode integerNode = (IntegerNode)node;
                    // long.Parse itself throws OverflowException for numbers outside the long
                    // range, so they get the same out-of-range message.
                    long iValue = long.Parse(value);
                    if (iValue < integerNode.GetMin() || iValue > integerNode.GetMax())
                        throw new OverflowException();
                }
                else if (node is FloatNode)
                {
                    FloatNode floatNode = (FloatNode)node;
                    // Invariant culture, so "1.5" parses the same on every system.
                    double fValue = double.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                    // Each bound is checked only when the node reports having it.
                    if ((floatNode.HasMin() && fValue < floatNode.GetMin()) || (floatNode.HasMax() && fValue > floatNode.GetMax()))
                        throw new OverflowException();
                }
                else if (node is BooleanNode)
                {
                    ParseBool(value);
                }
                else if (node is StringNode)
                {
                    StringNode stringNode = (StringNode)node;
                    if (value.Length > stringNode.GetMaxLength())
                        throw new FormatException();
                }
                else if (node is EnumerationNode)
                {
                    EnumerationNode enumNode = (EnumerationNode)node;
                    // The value must be the name of an implemented entry.
                    if (!enumNode.GetImplementedEntries().Any(entry => entry.Name == value))
                        throw new FormatException();
                }
                else if (node is RegisterNode)
                {
                    RegisterNode regNode = (RegisterNode)node;
                    // The decoded byte count may be shorter than the register but not longer.
                    if (ParseHex(value).Length > regNode.GetLength())
                        throw new OverflowException();
                }
                else
                    throw new GenFirmwareException(string.Format("Setting feature \"{0}\" of type {1} is not supported.", featureName, node.GetPrimaryInterfaceName()));
            }
            catch (FormatException ex)
            {
                throw new GenFirmwareException(string.Format("Value \"{0}\" is invalid for feature \"{1}\" of type {2}.", ValueToDisplay(value), featureName, node.GetPrimaryInterfaceName()), ex);
            }
            catch (OverflowException ex)
            {
                throw new GenFirmwareException(string.Format("Value \"{0}\" is out of a valid range of feature \"{1}\".", ValueToDisplay(value), featureName), ex);
            }
        }
        /// <summary>
        /// Resolves the node again on the device from OpenDevice, which after a reset step is the
        /// reopened device, then parses and writes the value.
        /// </summary>
        public override void Execute(IGenUpdatableDevice device)
        {
            Node node = device.OpenDevice().GetNode(featureName);

            if (node is IntegerNode)
            {
                IntegerNode integerNode = (IntegerNode)node;
                integerNode.SetValue(long.Parse(value));
            }
            else if (node is FloatNode)
            {
                FloatNode floatNode = (FloatNode)node;
                floatNode.SetValue(double.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (node is BooleanNode)
            {
                BooleanNode boolNode = (BooleanNode)node;
                boolNode.SetValue(ParseBool(value));
            }
            else if (node is StringNode)
            {
                StringNode stringNode = (StringNode)node;
                stringNode.SetValue(value);
            }
            else if (node is EnumerationNode)
            {
                EnumerationNode enumNode = (EnumerationNode)node;
                EnumerationNode.Entry enumEntry = enumNode.GetAllEntries().FirstOrDefault(e => e.Name == value);
                if (enumEntry == null)
                    throw new GenFirmwareException(string.Format("Enumeration entry \"{0}\" not found in parameter \"{1}\".", value, featureName));
                // Writes the entry's integer value, found by matching its name among all entries.
                enumNode.SetIntValue(enumEntry.Value);
            }
            else if (node is RegisterNode)
            {
                RegisterNode regNode = (RegisterNode)node;
                regNode.Write(ParseHex(value));
            }
            else throw new GenFirmwareException(string.Format("Setting feature \"{0}\" of type {1} is not supported.", featureName, node.GetPrimaryInterfaceName()));
        }
    }

    class GenFeatureExecuteStep : GenProcedureStep
    {
        string featureName;
        /// <summary>
        /// Stays 0 when the element is missing or not an integer; a parsed value must be between 0
        /// and 3600000.
        /// </summary>
        int executionTimeout;

        protected override void LoadStep(XmlElement node)
        {
            featureName = LoadParameter(node, "FeatureName");
            XmlElement timeoutNode = node["MaximumExecutionTimeoutMs"];

            int intVal;
            if (timeoutNode != null && int.TryParse(timeoutNode.InnerText, out intVal))
            {
                executionTimeout = intVal;
                if (executionTimeout < 0 || executionTimeout > 3600000)
                    throw new GenFirmwareException("Invalid execution timeout value in a feature execution step.");
            }
        }

        public override void Verify(GenNodeSet nodeSet, bool newFirmware)
        {
            Node node = nodeSet.PeekNode(featureName);
            if (node == null || !node.IsImplemented())
            {
                if (newFirmware)
                    return;
                // Clearing the node makes the type check below report the missing command.
                node = null;
            }
            if (!(node is CommandNode))
                throw new GenFirmwareException(string.Format("Device does not provide the \"{0}\" command to execute.", featureName));
        }
        public override void Execute(IGenUpdatableDevice device)
        {
            CommandNode node = device.OpenDevice().GetNode(featureName) as CommandNode;
            if (node == null)
                throw new GenFirmwareException(string.Format("Device does not provide the \"{0}\" command to execute.", featureName));

            node.Execute();

            // Wait until the command execution is finished
            System.Threading.Thread.Sleep(20);
            int timeout = Math.Max(750, executionTimeout) + 250;
            int time = Environment.TickCount;
            while (!node.IsDone())
            {
                if (Environment.TickCount - time > timeout)
                    throw new GenFirmwareException("Timeout while waiting for command execution to finish.");
                System.Threading.Thread.Sleep(200);
            }
        }
    }

    class GenFileUploadStep : GenProcedureStep
    {
        readonly ZipFile package;
        string deviceFileName, fileName;

        public GenFileUploadStep(ZipFile package)
        {
            if (package == null)
                throw new ArgumentNullException("package");
            this.package = package;
        }

        protected override void LoadStep(XmlElement node)
        {
            deviceFileName = LoadParameter(node, "DeviceFileName");
            fileName = LoadParameter(node, "FileName");
        }

        byte[] LoadFile()
        {
            // The whole file is read from the nested package; Verify reads it only to prove it is
            // present and readable, and Execute reads it again to upload.
            int index = package.FindFile(fileName);
            if (index < 0)
                throw new GenFirmwareException(string.Format("File \"{0}\" is not present in the update package.", fileName));
            try
            {
                return package.LoadFileData(index);
            }
            catch (Exception ex)
            {
                throw new GenFirmwareException(string.Format("Unable to access file \"{0}\" in the update archive. {1}", fileName, ex.Message), ex);
            }
        }

        public override void Verify(GenNodeSet nodeSet, bool newFirmware)
        {
            LoadFile();
            // The device must already list the target file in the file access of its current node
            // set.
            if (!nodeSet.FileAccess.HasFile(deviceFileName))
                throw new GenFirmwareException(string.Format("Device does not provide a file named \"{0}\" over the File Control Access protocol.", deviceFileName));
        }
        public override void Execute(IGenUpdatableDevice device)
        {
            byte[] data = LoadFile();
            device.OpenDevice().FileAccess.UploadFile(deviceFileName, data);
        }
    }

    class GenFeatureAssertStep : GenProcedureStep
    {
        string featureName;
        System.Text.RegularExpressions.Regex pattern;
        string message;

        protected override void LoadStep(XmlElement node)
        {
            featureName = LoadParameter(node, "FeatureName");
            string regex = LoadParameter(node, "AssertPattern");

            try
            {
                // Singleline lets '.' match newlines. The pattern is not anchored, so it matches
                // anywhere in the value unless it uses ^ and $; for example "1\.2" matches
                // "v1.2.3".
                pattern = new System.Text.RegularExpressions.Regex(regex, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
            }
            catch (ArgumentException ex)
            {
                throw new GenFirmwareException(string.Format("Invalid pattern of feature assertion step for feature \"{0}\". {1}", featureName, ex.Message), ex);
            }

            XmlElement messageNode = node["Message"];
            // A whitespace-only message is ignored, leaving null so the generic failure message is
            // used.
            if (messageNode != null && !string.IsNullOrWhiteSpace(messageNode.InnerText))
                message = messageNode.InnerText;
        }

        public override void Verify(GenNodeSet nodeSet, bool newFirmware)
        {
            Node node = nodeSet.PeekNode(featureName);
            if (node == null || !node.IsImplemented())
            {
                if (newFirmware)
                    return;
                throw new GenFirmwareException(string.Format("Parameter \"{0}\" is not implemented by the device.", featureName));
            }
            if (!(node is IntegerNode || node is FloatNode || node is BooleanNode || node is StringNode))
                throw new GenFirmwareException(string.Format("Feature assertion is not supported for the parameter of type \"{0}\".", node.GetPrimaryInterfaceName()));
        }
        public override void Execute(IGenUpdatableDevice device)
        {
            Node node = device.OpenDevice().GetNode(featureName);
            bool matches;

            // Readability is checked only here, at execute time.
            if (!node.IsReadable())
                throw new GenFirmwareException(string.Format("Feature assertion failed. Parameter \"{0}\" is not readable.", featureName));

            if (node is EnumerationNode)
            {
                EnumerationNode enumNode = (EnumerationNode)node;
                // An enumeration passes if any implemented entry's name matches the pattern.
                matches = enumNode.GetImplementedEntries().Any(e => pattern.IsMatch(e.Name));
            }
            else
                matches = pattern.IsMatch(node.GetString());

            if (!matches)
            {
                if (string.IsNullOrWhiteSpace(message))
                    throw new GenFirmwareException(string.Format("Update assertion failed for feature \"{0}\" in update step \"{1}\".", featureName, Description));
                else
                    throw new GenFirmwareException("Update assertion failed. " + message);
            }
        }
    }

    class GenDeviceResetStep : GenProcedureStep
    {
        const int MaxDiscoveryDelay = 45 * 60 * 1000;   // 45 minutes
        /// <summary>
        /// Defaults to 0 when the element is absent. A present element must hold an integer from 0
        /// to MaxDiscoveryDelay; a blank value is an error here rather than falling back to the
        /// default.
        /// </summary>
        int discoveryDelay;

        protected override void LoadStep(XmlElement node)
        {
            XmlElement discoveryDelayNode = node["DeviceDiscoveryDelayMs"];
            if (discoveryDelayNode != null)
            {
                string discoveryDelayStr = discoveryDelayNode.InnerText;
                if (string.IsNullOrWhiteSpace(discoveryDelayStr) || !int.TryParse(discoveryDelayStr, out discoveryDelay) || discoveryDelay < 0 || discoveryDelay > MaxDiscoveryDelay)
                    throw new GenFirmwareException("Invalid device discovery delay for a device reset step.");
            }
        }

        public override void Verify(GenNodeSet nodeSet, bool newFirmware)
        {
            // The check ignores newFirmware, so every reset step, even one after an earlier reset,
            // needs the DeviceReset command on the current node set.
            CommandNode resetNode = nodeSet.PeekNode("DeviceReset") as CommandNode;
            if (resetNode == null || !resetNode.IsImplemented())
                throw new GenFirmwareException("Device does not provide the DeviceReset command to execute.");
        }
        public override void Execute(IGenUpdatableDevice device)
        {
            device.RebootDevice();
            // Waits at least 500 ms: a delay of 0 gives 500, and 10000 gives 10000. The device is
            // then reopened with an argument of 180000.
            System.Threading.Thread.Sleep(Math.Max(500, discoveryDelay));
            device.OpenDevice(3 * 60 * 1000);
        }
    }

    /// <summary>
    /// The Id attribute must be non-blank. Every direct child element must name a known step type
    /// and becomes a step in document order. TotalExpectedDuration is the sum of the step durations
    /// but never below 1, e.g. a single step with duration 0 still gives 1.
    /// </summary>
    class GenUpdateProcedure
    {
        public readonly string Id;
        public readonly int TotalExpectedDuration;
        public readonly IList<GenProcedureStep> Steps;

        public GenUpdateProcedure(XmlElement node, string lang, ZipFile package)
        {
            XmlAttribute idNode = node.Attributes["Id"];
            if (idNode == null || string.IsNullOrWhiteSpace(idNode.Value))
                throw new GenFirmwareException("ID for an Update Procedure is not defined.");
            Id = idNode.Value;

            List<GenProcedureStep> steps = new List<GenProcedureStep>();
            int totalDuration = 0;
            // OfType<XmlElement> skips text and comment nodes but keeps every child element.
            foreach (XmlElement stepNode in node.ChildNodes.OfType<XmlElement>())
            {
                GenProcedureStep step = CreateStep(stepNode.Name, package);
                if (step == null) throw new GenFirmwareException(string.Format("Unknown procedure step type \"{0}\".", stepNode.Name));
                step.Load(stepNode, lang);
                steps.Add(step);
                totalDuration += step.ExpectedDuration;
            }

            TotalExpectedDuration = Math.Max(1, totalDuration);
            Steps = steps.AsReadOnly();
        }

        /// <summary>
        /// Matches element names exactly and case-sensitively; only the upload step receives the
        /// package archive. An unknown name returns null, which the constructor turns into an
        /// error.
        /// </summary>
        static GenProcedureStep CreateStep(string name, ZipFile package)
        {
            switch (name)
            {
                case "FeatureWrite": return new GenFeatureWriteStep();
                case "FeatureExecute": return new GenFeatureExecuteStep();
                case "FileUpload": return new GenFileUploadStep(package);
                case "FeatureAssert": return new GenFeatureAssertStep();
                case "DeviceReset": return new GenDeviceResetStep();
                default: return null;
            }
        }
    }
}
