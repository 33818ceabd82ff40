using System;
using Amr;
using String = System.String;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ZENLEVIO.Common
{
    public static partial class Executor
    {
        /// <summary>
        /// Declared for loading native modules by path through the Windows loader.
        /// </summary>
        [DllImport("kernel32")]
        static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Initializes executor dlls - must be done prior to using the executor.
        /// </summary>
        /// <returns>Operation success.</returns>
        public static int Initialize()
        {
            // Log.Instance.Update follows each native call so messages the native side logged
            // during the call are collected; most wrappers below keep this order.
            int retVal = ExecutorCore.Initialize();

            Log.Instance.Update();

            return retVal;
        }

        /// <summary>
        /// Returns executor edition.
        /// </summary>
        /// <returns>Executor edition: 0: demo, 1: standard, 2: engineering.</returns>
        public static int GetEdition()
        {
            return ExecutorCore.GetEdition();
        }

        /// <summary>
        /// Returns executor version.
        /// </summary>
        /// <returns>Executor version as a string.</returns>
        public static string GetExecutorVersion()
        {
            // The native side returns a UTF-16 string pointer; a zero pointer becomes null.
            string result = Marshal.PtrToStringUni(ExecutorCore.GetExecutorVersion());

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Releases program and it's executor - subsequent executor calls are not valid.
        /// </summary>
        /// <returns>Operation success.</returns>
        public static bool Release()
        {
            return ExecutorCore.Release();
        }

        /// <summary>
        /// Returns filters info.
        /// </summary>
        /// <param name="libraryId">Target library ID - fully qualified library name (includes path + full filename + version). May be null or empty to query filters info from all used libraries.</param>
        /// <returns>Data stream.</returns>
        unsafe public static IntPtr GetFiltersInfo(String libraryId)
        {
            IntPtr result = ExecutorCore.GetFiltersInfo(libraryId);

            Log.Instance.Update();

            return result;
        }

        unsafe public static IntPtr GetLibraryTypesDefinitionInfo(String libraryId)
        {
            IntPtr result = ExecutorCore.GetLibraryTypesDefinitionInfo(libraryId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns null when the native side gives no stats. Otherwise the buffer is decoded with
        /// the registered InstanceStats type, using int.MaxValue as the read length because no size
        /// is returned.
        /// </summary>
        unsafe public static Struct GetItemStats(IntPtr instancePtr, int macroInstanceId)
        {
            IntPtr result = ExecutorCore.GetItemStats(instancePtr, macroInstanceId);

            Log.Instance.Update();

            if (result != IntPtr.Zero)
            {
                Amr.Reader reader = new Amr.Reader((byte*)result, Int32.MaxValue);
                return Amr.Type.Env.GetType("InstanceStats").ReadDataFromBinary(reader).asStruct();
            }
            else
                return null;
        }

        /// <summary>
        /// Sets program from provided data. File path has to stay at older place as macro names need to be resolved.
        /// </summary>
        /// <param name="programData">Binary program data.</param>
        /// <param name="offlineSourceDescription">If the executor is in loading in offline mode the program needs to know what SUT channel to use. Null is allowed only for online program or when data are not in the offline file format.</param>
        /// <returns>Operation success.</returns>
        unsafe public static bool SetProgramData(byte[] programData, byte[] offlineSourceDescription)
        {
            // Both arrays are pinned only for the duration of the native call; the native side
            // must not keep the pointers after SetProgram returns.
            if (offlineSourceDescription != null)
            {
                fixed (byte* prgPtr = programData)
                fixed (byte* cfgPtr = offlineSourceDescription)
                {
                    return SetProgram(prgPtr, cfgPtr);
                }
            }
            else
                return SetProgramData(programData);
        }

        /// <summary>
        /// This is just a helper method - it was problem addressing overload method with two arguments when second was null.
        /// </summary>
        /// <param name="programData"></param>
        /// <returns></returns>
        unsafe public static bool SetProgramData(byte[] programData)
        {
                // Pinning a null or empty array gives a null pointer, so programData null reaches
                // SetProgram as a null pointer.
                fixed (byte* prgPtr = programData)
                {
                    return SetProgram(prgPtr, null);

                }
        }

        /// <summary>
        /// Load and start WebHmi html server.
        /// </summary>
        /// <param name="port">Bind port.</param>
        /// <returns>Operation success.</returns>
        public static bool LoadWebHmi(string hxaml, short port)
        {
            return ExecutorCore.LoadWebHmi(hxaml, port);
        }

        /// <summary>
        /// If this call is made the process will be prepared for executing a program or debugging it (depending on the state whether or not any process is started) - must be called prior to executing a program (also affects label executor - i.e. after each new process).
        /// </summary>
        /// <param name="useDiagnosticsMode">Use diagnostics mode flag.</param>
        public static void SetDiagnosticMode(bool useDiagnosticsMode)
        {
            ExecutorCore.SetDiagnosticMode(useDiagnosticsMode);
        }

        /// <summary>
        /// Should be set to true to record acquired data while executing.
        /// Must call this prior to execution - the old data are erased.
        /// </summary>
        public static void SetRecordingEnabled(bool enabled)
        {
            ExecutorCore.SetRecordingEnabled(enabled);
        }

        /// <summary>
        /// Returns current offline source sample index of the source with the compiled index.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Current sample index.</returns>
        public static int GetCurrentOfflineSampleIndex(int unitId)
        {
            return ExecutorCore.GetCurrentOfflineSampleIndex(unitId);
        }

        /// <summary>
        /// Sets current offline source sample index of the source with the compiled index.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <param name="sampleIndex">Sample index.</param>
        public static void SetCurrentOfflineSampleIndex(int unitId, int sampleIndex)
        {
            ExecutorCore.SetCurrentOfflineSampleIndex(unitId, sampleIndex);
        }

        /// <summary>
        /// Gets the reversed enumeration variable.
        /// If true the macro enumeration go in reversed direction.
        /// </summary>
        /// <returns>Reversed enumeration direction variable</returns>
        /// <remarks>It affects the macro enumeration direction</remarks>
        public static bool IsReversedEnumerationDirection()
        {
            return ExecutorCore.IsReversedEnumerationDirection();
        }

        /// <summary>
        /// Sets the reversed enumeration variable.
        /// If true the macro enumeration go in reversed direction.
        /// </summary>
        /// <param name="reversedEnumerationDirection"></param>
        /// <remarks>It affects the macro enumeration direction</remarks>
        public static void SetReversedEnumerationDirection(bool reversedEnumerationDirection)
        {
            ExecutorCore.SetReversedEnumerationDirection(reversedEnumerationDirection);
        }

        /// <summary>
        /// Sets mode of the executor in which error is being thrown in situation of failed assertion. Otherwise the process thread is just terminated with returning Assertion failure status.
        /// Must be called before executing the process (or dbg proc) - i.e. affecting next executed process if called back to back, just after process ends.
        /// Must be used just for testing purposes.
        /// </summary>
        /// <param name="throwErrorOnAssertion">Mode flag.</param>
        public static void SetAssertionErrorThrowingMode(bool throwErrorOnAssertion)
        {
            ExecutorCore.SetAssertionErrorThrowingMode(throwErrorOnAssertion);
        }

        /// <summary>
        /// Sets flag to generate extra data for timeline visualisation.
        /// </summary>
        /// <param name="enabled">Flag to use.</param>
        public static void SetGenerateDataForVisualization(bool enabled)
        {
            ExecutorCore.SetGenerateDataForVisualization(enabled);
        }

        /// <summary>
        /// Returns true if anything in loaded program has been updated.
        /// </summary>
        /// <returns>Test result.</returns>
        public static bool AnythingUpdatedInLastLoadedProgram()
        {
            return ExecutorCore.AnythingUpdatedInLastLoadedProgram();
        }

        /// <summary>
        /// Returns current program as a binary stream, serializes actual data and variables of each macro.
        /// </summary>
        /// <returns>Data stream.</returns>
        unsafe public static IntPtr GetProgram()
        {
            IntPtr result = ExecutorCore.GetProgram();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Loads and compiles all program files (avinfo and macros) given in the provided file list. 
        /// </summary>
        /// <param name="fileList">Stream of sets of VGBinaryWrite calls of the file list now described in the load program doc.</param>
        /// <param name="programVersion">Version of the whole program to be shown in explanation for changes etc.</param>
        /// <returns>Operation success.</returns>
        unsafe public static bool LoadProgramFromFiles(byte[] fileList, string programVersion)
        {
            // The log update runs while the array is still pinned; only the native call needs the
            // pin.
            fixed (byte* fileListPtr = fileList)
            {
                bool result = ExecutorCore.LoadProgramFiles(fileListPtr, programVersion);

                Log.Instance.Update();

                return result;
            }
        }

        /// <summary>
        /// Validates whether all filters used in the loaded program has been configured properly (i.e., all filters passed provided data definitions validation).
        /// </summary>
        /// <returns>Value is false if at least one required filter has not been configured during the last call of the LoadProgramFromFiles or the LoadProgramModules methods.</returns>
        public static bool ValidateFiltersDefinitions()
        {
            bool result = ExecutorCore.ValidateFiltersDefinitions();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Loads and compiles all program files (avinfo and macros) given in the provided file list as separate modules i.e. clears the original program. See notes at the begining of this header.
        /// </summary>
        /// <param name="fileList">Stream of sets of VGBinaryWrite calls of the file list now described in the load program doc (no version available).</param>
        /// <returns>Operation success.</returns>
        unsafe public static bool LoadProgramModules(byte[] fileList)
        {
            bool result;
            // Pinning a null array gives a null pointer rather than an exception.
            fixed (byte* fileListPtr = fileList)
            {
                result = ExecutorCore.LoadProgramModules(fileListPtr);
            }

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Loads and compiles program file.
        /// </summary>
        /// <param name="fileName">Program file name (with whole path).</param>
        ///<returns>Pointer to compiled module data, may return zero-pointer when load was not successful</returns>
        unsafe public static IntPtr LoadProgramModule(String fileName)
        {
            IntPtr result = ExecutorCore.LoadProgramModule(fileName);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Saves program from provided data.
        /// </summary>
        /// <param name="fileName">Program file anem with whole path to save program to.</param>
        /// <param name="programData">New program data.</param>
        /// <param name="compressionLevel">Compression level - 1 to 9. 1 is fastest and 9 provides best compression.</param>
        /// <returns>Operation success.</returns>
        unsafe public static bool SaveProgram(string fileName, byte[] programData, int compressionLevel)
        {
            bool result;
            // The pinned pointer is passed as an IntPtr; it is valid only until the fixed block
            // ends.
            fixed (byte* prgPtr = programData)
            {
                result = ExecutorCore.SaveProgram(fileName, (IntPtr)prgPtr, compressionLevel);
            }

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Inits process - must be called before calling RunProcess.
        /// </summary>
        /// <returns>Operation success.</returns>
        public static bool InitProcess()
        {
            bool result = ExecutorCore.InitProcess();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns serialized data from the dataset specified by the input argument, null is only in case of error.
        /// The calling code is responsible for data free.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <param name="macroInstanceId">Macro execution state instance id.</param>
        /// <param name="channelName">Channel name.</param>
        /// <param name="itemPtr">Item execution state execution item pointer.</param>
        /// <returns>Data.</returns>
        unsafe public static Amr.Data DumpAcquiredDataAsync(int unitId, int macroInstanceId, string channelName, IntPtr itemPtr)
        {
            // Both checks run before any native call, so invalid arguments never reach the native
            // side.
            if (itemPtr == IntPtr.Zero)
                throw new ArgumentException("Cannot dump data for unknown execution item.", nameof(itemPtr));

            if (String.IsNullOrEmpty(channelName))
                throw new ArgumentNullException(nameof(channelName));

            // The native side allocates the serialized result; zero means no data and returns null
            // with nothing to free.
            IntPtr serDataPtr = ExecutorCore.DumpAcquiredItemData(unitId, macroInstanceId, channelName, itemPtr);
            if (serDataPtr == IntPtr.Zero)
                return null;

            try
            {
                // The buffer is always decoded as the registered RValue type.
                Amr.Type type = Amr.Type.Env.GetType("RValue");

                Amr.Reader reader = new Amr.Reader((byte*)serDataPtr, Int32.MaxValue);
                Amr.Data data = type.ReadDataFromBinary(reader);
                // Data holding blobs is deep-cloned before the native buffer is freed below, so
                // the returned value no longer depends on that buffer.
                if (Amr.Type.CheckForBlobs(data))
                    data = data.CloneDepth();

                return data.asStruct();
            }
            finally
            {
                // Freed on every path, including when decoding throws, so the native allocation is
                // released exactly once here.
                ExecutorCore.FreeMemory(serDataPtr);
            }
        }

        /// <summary>
        /// Resets label offline data recorder for the specified unit.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        public static void ResetOfflineDataRecorder(int unitId)
        {
            ExecutorCore.ResetOfflineDataRecorder(unitId);
            Log.Instance.Update();
        }

        /// <summary>
        /// Create a new execution unit and executes the given macro, runs it to the end of iteration.
        /// </summary>
        /// <param name="entryMacroName">The entry point macro name.</param>
        /// <param name="offlineMode">If true and a DAQ is used a data record pointer will be allocated for retrieving the execution data.</param>
        /// <returns>Unit identifier or -1 if new execution unit could not be created, may be blocking.</returns>
        public static int CreateExecutionUnit(string entryMacroName, bool offlineMode = false)
        {
            // Returns -1 when no unit could be created; callers must check before passing the id
            // to other calls.
            int result = ExecutorCore.CreateExecutionUnit(entryMacroName, offlineMode);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Create a new event-handling unit. See also RunProcess and ResetExecutionUnit, IsExecutionFinished and StopExecutionUnit.
        /// </summary>
        /// <param name="handlerName">Type of the handling unit.</param>
        /// <returns>Unit identifier or -1 if new execution unit could not be created.</returns>
        public static int CreateEventHandlingUnit(string handlerName)
        {
            int result = ExecutorCore.CreateEventHandlingUnit(handlerName);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Reset execution unit - initializes unit to be executed from scratch.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Reset success.</returns>
        public static bool ResetExecutionUnit(int unitId)
        {
            bool result = ExecutorCore.ResetExecutionUnit(unitId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Reninialize execution unit - iniztializes unit to be executed but without the lcoal stack end filters state.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Reset success.</returns>
        public static bool ReinitExecutionUnit(int unitId)
        {
            bool result = ExecutorCore.ReinitExecutionUnit(unitId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Immediately stops program execution. This call may be blocking.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Result.</returns>
        public static bool StopExecutionUnit(int unitId)
        {
            bool result = ExecutorCore.StopExecutionUnit(unitId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Runs the process. The behaviour depends on actual step mode (like step into, over, out, until breakpoint etc.) as well as on calling SetDiagnosticMode. This call may be blocking.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Run state (signalizes when executont has stopped).</returns>
        public static RunProcessStatus RunProcess(int unitId)
        {
            // The raw int keeps the status in the low 5 bits and flags above them;
            // RunProcessStatus splits these apart.
            int result = ExecutorCore.RunProcess(unitId);

            Log.Instance.Update();

            return new RunProcessStatus(result);
        }

        /// <summary>
        /// Same as <see cref="RunProcess"/> but in diagnostic mode by default.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Run state (signalizes when executont has stopped).</returns>
        public static RunProcessStatus RunProcessDbg(int unitId)
        {
            // Same native call as RunProcess; the only difference is the warning bit added below.
            int result = ExecutorCore.RunProcess(unitId);

            // The warning flag is merged into the raw status, so RunProcessStatus.WarningOccured
            // reports it. RunProcess never adds it here.
            if (Log.HasThreadLoggedWarnings())
                result |= (int)ProcessStatus.PROCESS_WARNING_OCCURED_BIT;

            Log.Instance.Update();

            return new RunProcessStatus(result);
        }


        /// <summary>
        /// Rerun and retest after input changes using same item as when command OR was evaluated.
        /// </summary>
        /// <param name="ptr">Execution state item ptr.</param>
        /// <param name="instanceId">Entry state using to start executor.</param>
        /// <returns>Execution state of the evaluated item. Can be:
        /// ExecutorCore.VG_PROCESS_END - Last iteration
        /// ExecutorCore.VG_PROCESS_NONE - Blocked or all are filters disabled 
        /// ExecutorCore.VG_PROCESS_ERROR - Error status due to exception during execution or access to not prepared input
        /// ExecutorCore.VG_PROCESS_ASSERTION - Execution aborted due to assertion
        /// ExecutorCore.VG_PROCESS_STEP - Next step was not ready some part of input is not ready for execution</returns>
        public static ProcessStatus Rerun(IntPtr ptr, int instanceId)
        {
            // Only the status bits are kept; flags such as breakpoint or end of iteration are
            // dropped. For example 0x20 | 8 = 40 masked with 0x1F gives 8, PROCESS_END.
            int result = ExecutorCore.Rerun(ptr, instanceId);

            Log.Instance.Update();

            return (ProcessStatus)(result & (int)ProcessStatus.PROCESS_STATUS_MASK);
        }

        /// <summary>
        /// Setting of the desynchronization flag for item.
        /// </summary>
        /// <param name="ptr">Execution state item pointer.</param>
        /// <param name="instanceExecutorId">Entry state using to start executor.</param>
        /// <param name="processSubMacros">Flag process submacros.</param>
        public static bool SetDesyncFilterFlag(IntPtr ptr, int instanceExecutorId, bool processSubMacros)
        {
            bool result = ExecutorCore.DesynchronizeFilter(ptr, instanceExecutorId, processSubMacros);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns true if execution has been finished for the given execution unit.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Value is true if has been finished.</returns>
        public static bool IsExecutionFinished(int unitId)
        {
            // Read-only queries in this file skip the log update that mutating calls perform.
            return ExecutorCore.IsExecutionFinished(unitId);
        }

        /// <summary>
        /// Returns true if execution has been finished succesfully for the given execution unit.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Value is true if has been finished succesfully.</returns>
        public static bool IsExecutionFinishedSuccessfully(int unitId)
        {
            return ExecutorCore.IsExecutionFinishedSuccesfully(unitId);
        }

        /// <summary>
        /// Stop all filters while debugging to avoid their context is using fields like sockets etc.
        /// </summary>
        /// <returns>Opertion success.</returns>
        public static bool StopFilters()
        {
            bool result = ExecutorCore.StopFilters();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Stop all filters.
        /// </summary>
        /// <returns>Opertion success.</returns>
        public static bool SetFiltersCancellation()
        {
            bool result = ExecutorCore.SetFiltersCancellation();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Sends stop message to program - must be called before executor is reset, assert breakpoint hit, main loop iteration ended, breakpoint reached and 
        ///   [ e.g. showMessageBox should not be used from executor thread ] .
        /// </summary>
        /// <returns>Operation success.</returns>
        public static bool StopProcess()
        {
            bool result = ExecutorCore.StopProcess();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns true if all process threads has ended (i.e. the RunProcess has been stoped).
        /// </summary>
        /// <returns>Value is true if all process threads has ended.</returns>
        public static bool ProgramExecutionStopped()
        {
            bool result = ExecutorCore.ProgramExecutionStopped();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Releases program itself and prepares executor for new program.
        /// </summary>
        /// <returns>Operation success.</returns>
        public static bool ReleaseProgram()
        {
            bool result = ExecutorCore.ReleaseProgram();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Runs r-value parser on provided string and returns AMR structure as string and parsed values in data array.
        /// </summary>
        /// <param name="text">Text to be parsed.</param>
        /// <returns>Output r-value in Data.</returns>
        unsafe public static Struct ParseRValue(string text)
        {
            // The parse result is native memory; zero means failure and returns null without
            // freeing.
            IntPtr serDataPtr = ExecutorCore.ParseRValue(text);
            if (serDataPtr == IntPtr.Zero)
                return null;

            try
            {
                Amr.Type type = Amr.Type.Env.GetType("RValue");

                Amr.Reader reader = new Amr.Reader((byte*)serDataPtr, Int32.MaxValue);
                Amr.Data data = type.ReadDataFromBinary(reader);
                // Blob-carrying data is deep-cloned before the native buffer is released in the
                // finally block.
                if (Amr.Type.CheckForBlobs(data))
                    data = data.CloneDepth();

                return data.asStruct();
            }
            finally
            {
                ExecutorCore.FreeMemory(serDataPtr);
            }
        }

        /// <summary>
        /// Reads avdata file - managed wrapper written in native due to AMR files.
        /// </summary>
        /// <param name="data">Avdata file data.</param>
        /// <param name="requiredDataType">Default type of the file content, must be specified.</param>
        /// <param name="fileName">Input/output file name.</param>
        /// <returns>Pointer to file data or zero on error.</returns>
        unsafe public static IntPtr ReadAvdataFileData(byte[] data, string requiredDataType, string fileName)
        {
            // data must not be null because data.Length is read; an empty array pins to a null
            // pointer with length 0.
            fixed (byte* dataPtr = data)
            {
                IntPtr retVal = ExecutorCore.ReadAvdataFileData((IntPtr)dataPtr, data.Length, requiredDataType, fileName);

                Log.Instance.Update();

                return retVal;
            }
        }

        /// <summary>
        /// Returns AMR file type, i.e. reads the AMR file header.
        /// </summary>
        /// <param name="data">File data (header part at least, whole file is always safe).</param>
        /// <param name="fileName">File name - for error messages.</param>
        /// <returns>File type or null on error.</returns>
        unsafe public static string ReadAvdataFileType(byte[] data, string fileName)
        {
            IntPtr retVal;
            // The pin is released before the log update; the returned pointer is native memory,
            // not the pinned array.
            fixed (byte* dataPtr = data)
            {
                retVal = ExecutorCore.ReadAvdataFileType((IntPtr)dataPtr, data.Length, fileName);
            }

            Log.Instance.Update();

            // A zero result, which signals an error, becomes null.
            return Marshal.PtrToStringUni(retVal);
        }

        /// <summary>
        /// Saves AMR data to file - managed wrapper written in native due to AMR files.
        /// </summary>
        /// <param name="data">Data to be saved.</param>
        /// <param name="fileName">Output file name.</param>
        /// <param name="fileType">File container type. Currently supported file types: "AMRPROPSFILE", "AMRRECFILE", "AMRCONTAINERFILE".</param>
        /// <param name="compressionLevel">Compression level - 1 to 9. 1 is fastest and 9 provides best compression.</param>
        /// <returns>Operation success.</returns>
        unsafe public static bool SaveAvdataToFile(byte[] data, string fileName, string fileType, int compressionLevel)
        {
            // data must not be null because its Length is passed to the native call.
            fixed (byte* dataPtr = data)
            {
                bool result = ExecutorCore.SaveAvdataToFile((IntPtr)dataPtr, data.Length, fileName, fileType, compressionLevel);

                Log.Instance.Update();

                return result;
            }
        }

        /// <summary>
        /// Sets a port stream reference for a filter number of inputs.
        /// In constant streams mode the argument can be null to set NULL value.
        /// In control streams mode the argument can not be null.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <param name="inputIndex">Input index.</param>
        /// <param name="data">Input r-value.</param>
        unsafe public static void SetProcessInputStream(int unitId, int inputIndex, byte[] data)
        {
            // A null array pins to a null pointer, which sets a NULL value in constant streams
            // mode.
            fixed (byte* dataPtr = data)
            {
                ExecutorCore.SetProcessInputStream(unitId, inputIndex, dataPtr);
            }

            Log.Instance.Update();
        }

        /// <summary>
        /// Locks and return output stream reference. This should be called on first and all required streams before actual processing.
        /// At the end of processing the streams needs to be unlocked.
        /// </summary>
        /// <param name="instancePtr">Compiled macro instance too lock output of.</param>
        /// <param name="outputIndex">Output index.</param>
        /// <param name="macroInstanceId">Instance id in an enumeration (computed per program, not macro).</param>
        /// <param name="type">Type of the output. If the reference will use a direct data access the type is used for checking it's retrieved.</param>
        /// <param name="timeout">Timeout to wait to retrieve the stream in miliseconds, special fully blocking value is -1</param>
        /// <returns>PortStreamRef which should be dispossed after use (or signal end of use), Empty-instance if stream was not available (don't dispose or unlock in this case, null if the operation waited for a stream too long.</returns>
        unsafe public static PortStreamRef LockOutputStream(IntPtr instancePtr, int outputIndex, int macroInstanceId, Amr.Type type, int timeout)
        {
            // Three outcomes: the StreamTimeout sentinel returns null, zero returns the shared
            // Empty instance, and any other value means a lock is now held.
            IntPtr streamPtr = ExecutorCore.LockOutputStream(instancePtr, outputIndex, macroInstanceId, timeout);
            // The timeout check comes first, before the zero check; on timeout no log update runs
            // and no lock is held.
            if (streamPtr == ExecutorCore.StreamTimeout)
                return null;
            else
            {
                if (streamPtr == IntPtr.Zero)
                {
                    Log.Instance.Update();
                    // No lock is held for a zero stream, so this Empty instance must not be
                    // unlocked.
                    return PortStreamRef.Empty;
                }
                else
                {
                    // closeAccess stays true if anything throws before the reference exists. The
                    // PortStreamRef constructor throws when type is null, and the finally block
                    // then releases the lock that would otherwise leak.
                    bool closeAccess = true;
                    try
                    {
                        Log.Instance.Update();

                        // The lock handle stored here is instancePtr and macroInstanceId, the same
                        // pair passed to UnlockStream. From this point the reference owns the
                        // lock.
                        var streamRef = new PortStreamRef(instancePtr, macroInstanceId, type, streamPtr);
                        // Cleared only after construction succeeds, so ownership passes to the
                        // caller, who must Dispose or Unlock.
                        closeAccess = false;
                        return streamRef;
                    }
                    finally
                    {
                        if (closeAccess)
                            ExecutorCore.UnlockStream(instancePtr, macroInstanceId);
                    }
                }
            }
        }

        /// <summary>
        /// Locks and return input stream reference. This should be called on first and all required streams before actual processing.
        /// At the end of processing the streams needs to be unlocked.
        /// </summary>
        /// <param name="instancePtr">Item pointer to lock input stream of.</param>
        /// <param name="inputIndex">Input index.</param>
        /// <param name="macroInstanceId">Instance id in an enumeration (computed per program, not macro).</param>
        /// <param name="type">Type of the input. If the reference will use a direct data access the type is used for checking it's retrieved.</param>
        /// <param name="timeout">Timeout to wait to retrieve the stream in miliseconds, special fully blocking value is -1</param>
        /// <returns>PortStreamRef which should be disposed after use (or signal end of use), Empty-instance if stream was not available (don't dispose or unlock in this case)</returns>
        unsafe public static PortStreamRef LockInputStream(IntPtr instancePtr, int inputIndex, int macroInstanceId, Amr.Type type, int timeout)
        {
            IntPtr streamPtr = ExecutorCore.LockInputStream(instancePtr, inputIndex, macroInstanceId, timeout);
            // Same three outcomes as LockOutputStream: the sentinel returns null, zero returns
            // Empty, and anything else holds a lock.
            if (streamPtr == ExecutorCore.StreamTimeout)
                return null;
            else
            {
                if (streamPtr == IntPtr.Zero)
                {
                    Log.Instance.Update();
                    return PortStreamRef.Empty;
                }
                else
                {
                    // Guarantees the lock is released if the reference cannot be built, for
                    // example when type is null for a non-zero stream.
                    bool closeAccess = true;
                    try
                    {
                        Log.Instance.Update();

                        var streamRef = new PortStreamRef(instancePtr, macroInstanceId, type, streamPtr);
                        // Ownership of the lock moves to the returned reference.
                        closeAccess = false;
                        return streamRef;
                    }
                    finally
                    {
                        if (closeAccess)
                            ExecutorCore.UnlockStream(instancePtr, macroInstanceId);
                    }
                }
            }
        }

        /// <summary>
        /// Gets output name.
        /// </summary>
        /// <param name="instancePtr">Item pointer to get output of.</param>
        /// <param name="outputIndex">Output index.</param>
        /// <returns>Output type.</returns>
        unsafe public static string GetOutputType(IntPtr instancePtr, int outputIndex)
        {
            // A zero pointer from the native side becomes null.
            string result = Marshal.PtrToStringUni(ExecutorCore.GetOutputType(instancePtr, outputIndex));

            Log.Instance.Update();

            return result;
        }
        /// <summary>
        /// Gets input resulting type.
        /// </summary>
        /// <param name="instancePtr">Item pointer to get input of.</param>
        /// <param name="inputIndex">Input index.</param>
        /// <returns>Input type.</returns>
        unsafe public static string GetInputResultingType(IntPtr instancePtr, int inputIndex)
        {
            string result = Marshal.PtrToStringUni(ExecutorCore.GetInputResultingType(instancePtr, inputIndex));

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Gets item input index.
        /// </summary>
        /// <param name="instancePtr">Item pointer to get output of.</param>
        /// <param name="input_name">Input name.</param>
        /// <returns>Input index.</returns>
        public static int GetInstanceInputIndex(IntPtr instancePtr, string input_name)
        {
            int result = ExecutorCore.GetInstanceInputIndex(instancePtr, input_name);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Gets item output index.
        /// </summary>
        /// <param name="instancePtr">Item pointer to get output of.</param>
        /// <param name="output_name">Output name.</param>
        /// <returns>Output index.</returns>
        public static int GetInstanceOutputIndex(IntPtr instancePtr, string output_name)
        {
            int result = ExecutorCore.GetInstanceOutputIndex(instancePtr, output_name);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Sets constant input stream pointer. May be nullptr to set input to NULL value.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <param name="itemPtr">The item pointer to set constant stream for - item state must be valid for the specified unitId.</param>
        /// <param name="inputIndex">Input input.</param>
        /// <param name="v">New value - specify null to set NULL value for the item.</param>
        /// <returns>Operation success.</returns>
        public static bool SetConstInputStream(int unitId, IntPtr itemPtr, int inputIndex, IntPtr v)
        {
            bool result = ExecutorCore.SetConstInputStream(unitId, itemPtr, inputIndex, v);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Adds output stream based on property pump by solving base output stream with specified name type.
        /// </summary>
        /// <param name="instancePtr">The item pointer to solve main output stream from - item state must be valid for the specified unitId.</param>
        /// <param name="baseOutputIndex">Output index of output stream used as a base for solving new one. In case of operators there can be more in one block but for filters it is always output[0], so it is identical with linear index.</param>
        /// <param name="unitId">Execution unit id.</param>
        /// <param name="propertyName">Output stream property name.</param>
        /// <returns>Add new output success.</returns>
        public static bool AddVirtualOutput(int unitId, IntPtr instancePtr, int baseOutputIndex, string propertyName)
        {
            bool result = ExecutorCore.AddVirtualOutput(unitId, instancePtr, baseOutputIndex, propertyName);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns const pointer to global parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <returns>Pointer to global parameter.</returns>
        unsafe public static IntPtr GetGlobalParameterPointer(string name)
        {
            IntPtr result = ExecutorCore.GetGlobalParameterPointer(name);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns global parameter type as string, in case of error returns empty string.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <returns>Global parameter type.</returns>
        unsafe public static string GetGlobalParameterType(string name)
        {
            string result = Marshal.PtrToStringUni(ExecutorCore.GetGlobalParameterType(name));

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Get global parameter value stream.
        /// </summary>
        /// <param name="name">Variable which we want to get.</param>
        /// <returns>Pointer to variable stream.</returns>
        public static IntPtr GetGlobalParameterStream(String name)
        {
            IntPtr result = ExecutorCore.GetGlobalParameterStream(name);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Set value stream to target global parameter.
        /// </summary>
        /// <param name="variable">Variable to be updated.</param>
        /// <param name="data">Var data.</param>
        /// <returns>Operation success.</returns>
        public static bool SetGlobalParameterStream(IntPtr variable, IntPtr data)
        {
            bool result = ExecutorCore.SetGlobalParameterStream(variable, data);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns item execution status.
        /// </summary>
        /// <param name="itemPtr">Execution state item pointer.</param>
        /// <param name="instanceId">Instance index.</param>
        /// <returns>Execution state.</returns>
        public static ItemStatus GetStatus(IntPtr itemPtr, int instanceId)
        {
            int result = ExecutorCore.GetStatus(itemPtr, instanceId);

            Log.Instance.Update();

            // The native int is cast without range checks; values outside ItemStatus pass through
            // as undefined enum values.
            return (ItemStatus)result;
        }

        /// <summary>
        /// Returns macro last instance array mode input size.
        /// </summary>
        /// <param name="itemPtr">Execution state item pointer.</param>
        /// <param name="instanceId">Instance index.</param>
        /// <returns>Count.</returns>
        public static int GetArrayModeCount(IntPtr itemPtr, int instanceId)
        {
            int result = ExecutorCore.GetArrayModeCount(itemPtr, instanceId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns total mask all_true_any_false of unit.
        /// </summary>
        /// <param name="itemPtr">Execution state item pointer.</param>
        /// <param name="instanceId">Instance index.</param>
        /// <returns>Mask.</returns>
        public static int GetIsPassed(IntPtr itemPtr, int instanceId)
        {
            int result = ExecutorCore.GetIsPassed(itemPtr, instanceId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns last executed macro variant - i.e. the variant used during program enuneration.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Variant index or -1 if no instance has been executed yet.</returns>
        public static int GetLastMacroVariantIndex(int unitId)
        {
            return ExecutorCore.GetLastMacroVariantIndex(unitId);
        }

        /// <summary>
        /// Returns last executed macro enumeration macro variant, i.e. the variant used during program enuneration for the specified execution state.
        /// </summary>
        /// <param name="macroName">Execution state macro name.</param>
        /// <param name="macroInstanceId">Execution state macro instance id.</param>
        /// <returns>Variant index or -1 if specified state has not been executed yet.</returns>
        public static int GetLastVariantIndex(string macroName, int macroInstanceId) 
        {
            int result = ExecutorCore.GetLastVariantIndex(macroName, macroInstanceId);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns true if the last program iteration will be followed by the next one.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Value is true if the next iteration will follow (last executed item is not the program end available).</returns>
        public static bool GetLastMacroHasMoreIterations(int unitId)
        {
            return ExecutorCore.GetLastMacroHasMoreIterations(unitId);
        }

        /// <summary>
        /// Returns name of last executed macro - i.e. the macro used during program enuneration (the actual macro when different).
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Macro name or string.Empty if no instance has been executed yet.</returns>
        unsafe public static string GetLastMacroName(int unitId)
        {
            // Marshal.PtrToStringUni returns null, not an empty string, for a zero pointer.
            return Marshal.PtrToStringUni(ExecutorCore.GetLastMacroName(unitId));
        }

        /// <summary>
        /// Returns last executed instance macro.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Instance index or -1 if no instance has been executed yet.</returns>
        public static int GetLastMacroInstance(int unitId)
        {
            return ExecutorCore.GetLastMacroInstance(unitId);
        }

        /// <summary>
        /// Returns last executed macro item index.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Item index or -1 if no item has been executed yet.</returns>
        public static int GetLastItemIndex(int unitId)
        {
            return ExecutorCore.GetLastItemIndex(unitId);
        }

        /// <summary>
        /// Returns type of last executed macro item.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Item type or treated as ItemUnknown if no item has been executed yet.</returns>
        public static ItemType GetLastItemType(int unitId)
        {
            // Cast without validation; 0 maps to UNKNOWN.
            return (ItemType)ExecutorCore.GetLastItemType(unitId);
        }

        /// <summary>
        /// Returns last executed instance execution status.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Last executed instance execution status.</returns>
        public static ItemStatus GetLastItemStatus(int unitId)
        {
            return (ItemStatus)ExecutorCore.GetLastItemStatus(unitId);
        }
        /// <summary>
        /// Returns last executed instance name.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Name of last executed instance.</returns>
        unsafe public static string GetLastItemName(int unitId)
        {
            return Marshal.PtrToStringUni(ExecutorCore.GetLastItemName(unitId));
        }

        /// <summary>
        /// Returns true if an extery loop (i.e. execution of all macro variants) has been finished for the last state.
        /// See RunProcess for more details.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Result.</returns>
        public static bool IsLastEnumerationFinished(int unitId)
        {
            return ExecutorCore.IsLastEnumerationFinished(unitId);
        }

        /// <summary>
        /// Returns total time from beginning of compiling. Measured by operating system.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Time in seconds.</returns>
        public static double GetTotalNativeTime(int unitId)
        {
            return ExecutorCore.GetTotalNativeTime(unitId);
        }

        /// <summary>
        /// Returns total duration of item processing from beginning of use.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Time in seconds.</returns>
        public static double GetTotalItemTime(int unitId)
        {
            return ExecutorCore.GetTotalItemTime(unitId);
        }

        /// <summary>
        /// Returns total duration of processes (i.e runProcess calls) from beginning of execution.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Time in seconds.</returns>
        public static double GetTotalRunProcessTime(int unitId)
        {
            return ExecutorCore.GetTotalRunProcessTime(unitId);
        }

        /// <summary>
        /// Adds given library and append filter data
        /// </summary>
        /// <param name="name">Added library name.</param>
        /// <param name="typeDefFile">Types description file name, may be null.</param>
        /// <param name="library">Library to be loaded.</param>
        /// <returns>Operation success.</returns>
        public static bool AddLibrary(string name, string typeDefFile, ref Library library)
        {
            bool result = ExecutorCore.AddLibrary(name, typeDefFile, ref library);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Removes library identified by given file name
        /// </summary>
        /// <param name="shortFileNameLowerCase">File name of library in lowercase to be removed.</param>
        /// <returns>Operation success.</returns>
        public static bool RemoveLibrary(string shortFileNameLowerCase)
        {
            bool result = ExecutorCore.RemoveLibrary(shortFileNameLowerCase);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Checks whether changes in global AV configuration file were committed into global AV parameters or not. In case of differences will return false.
        /// </summary>
        /// <returns>Result.</returns>
        public static bool ValidateChangesAvinfoContent()
        {
            bool result = ExecutorCore.ValidateChangesAvinfoContent();

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Returns pointer to specified program item.
        /// </summary>
        /// <param name="macroName">Macro name to look for.</param>
        /// <param name="variantIndex">Index of the desired variant, -1 to use the generic variant.</param>
        /// <param name="instanceIndex"> Execution unit.</param>
        /// <returns>Pointer to a program item, nullptr when error occurs when retrieving item.</returns>
        public static IntPtr GetItemPointer(String macroName, int variantIndex, int instanceIndex)
        {
            IntPtr result = ExecutorCore.GetItemPointer(macroName, variantIndex, instanceIndex);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Get item execution item type.
        /// </summary>
        /// <param name="macroName">Macro name to look for.</param>
        /// <param name="variantIndex">Index of the desired variant, -1 to use the generic variant.</param>
        /// <param name="instanceIndex">Execution unit id.</param>
        /// <returns>Returns type of the item.</returns>
        public static ItemType GetItemType(String macroName, int variantIndex, int instanceIndex)
        {
            int result = ExecutorCore.GetItemType(macroName, variantIndex, instanceIndex);

            Log.Instance.Update();

            return (ItemType)result;
        }

        /// <summary>
        /// Returns count of macro instances.
        /// </summary>
        /// <param name="macroName">Macro name to look for.</param>
        /// <param name="variantIndex">Index of the desired variant, -1 to use the generic variant.</param>
        /// <returns>Count of macro instance.</returns>
        public static int GetItemsCount(String macroName, int variantIndex)
        {
            int result = ExecutorCore.GetItemsCount(macroName, variantIndex);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Computes hash of the provided password.
        /// </summary>
        /// <param name="password">Original password.</param>
        /// <returns>Password hash.</returns>
        public static string ComputePasswordHash(String password)
        {
            IntPtr retVal = ExecutorCore.ComputeHash(password);

            Log.Instance.Update();

            // A zero native result returns an empty string instead of null.
            if (retVal != IntPtr.Zero)
                return Marshal.PtrToStringUni(retVal);
            else
                return "";
        }

        /// <summary>
        /// Returns last retun path and last return item for all macros on stack.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <returns>Callstack view, each line of callstack contains: macro instance level indentation, macro name, return item index and name.</returns>
        unsafe public static string GetFullCallstack(int unitId)
        {
            IntPtr retVal = ExecutorCore.GetFullCallStack(unitId);

            Log.Instance.Update();

            // A zero native result returns an empty string, so callers never receive null.
            if (retVal != IntPtr.Zero)
                return Marshal.PtrToStringUni(retVal);
            else
                return "";

        }

        /// <summary>
        /// Releases memory allocated by the native side, such as buffers returned by the
        /// pointer-returning calls.
        /// </summary>
        unsafe public static void FreeMemory(IntPtr p)
        {
            ExecutorCore.FreeMemory(p);
        }

        /// <summary>
        /// Returns full program position - all necessary for MEC identification in case of cyclic macros.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        unsafe public static ProgramPointer GetFullProgramPosition(int unitId)
        {
            ProgramPointer pp = new ProgramPointer();
            int macro_variant;
            int last_item;
            int macro_instance;
            int has_more_iterations_bits;
            int was_first_iteration_bits;
            int last_item_type;

            // The out values are stack locals, so their addresses need no pinning; the return
            // value is the macro name pointer.
            IntPtr retVal = ExecutorCore.GetFullProgramPosition(unitId, &macro_variant, &last_item, &macro_instance, &was_first_iteration_bits, &has_more_iterations_bits, &last_item_type);

            pp.UnitId = unitId;
            pp.MacroInstanceIndex = macro_instance;
            pp.LastItemIndex = last_item;
            pp.MacroVariantIndex = macro_variant;
            // Any non-zero bit pattern counts as true; for example 4 gives true and 0 gives false.
            pp.HasMoreIterations = has_more_iterations_bits != 0;
            pp.WasFirstIteration = was_first_iteration_bits != 0;

            // A zero name pointer leaves MacroName null.
            pp.MacroName = Marshal.PtrToStringUni(retVal);
            pp.LasItemType = last_item_type;

            return pp;
        }

        /// <summary>
        /// Adds channel item, can allocate output buffers for DAQ devices.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="channelName">Channel name.</param>
        /// <param name="rvalue">Channel value.</param>
        /// <returns>Operation success.</returns>
        unsafe public static bool AddChannelItem(String datasetName, String channelName, byte[] rvalue)
        {
            // The rvalue array is pinned only for the call; the native side must copy anything it
            // keeps.
            fixed (byte* rvaluePtr = rvalue)
            {
                bool result = ExecutorCore.AddChannelItem(datasetName, channelName, (IntPtr)rvaluePtr);

                Log.Instance.Update();

                return result;
            }
        }

        /// <summary>
        /// Removes specified channel item, usefull for buffered DAQ devices.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="channelName">Channel name.</param>
        /// <param name="itemIndex">Item index to be removed.</param>
        /// <returns>Add success.</returns>
        public static bool RemoveChannelItem(String datasetName, String channelName, int itemIndex)
        {
            bool result = ExecutorCore.RemoveChannelItem(datasetName, channelName, itemIndex);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Updates specified channel item, usefull for buffered DAQ devices.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="channelName">Channel name.</param>
        /// <param name="rvalue">New channel value.</param>
        /// <param name="itemIndex">Item index to be updated.</param>
        /// <returns>Add success.</returns>
        unsafe public static bool UpdateChannelItem(String datasetName, String channelName, byte[] rvalue, int itemIndex)
        {
            fixed (byte* rvaluePtr = rvalue)
            {
                bool result = ExecutorCore.UpdateChannelItem(datasetName, channelName, (IntPtr)rvaluePtr, itemIndex);

                Log.Instance.Update();

                return result;
            }
        }

        /// <summary>
        /// Support for DAQ - sets data source.
        /// </summary>
        /// <param name="unitId">Execution unit id.</param>
        /// <param name="datasetName">Data source name.</param>
        /// <returns>Operation success.</returns>
        public static bool SetDataset(int unitId, String datasetName)
        {
            bool result = ExecutorCore.SetDataset(unitId, datasetName);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Adds offline channel from given dataset - buffer size is always one (at least for now).
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="channelDescription">Channel description.</param>
        /// <returns>Add success.</returns>
        unsafe public static bool AddChannel(String datasetName, byte[] channelDescription)
        {
            // The description is pinned only during the call; a null array passes a null pointer.
            fixed (byte* channelDescriptionPtr = channelDescription)
            {
                bool result = ExecutorCore.AddOfflineChannel(datasetName, (IntPtr)channelDescriptionPtr);

                Log.Instance.Update();

                return result;
            }
        }

        /// <summary>
        /// Removes channel from given dataset.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="channelName">Channel name to be removed.</param>
        /// <returns>Add success.</returns>
        public static bool RemoveChannel(string datasetName, string channelName)
        {
            bool result = ExecutorCore.RemoveOfflineChannel(datasetName, channelName);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Set offline channel output file directory.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="channelName">Offline channel name.</param>
        /// <param name="directory">Target file directory.</param>
        /// <returns>Operation success.</returns>
        public static bool SetOfflineChannelOutputDirectory(String datasetName, String channelName, String directory)
        {
            bool result = ExecutorCore.SetOfflineChannelOutputDirectory(datasetName, channelName, directory);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Removes dataset from registry.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name) to be removed. If empty will remove all datasets.</param>
        /// <returns>Add success.</returns>
        public static bool RemoveDataset(string datasetName)
        {
            bool result = ExecutorCore.RemoveDataset(datasetName);

            Log.Instance.Update();

            return result;
        }

        /// <summary>
        /// Adds data source with initial description.
        /// </summary>
        /// <param name="datasetName">Dataset name (data source name).</param>
        /// <param name="datasetDescription">Dataset description.</param>
        /// <returns>Add success.</returns>
        unsafe public static bool AddDataset(String datasetName, byte[] datasetDescription)
        {
            // The description is pinned only during the native call.
            fixed (byte* datasetDescriptionPtr = datasetDescription)
            {
                bool result = ExecutorCore.AddDataset(datasetName, (IntPtr)datasetDescriptionPtr);

                Log.Instance.Update();

                return result;
            }
        }

        /// <summary>
        /// Result of the execution runProcess(...).
        /// </summary>
        public struct RunProcessStatus
        {
            /// <summary>
            /// The low 5 bits hold one status value and the higher bits are independent flags.
            /// PROCESS_ASSERTION is 17, that is 16 | 1, so compare Status for equality rather than
            /// testing single bits. For example a raw value of 0x10000 | 32 | 1 gives Status
            /// PROCESS_STEP with IsAtBreakPoint and WarningOccured both true.
            /// </summary>
            private int status;

            /// <summary>
            /// Execution status.
            /// </summary>
            public ProcessStatus Status => (ProcessStatus)(status & (int)ProcessStatus.PROCESS_STATUS_MASK);

            /// <summary>
            /// Stopped at a BP.
            /// </summary>
            public bool IsAtBreakPoint => (status & (int)ProcessStatus.PROCESS_BREAKPOINT_BIT) != 0;

            /// <summary>
            /// Step into macro used.
            /// </summary>
            public bool IsFirstBlock => (status & (int)ProcessStatus.PROCESS_FIRST_BLOCK_BIT) != 0;

            /// <summary>
            /// Error rethrow flag signal.
            /// </summary>
            public bool IsErrorRethrow
            {
                get
                {
                    return (status & (int)ProcessStatus.PROCESS_ERROR_RETHROW_BIT) != 0;
                }
                set
                {
                    // Sets or clears only the rethrow bit, leaving the status and the other flags
                    // unchanged.
                    if (value)
                        status |= (int)ProcessStatus.PROCESS_ERROR_RETHROW_BIT;
                    else
                        status &= ~(int)ProcessStatus.PROCESS_ERROR_RETHROW_BIT;
                }
            }

            /// <summary>
            /// The task has been prematurely terminated.
            /// </summary>
            public bool IsAtTaskBreakPoint => (status & (int)ProcessStatus.PROCESS_END_OF_TASK_BIT) != 0;

            /// <summary>
            /// The iteration or event handling finished.
            /// </summary>
            public bool IsProgramIterationFinished => (status & (int)ProcessStatus.PROCESS_END_OF_ITERATION_BIT) != 0;

            /// <summary>
            /// A warning has been logged.
            /// </summary>
            public bool WarningOccured => (status & (int)ProcessStatus.PROCESS_WARNING_OCCURED_BIT) != 0;

            /// <summary>
            /// PROCESS_NONE with no flags set, the state after no known action.
            /// </summary>
            public static readonly RunProcessStatus Empty = new RunProcessStatus((int)ProcessStatus.PROCESS_NONE);

            public RunProcessStatus(int status)
            {
                this.status = status;
            }
        }
    }
}
