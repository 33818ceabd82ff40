/*
 * Serializes three kinds of clipboard payloads to byte buffers and restores them: a single data
 * value, a set of filter instances from one macrofilter, and program elements (macrofilters,
 * global parameters and queues). Every buffer starts with CopyDataMagic, which is derived from the
 * assembly version, so a paste rejects data copied by a build with a different major or minor
 * version. Value buffers then carry the copied type name and a binary r-value, and
 * CanPasteValueFromBuffer checks the magic and type name before PasteValueFromBuffer reads the
 * value. Filter buffers carry a list of serialized instances and a parallel list of filter type
 * hash codes.
 */
using TallaRo;
using WelreVio.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using String = System.String;
using ZENLEVIO.Common;
using WelreVio.Repository;
using Type = Amr.Type;
namespace WelreVio.Program
{
    public static class CopyHelper
    {
        /// <summary>
        /// Major and minor versions both change the marker, so buffers from another version fail
        /// the magic comparison on paste.
        /// </summary>
        static readonly int CopyDataMagic = 1146244417 * AssemblyVersion.Major + AssemblyVersion.Minor;
        /// <summary>
        /// Counts the leaf elements of possibly nested lists, which FillDataObjectToBuffer checks
        /// against its size limit. For example, a list holding inner lists of 2, 5 and 0 items
        /// gives 7, and a flat list of 4 gives 4. A non-list value counts as 1.
        /// </summary>
        static int NestedListSize(Data amrData)
        {
            var list = amrData as List;
            if (list != null)
            {
                int result = 0;
                // Only lists whose item type is itself a list recurse; otherwise the direct count
                // is used.
                if (list.ItemType.Kind == TypeKind.List)
                {
                    for (int i = 0; i < list.Count; ++i)
                        result += NestedListSize(list[i]);
                }
                else
                {
                    result = list.Count;
                }

                return result;
            }
            return 1; // simple data
        }
        public static byte[] FillDataObjectToBuffer(Data amrData, Type type)
        {
            const int maxNestedListSize = 100;
            // The check runs before anything is written, so oversized data throws instead of
            // producing a buffer.
            if (NestedListSize(amrData) > maxNestedListSize) throw new ArgumentException(Translator.Tr("Array size too big to copy. Consider using \"Extract Global Parameter\" or \"Export to AVDATA\" instead."));

            var writer = new Writer();
            writer.WriteI32(CopyDataMagic);
            var rValueData = Type.WriteDataToRValue(amrData.CloneDepth());
            // For nil data the caller-supplied type's name is stored instead of the data's own
            // type name. CanPasteValueFromBuffer later compares this name with the paste target.
            writer.WriteString(amrData.IsNil ? type.Name : amrData.TypeName);
            rValueData.Type.WriteDataToBinary(writer, rValueData);
            return writer.ExportData();
        }
        /// <summary>
        /// Skips the magic and type name without checking them, because CanPasteValueFromBuffer
        /// does that check. The payload is then read using the r-value type of a fresh destination
        /// value and converted back into destinationType.
        /// </summary>
        public static unsafe Data PasteValueFromBuffer(byte[] data, Type destinationType)
        {
            fixed (byte* ptr = data)
            {
                var reader = new Reader(ptr, data.Length);
                // Reads are positional, so both header fields must be consumed before the value.
                reader.ReadI32();
                reader.ReadString();
                var rValueData = Type.WriteDataToRValue(destinationType.NewData());
                return Type.CreateDataFromRValue(destinationType, rValueData.Type.ReadDataFromBinary(reader).asStruct());
            }
        }

        /// <summary>
        /// The type name is read inside the fixed block, and the type comparison happens after the
        /// buffer is released.
        /// </summary>
        public static unsafe bool CanPasteValueFromBuffer(byte[] data, Type destinationType)
        {
            string copiedValueType;
            fixed (byte* ptr = data)
            {
                var reader = new Reader(ptr, data.Length);
                var magic = reader.ReadI32();
                if (magic != CopyDataMagic)
                    return false;
                copiedValueType = reader.ReadString();
            }
            var copiedPinDataType = new PinDataType(copiedValueType);
            var destPinDataType = PinDataType.FromAmr(destinationType);
            var basicTypeEquals = copiedPinDataType.Equals(destPinDataType, PinDataType.TypeEquality.BasicTypeEquality);
            // A nillable copied value needs a nillable destination. A non-nillable one only needs
            // the basic types to match.
            if (copiedPinDataType.IsNillable)
                return basicTypeEquals && destPinDataType.IsNillable;
            return basicTypeEquals;
        }

        /// <summary>
        /// Returns null for null or empty input. Throws if the instances come from more than one
        /// macrofilter.
        /// </summary>
        public static byte[] CopyFiltersToBuffer(IEnumerable<FilterInstance> selectedInstances)
        {
            if (selectedInstances == null)
                return null;

            // Works on the sorted list from here on, so the order in the buffer, and later the
            // paste order, follows that sort rather than the caller's order.
            var instances = MacroConverter.SortInstancesList(selectedInstances);
            if (instances.Count == 0)
                return null;

            var referenceMacro = instances[0].ParentMacro;
            for (var i = 1; i < instances.Count; i++)
            {
                if (instances[i].ParentMacro != referenceMacro)
                    throw new ArgumentException("Cross macro error in instances copy.");
            }

            var serializedInstances = new List("Instance");
            var instanceIds = new List("Integer");
            for (var i = 0; i < instances.Count; ++i)
            {
                // The predicate decides which connections are serialized with the instance. Only
                // connections from a filter output to a filter input in the same macrofilter, with
                // both filters in the copied set, are kept.
                var serializedInstance = instances[i].ToAmr(connection =>
                {
                    var sourcePort = connection.SourcePort as FilterInstanceOutput;
                    var destinationPort = connection.DestinationPort as FilterInstanceInput;
                    if (sourcePort == null || destinationPort == null || sourcePort.ParentMacro != destinationPort.ParentMacro)
                        return false;
                    return instances.Contains(sourcePort.ParentFilter) && instances.Contains(destinationPort.ParentFilter);
                }, true);
                serializedInstances.Add(serializedInstance);
                // Stored at the same index as the serialized instance. On paste, each id is passed
                // to that instance's deserialization.
                instanceIds.Add(new Int(instances[i].FilterType.GetHashCode()));
            }
            var writer = new Writer();
            writer.WriteI32(CopyDataMagic);
            serializedInstances.Type.WriteDataToBinary(writer, serializedInstances);
            instanceIds.Type.WriteDataToBinary(writer, instanceIds);
            return writer.ExportData();
        }

        /// <summary>
        /// Pastes the filters into section starting at index and returns the new instances, or null
        /// when the buffer holds none. Deserialization and all validation finish before anything is
        /// inserted, so a recursion, access or resource failure throws before any instance is
        /// added.
        /// </summary>
        public static unsafe List<FilterInstance> InsertCopiedFiltersFromBuffer(byte[] data, MacrofilterVariantSection section, int index)
        {
            List filtersData = null;
            List filterInstanceIds = null;

            fixed (byte* dataPtr = data)
            {
                var reader = new Reader(dataPtr, data.Length);
                var restoreOk = true;

                var ilMagic = reader.ReadI32();
                if (ilMagic == CopyDataMagic)
                {
                    var instanceListType = new ListType("Instance");
                    try
                    {
                        // A read failure is turned into the same incompatible-format error as a
                        // wrong magic.
                        filtersData = (List)instanceListType.ReadDataFromBinary(reader);
                    }
                    catch
                    {
                        restoreOk = false;
                    }
                }
                else
                {
                    restoreOk = false;
                }

                if (!restoreOk)
                {
                    throw new Exception(Translator.Tr("Incompatible clipboard data format. Clipboard doesn't contain valid filter instances or the instances have been copied from a different version of PribeTec Studio."));
                }

                // Read only after the instance list succeeded, because fields are read in write
                // order.
                filterInstanceIds = (List)(new ListType("Integer")).ReadDataFromBinary(reader);
            }
            if (filtersData == null || filtersData.Count == 0)
                return null;

            var instances = new List<FilterInstance>();
            var macrofilter = section.ParentMacro;
            // Instances are first built against a temporary macrofilter while change notifications
            // are suspended. The finally block restores them even if deserialization throws.
            macrofilter.ChangeService.Suspend();
            try
            {
                var defaultMacro = new TempMacrofilter(macrofilter.Name, macrofilter.ParentModule, MacroStructure.Task, MacroAccess.Public);
                // Shared across all instances so that deserialization can resolve connections
                // between filters in the same paste.
                var unmatchedSources = new Dictionary<string, OutputPort>();
                for (var i = 0; i < filtersData.Count; ++i)
                {
                    // When the id list is empty, int.MinValue is passed in place of an id.
                    var instance = FilterInstance.DeserializeFromClipboard(filtersData[i].asStruct(), defaultMacro, unmatchedSources, (filterInstanceIds.Count > 0) ? filterInstanceIds[i].asInt().Value : int.MinValue);
                    instances.Add(instance);
                }
            }
            finally
            {
                macrofilter.ChangeService.Resume();
            }

            foreach (var instance in instances)
            {
                // A pasted instance whose type would make this macrofilter contain itself is
                // refused.
                if (macrofilter.CheckInstanceMacroLoop(instance.FilterType))
                    throw new InvalidOperationException(Translator.Tr("Recursive macro loop detected."));
                macrofilter.ValidateMacroAccess(instance.FilterType);

                string resourceError;
                if (!section.CanAddInstance(instance.FilterType, out resourceError))
                    throw new InvalidOperationException(resourceError);
            }
            
            // Outputs of pasted expression instances lose their aliases and data source labels,
            // and the expression interface is then resynchronized. This runs with section
            // notifications suspended.
            section.ChangeService.Suspend();
            try
            {
                foreach (var instance in instances)
                {
                    var expressionItem = instance.FilterType as ExpressionRepoItem;
                    if (expressionItem != null)
                    {
                        foreach (var expressionOutput in expressionItem.Outputs)
                        {
                            if (!String.IsNullOrEmpty(expressionOutput.Alias))
                            {
                                expressionOutput.Alias = null;
                                instance.FindOutput(expressionOutput).DataSourceLabel = null;
                            }
                        }
                        expressionItem.ResyncInterface(InterfaceChanges.ModifyInputs);
                    }
                }
            }
            finally
            {
                section.ChangeService.Resume();
            }

            // Insertion runs as one transaction, so the paste is recorded as a single change and
            // EndTransaction runs even on failure.
            macrofilter.ChangeService.BeginTransaction("Paste Filters");
            try
            {
                var filtersWithInvalidConnections = 0;

                for (var i = 0; i < instances.Count; ++i)
                {
                    // Instances go into consecutive positions index, index+1, and so on, keeping
                    // the buffer order.
                    section.InternalInsertInstance(instances[i], index + i);
                    macrofilter.ChangeService.OnInstanceAdded(instances[i]);

                    foreach (FilterInstanceInput inputPort in instances[i].Inputs)
                    {
                        if (inputPort.IsConnected)
                        {
                            // Connections restored during deserialization are reported only now,
                            // after their instance is in the section.
                            macrofilter.ChangeService.OnConnectionAdded(inputPort.Connection);
                            if (inputPort.Connection.IsBroken)
                                ++filtersWithInvalidConnections; // This warning should not be really necessary, but is displayed for VS users peace of mind
                        }
                    }
                }

                if (filtersWithInvalidConnections > 0)
                {
                    var msg = Translator.Tr("Pasted invalid connection(s) with the filter(s). Please review the connection(s).");
                    Log.Instance.WriteMessage(LogLevel.Warning, msg, null);
                }
                // Runs after all insertions so the macrofilter's type and instance consistency
                // reflect the full paste.
                macrofilter.RefreshFilterType();
                macrofilter.CheckMacrofilterInstancesConsistency();
            }
            finally
            {
                macrofilter.ChangeService.EndTransaction();
            }
            // Runs after the transaction closes and covers the whole program, because the pasted
            // filters may use global parameters.
            macrofilter.ParentProgram.CheckAllMacrofilterInstancesConsistency();
            macrofilter.ParentProgram.UpdateAllGlobalParametersWriteState();

            return instances;
        }

        /// <summary>
        /// Defines the layout of the program-element buffer. The same struct type is used for
        /// writing and reading, so field names and order must match on both sides.
        /// </summary>
        static StructType GetSpecialStructType()
        {
            var result = new StructType();
            result.AddField("Macrofilters", new ListType("Macrofilter"));
            result.AddField("GlobalParameters", new ListType("GlobalParameter"));
            result.AddField("Queues", new ListType("Queue"));
            return result;
        }

        /// <summary>
        /// Returns null as soon as an item is not a macrofilter, global parameter or queue, and in
        /// that case no buffer is produced at all.
        /// </summary>
        public static byte[] CopyPEItemsToBuffer(List<object> items)
        {
            var writer = new Writer();
            writer.WriteI32(CopyDataMagic);
            // Serialize content
            var itemListsContent = new Struct(GetSpecialStructType());
            foreach (var item in items)
            {
                if (item is Macrofilter)
                {
                    var macrofilter = item as Macrofilter;
                    var macrofilterData = macrofilter.ToAmr(null, true);
                    itemListsContent["Macrofilters"].asList().Add(macrofilterData);
                }
                else if (item is GlobalParameterPort)
                {
                    var globalParameter = item as GlobalParameterPort;
                    var globalParameterData = globalParameter.ToAmr();
                    itemListsContent["GlobalParameters"].asList().Add(globalParameterData);
                }
                else if (item is QueuePort)
                { 
                    var queue = item as QueuePort;
                    var queueData = queue.ToAmr();
                    itemListsContent["Queues"].asList().Add(queueData);
                }
                else
                {
                    return null;
                }
            }
            itemListsContent.Type.WriteDataToBinary(writer, itemListsContent);
            return writer.ExportData();
        }
        /// <summary>
        /// Returns false only for a wrong magic. Otherwise it restores all items in one transaction
        /// and then checks instance consistency across the program.
        /// </summary>
        public static unsafe bool InsertCopiedPEItemsFromBuffer(byte[] data, ProgramModule module)
        {
            Struct itemListsContent;
            fixed (byte* dataPtr = data)
            {
                var reader = new Reader(dataPtr, data.Length);
                var magic = reader.ReadI32();
                if (magic != CopyDataMagic)
                    return false; // incompatible format
                itemListsContent = (Struct)GetSpecialStructType().ReadDataFromBinary(reader);
            }
            module.ParentProgram.ChangeService.BeginTransaction("Paste Program Elements");
            try
            {
                // Global parameters are restored first, then macrofilters, then queues.
                var globalParameters = itemListsContent["GlobalParameters"].asList();
                for (var i = 0; i < globalParameters.Count; ++i)
                {
                    var globalParameter = globalParameters[i].asStruct();
                    GlobalParameterPort.DeserializeFromClipboard(globalParameter, module);
                }
                var macrofilters = itemListsContent["Macrofilters"].asList();

                for (var i = 0; i < macrofilters.Count; ++i)
                {
                    var macrofilter = macrofilters[i].asStruct();
                    Macrofilter.DeserializeFromClipboard(macrofilter, module);
                }

                var queues = itemListsContent["Queues"].asList();
                for (var i = 0; i < queues.Count; ++i)
                {
                    var queue = queues[i].asStruct();
                    QueuePort.DeserializeFromClipboard(queue, module);
                }
            }
            finally
            {
                module.ParentProgram.ChangeService.EndTransaction();
            }
            module.ParentProgram.CheckAllMacrofilterInstancesConsistency();
            return true;
        }
    }
}
