/*
 * Declares managed entry points into the native Executor.dll through platform invoke, grouped into
 * program lifecycle, stream access, iteration state, utilities, library, other and dataset calls.
 * Every declaration uses the cdecl convention and sets no EntryPoint, so each method binds to the
 * native export with exactly its own name; renaming a method here breaks that binding. Most calls
 * pick their target by an integer unitId, by a macro name with variant and instance indexes, or by
 * a raw instance pointer plus a macro instance id. Non-numeric results come back as IntPtr values
 * into native memory that the marshaller leaves alone, and FreeMemory is the declared call that
 * passes such a pointer back to the library.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENLEVIO.Common
{
  /// <summary>
  /// Holds only static extern declarations and one static readonly field, so it carries no mutable
  /// managed state; being internal, its public members are reachable only inside this assembly.
  /// </summary>
  internal class ExecutorCore
  {

    #region Dll declarations

    #region Executor behaviour

    /// <summary>
    /// The runtime locates Executor.dll on the first call to any of these methods, not when the
    /// class is loaded; a missing file raises DllNotFoundException and a missing export raises
    /// EntryPointNotFoundException at that call.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int Initialize();

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEdition();

    /// <summary>
    /// A bool return with no MarshalAs uses the default 4-byte Win32 BOOL marshalling, so any
    /// non-zero int from the native side reads as true; the same holds for every bool return and
    /// bool parameter in this class.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool Release();

    /// <summary>
    /// CharSet.Unicode passes libraryId as a null-terminated UTF-16 string; the IntPtr result is a
    /// raw native address that the marshaller neither copies nor frees.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetFiltersInfo(string libraryId);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetLibraryTypesDefinitionInfo(string libraryId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetItemStats(IntPtr instancePtr, int macroInstanceId);

    /// <summary>
    /// Both void* arguments are passed through unchanged and nothing is copied, so the caller needs
    /// an unsafe context and must keep the pointed-to memory valid, and pinned if managed, for the
    /// whole call.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe bool SetProgramWithOfflineSource(void* stream, void* offlineSourceDescription);

    /// <summary>
    /// Unlike its Unicode neighbours, hxaml is explicitly marshalled as ANSI, so characters outside
    /// the current ANSI code page do not survive. port is a signed 16-bit short: 8080 fits, but
    /// 50000 can only be passed as its unchecked wrap, -15536.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool LoadWebHmi(string hxaml, short port);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe bool SetProgram(void* stream);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetProgram();

    /// <summary>
    /// Mixes a raw files pointer, which the caller must keep valid, with a programVersion string
    /// that is marshalled as UTF-16.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe bool LoadProgramFiles(void* files, string programVersion);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ValidateFiltersDefinitions();

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe bool LoadProgramModules(void* files);

    /// <summary>
    /// String and string are the same type, so the fileName marshalling matches the Unicode calls
    /// around it.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr LoadProgramModule(String fileName);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SaveCurrentProgram(string fileName, int compressionLevel);

    /// <summary>
    /// Takes the stream as IntPtr rather than void*, so no unsafe context is needed.
    /// compressionLevel goes through as a plain int with no range check on the managed side.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SaveProgram(string fileName, IntPtr stream, int compressionLevel);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool InitProcess();

    /// <summary>
    /// The bool offlineMode parameter is also marshalled as a 4-byte BOOL; the int result is
    /// returned as-is with no managed check.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CreateExecutionUnit(string entryMacroName, bool offlineMode);

    /// <summary>
    /// Declared internal rather than public, which changes nothing in practice because the
    /// enclosing class is already internal.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr DumpAcquiredItemData(int unitId, int macroInstanceId, string channelName, IntPtr itemPtr);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void ResetOfflineDataRecorder(int unitId);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CreateEventHandlingUnit(string handlerName);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ResetExecutionUnit(int unitId);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ReinitExecutionUnit(int unitId);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool StopExecutionUnit(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int RunProcess(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int Rerun(IntPtr instancePtr, int instanceId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool DesynchronizeFilter(IntPtr instancePtr, int instanceExecutorId, bool processSubMacros);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool IsExecutionFinished(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool IsExecutionFinishedSuccesfully(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool StopFilters();

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool StopProcess();

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ProgramExecutionStopped();

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetFiltersCancellation();

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ReleaseProgram();

    #endregion Executor behaviour

    #region Stream manipulation

    /// <summary>
    /// Stream slots are addressed by a plain int index per unit; the void* data is passed through
    /// uncopied, under the same pointer-lifetime rule as the other unsafe calls.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void SetProcessInputStream(int unitId, int inputIndex, void* data);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void* GetProcessOutputStream(int unitId, int outputIndex);

    /// <summary>
    /// timeout is a plain int handed to the native side. UnlockStream below takes only the instance
    /// pointer and macro instance id, with no stream index.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr LockOutputStream(IntPtr instancePtr, int outputIndex, int macroInstanceId, int timeout);

    /// <summary>
    /// A pointer value with all bits set (-1, which is 0xFFFFFFFFFFFFFFFF in a 64-bit process). It
    /// is static readonly because IntPtr cannot be const, and since it differs from IntPtr.Zero,
    /// testing for it is separate from a null test.
    /// </summary>
    public static readonly IntPtr StreamTimeout = new IntPtr(-1);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr LockInputStream(IntPtr instancePtr, int inputIndex, int macroInstanceId, int timeout);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr UnlockStream(IntPtr instancePtr, int macroInstanceId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetOutputType(IntPtr instancePtr, int outputIndex);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetInputResultingType(IntPtr instancePtr, int inputIndex);

    /// <summary>
    /// Maps a port name to its integer index on one instance; the name is marshalled as UTF-16 and
    /// the int comes back unchecked.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetInstanceInputIndex(IntPtr instancePtr, string inputName);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetInstanceOutputIndex(IntPtr instancePtr, string outputName);

    /// <summary>
    /// Takes two raw pointers, the item and the value v, and passes both through uninterpreted.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetConstInputStream(int unitId, IntPtr itemPtr, int inputIndex, IntPtr v);

    /// <summary>
    /// The three global-parameter getters below share a UTF-16 name key, while
    /// SetGlobalParameterStream takes two pointers and no name.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetGlobalParameterPointer(string name);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetGlobalParameterType(string name);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetGlobalParameterStream(string name);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetGlobalParameterStream(IntPtr variable, IntPtr data);

    #endregion Stream manipulation

    #region Iterator methods

    /// <summary>
    /// GetStatus, GetArrayModeCount and GetIsPassed all return raw ints rather than bools, so any
    /// interpretation of the value is left to the caller.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetStatus(IntPtr itemPtr, int instanceId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetArrayModeCount(IntPtr itemPtr, int instanceId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetIsPassed(IntPtr itemPtr, int instanceId);

    /// <summary>
    /// Returns IntPtr rather than string; a string return type would make the marshaller free the
    /// native buffer with CoTaskMemFree after copying it, which this declaration avoids.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetLastMacroName(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetLastMacroInstance(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetLastItemIndex(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetLastItemType(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetLastItemStatus(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetRecordingEnabled(bool enabled);

    /// <summary>
    /// Getter and setter for the current offline sample index of one unit; only the setter reports
    /// success, as a BOOL.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetCurrentOfflineSampleIndex(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetCurrentOfflineSampleIndex(int unitId, int sampleIndex);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetLastMacroVariantIndex(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetLastMacroHasMoreIterations(int unitId);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetLastVariantIndex(string macroName, int macroInstanceId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetLastItemName(int unitId);

    /// <summary>
    /// The three timing queries return native doubles per unit, with no conversion on the managed
    /// side.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double GetTotalNativeTime(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double GetTotalItemTime(int unitId);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double GetTotalRunProcessTime(int unitId);

    /// <summary>
    /// Item lookups are keyed by macro name, variant index and instance index, while GetItemsCount
    /// below takes only the first two.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetItemPointer(string macroName, int variantIndex, int instanceIndex);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetItemType(string macroName, int variantIndex, int instanceIndex);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetItemsCount(string macroName, int variantIndex);

    #region Utility methods

    /// <summary>
    /// Sets no CharSet, so the default Ansi marshalling applies and val is passed as an ANSI
    /// string, unlike the Unicode string parameters around it.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr ParseRValue(String val);

    /// <summary>
    /// The buffer is described by a pointer and an int length, so one call can cover at most
    /// 2,147,483,647 bytes.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr ReadAvdataFileData(IntPtr data, int dataSize, string requiredDataType, string fileName);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr ReadAvdataFileType(IntPtr data, int dataSize, string fileName);

    /// <summary>
    /// Uses the same pointer-plus-int-size shape as the read calls, so the same size ceiling
    /// applies.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SaveAvdataToFile(IntPtr data, int size, string fileName, string typeName, int compressionLevel);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetDiagnosticMode(bool useDiagnosticsMode);

    #endregion Utility methods

    /// <summary>
    /// Unlike the iteration queries, this getter and setter pair takes no unitId.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool IsReversedEnumerationDirection();

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetReversedEnumerationDirection(bool reversedEnumerationDirection);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetAssertionErrorThrowingMode(bool throwErrorOnAssertion);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetGenerateDataForVisualization(bool enabled);

    /// <summary>
    /// Queries the enumeration state of a single unit and gets the answer back as a 4-byte BOOL.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool IsLastEnumerationFinished(int unitId);

    #endregion Iterator methods

    #region Library manipulation

    /// <summary>
    /// The ref parameter passes the address of the caller's Library variable, so the native call
    /// can both read it and write to it. The two strings are marshalled as UTF-16.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool AddLibrary(string name, string typeDefFile, ref Library library);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool ValidateChangesAvinfoContent();

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RemoveLibrary(string name);

    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool AnythingUpdatedInLastLoadedProgram();

    #endregion Library manipulation

    #region Other

    /// <summary>
    /// Passes a native pointer back to the library. The marshaller never frees IntPtr results
    /// itself, so nothing here releases them automatically.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void FreeMemory(IntPtr p);

    /// <summary>
    /// Returns the version as a raw pointer rather than a string, leaving any conversion to the
    /// caller.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr GetExecutorVersion();

    /// <summary>
    /// Combines a unitId, an instance pointer, an output index and a UTF-16 property name in a
    /// single call.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool AddVirtualOutput(int unitId, IntPtr instancePtr, int baseOutputIndex, string propertyName);

    /// <summary>
    /// Internal like DumpAcquiredItemData; the name goes in as UTF-16 and the result is a raw
    /// pointer.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr ComputeHash(string name);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr GetFullCallStack(int unitId);

    /// <summary>
    /// Each int* must be the address of a writable int, for example &amp;variantIndex on a local,
    /// and all six are required. wasFirstIteration and hasMoreIterations are typed int* rather than
    /// bool*, so they carry raw ints.
    /// </summary>
    [DllImport(@"Executor.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe IntPtr GetFullProgramPosition(int unitId, int* macroVariantIndex, int* lastItemIndex, int* macroInstanceIndex, int* wasFirstIteration, int* hasMoreIterations, int* lastItemType);

    #endregion Other

    #region Dataset manipulation

    /// <summary>
    /// The channel item is passed as an already serialized value pointer, while the dataset and
    /// channel names are marshalled as UTF-16.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool AddChannelItem(string datasetName, string channelName, IntPtr serializedRvalue);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RemoveChannelItem(string datasetName, string channelName, int itemIndex);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool UpdateChannelItem(string datasetName, string channelName, IntPtr serializedRvalue, int itemIndex);

    /// <summary>
    /// Associates a dataset, by its name, with one unit and reports success as a BOOL.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetDataset(int unitId, string datasetName);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool AddOfflineChannel(string datasetName, IntPtr channelDescription);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RemoveOfflineChannel(string datasetName, string channelName);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool SetOfflineChannelOutputDirectory(string datasetName, string channelName, string directory);

    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool RemoveDataset(string datasetName);

    /// <summary>
    /// Internal, and its second argument is an untyped pointer passed through unchanged.
    /// </summary>
    [DllImport(@"Executor.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool AddDataset(string datasetName, IntPtr intPtr);


    #endregion Dataset manipulation

    #endregion
  }
}
