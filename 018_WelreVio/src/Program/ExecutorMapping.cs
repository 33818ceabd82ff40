/*
 * Converts between the flat instance indices used by the program executor and positions in a
 * macrofilter's sections. Indices run in this order: initialization instances, one register slot,
 * acquisition instances, processing instances and finalization instances. In task macrofilters
 * outside error handlers, an acquire-register slot follows acquisition and a processing-register
 * slot follows processing. Negative indices stand for the macrofilter inputs, and indices from
 * GetMacrofilterOutputsIndex upward stand for its outputs, except in entry points.
 * FindInstanceIndex maps an instance to an index, and GetInstanceFromIndex and
 * GetModelElementHostFromIndex map back.
 */
using System.Linq;

namespace WelreVio.Program
{
    public static class ExecutorMapping
    {
        public static int GetMacrofilterInputsIndex(Macrofilter m)
        {
            // Returns -1, which GetModelElementHostFromIndex treats as inputs, because any
            // negative index maps there.
            return InvalidIndex;
        }

        public static int GetMacrofilterOutputsIndex(MacrofilterVariant variant)
        {
            // Example: with InstancesWithInitializationCount of 5, a task variant gives 5 + 1 + 1
            // + 1 = 8, and an error-handler variant gives 6.
            var outputsIndex = variant.InstancesWithInitializationCount;
            var noAcquires = (variant.Structure == VariantStructure.ErrorHandler);

            outputsIndex += 1; // register instance
            if (variant.ParentMacro.Structure == MacroStructure.Task && !noAcquires)
            {
                outputsIndex += 1; // acquire register instance
                outputsIndex += 1; // processing register instance
            }
            return outputsIndex;
        }

        public static int GetAcquireRegisterIndex(MacrofilterVariant variant)
        {
            // Example: 2 initialization and 3 acquisition instances give 2 + 1 + 3 = 6, the slot
            // just after the last acquisition instance.
            if (variant.ParentMacro.Structure != MacroStructure.Task)
                return NoRegisterIndex; // we don't need that one
            if (variant.Structure == VariantStructure.ErrorHandler)
                return NoRegisterIndex; // we don't need that one
            return variant.ParentMacro.SectionInitialization.Instances.Count + 1 + variant.SectionAcquisition.Instances.Count;
        }

        public static int GetProcessingRegisterIndex(MacrofilterVariant variant)
        {
            // Example: 2 initialization, 3 acquisition and 4 processing instances give 6 + 1 + 4 =
            // 11, just after the last processing instance.
            if (variant.ParentMacro.Structure != MacroStructure.Task)
                return NoRegisterIndex; // we don't need that one
            if (variant.Structure == VariantStructure.ErrorHandler)
                return NoRegisterIndex; // we don't need that one
            return variant.ParentMacro.SectionInitialization.Instances.Count + 1 + variant.SectionAcquisition.Instances.Count
                + 1 + variant.SectionProcessing.Instances.Count;
        }

        public static int GetRegisterInputsIndex(Macrofilter m)
        {
            // The register slot follows the initialization instances, so its index equals their
            // count.
            return m.SectionInitialization.Instances.Count;
        }

        private const int InvalidIndex = -1;
        /// <summary>
        /// Differs from InvalidIndex, so an index of -1 never matches a missing register slot.
        /// </summary>
        private const int NoRegisterIndex = -10;

        // the following methods are for converting indices assigned by the program executor to
        // filter instances and vice versa

        public static int FindInstanceIndex(FilterInstance filterInstance)
        {
            // Initialization instances use their position in that section. Other instances start
            // after the initialization instances and the register slot. In a task outside error
            // handlers, instances past acquisition skip the acquire-register slot, and
            // finalization instances also skip the processing-register slot. The variant's own
            // index of the instance is then added.
            MacrofilterVariantSection parentSection = filterInstance.ParentSection;
            Macrofilter parentMacro = filterInstance.ParentMacro;

            if (parentSection.IsInitialize)
            {
                return filterInstance.FindSectionScopeIndex();
            }
            int resultIndex = 1 + parentMacro.SectionInitialization.Instances.Count;

            if (parentMacro.Structure == MacroStructure.Task)
            {
                if (filterInstance.ParentVariant.Structure != VariantStructure.ErrorHandler && !parentSection.IsAcquire)
                    ++resultIndex;

                if (parentSection.IsFinalize && filterInstance.ParentVariant.Structure != VariantStructure.ErrorHandler)
                    ++resultIndex;
            }

            resultIndex += filterInstance.ParentVariant.FindInstanceIndex(filterInstance);
            return resultIndex;
        }

        public static int FindAntecedentIndex(int index, MacrofilterVariant variant, MacrofilterInstance macrofilterInstance)
        {
            // Steps back one index. Results below -1 are clamped to -1, so index 0 gives -1.
            var resultIndex = index - 1;
            // Once any initialization instance has executed, stepping back into the initialization
            // section gives -1.
            var forceNoInter = macrofilterInstance.InitializeSectionInstances.Any(filterStaticItem => filterStaticItem.Executed);
            var modelHost = GetModelElementHostFromIndex(resultIndex, variant, macrofilterInstance);
            bool ignoreLastInitFilter = modelHost.Type == ProgramElementType.FilterInstance &&
                                        modelHost.FilterInstance.ParentSection.IsInitialize &&
                                        forceNoInter;
            if (ignoreLastInitFilter)
                return InvalidIndex;

            // In an error handler, the first index after the initialization instances and register
            // slot has no antecedent.
            if (variant.Structure == VariantStructure.ErrorHandler && index == macrofilterInstance.InitializeSectionInstances.Count + 1)
                resultIndex = InvalidIndex;
            return resultIndex >= InvalidIndex ? resultIndex : InvalidIndex;
        }

        public static FilterInstance GetInstanceFromIndex(int executorIndex, MacrofilterVariant variant, Macrofilter macrofilter)
        {
            // Walks the sections in executor order, subtracting each section's size and any
            // register slot. An index inside a section returns that instance; negative indices,
            // register slots and indices past the end give null. Example: in a task variant with 2
            // initialization and 3 acquisition instances, index 2 is the register slot, 3 to 5 are
            // acquisition, 6 is the acquire register and 7 is the first processing instance.
            // Without a variant, only initialization indices resolve.
            if (macrofilter == null)
                return null;

            var initInstCount = macrofilter.SectionInitialization.Instances.Count;

            // init instance indices
            if (executorIndex >= 0 && executorIndex < initInstCount)
                return macrofilter.SectionInitialization.Instances[executorIndex];

            if (variant != null)
            {
                var noAcquires = (variant != null && variant.Structure == VariantStructure.ErrorHandler);
                var acquireInstCount = variant.SectionAcquisition.Instances.Count;

                var currInstIndex = executorIndex - initInstCount;
                --currInstIndex; // register instance

                // acquisition instance index
                if (currInstIndex >= 0 && currInstIndex < acquireInstCount)
                {
                    return variant.SectionAcquisition.Instances[currInstIndex];
                }

                var processInstCount = variant.SectionProcessing.Instances.Count;

                currInstIndex -= acquireInstCount;
                if (variant.ParentMacro.Structure == MacroStructure.Task && !noAcquires)
                    --currInstIndex; // register acquire instance

                // processing instance index
                if (currInstIndex >= 0 && currInstIndex < processInstCount)
                {
                    return variant.SectionProcessing.Instances[currInstIndex];
                }

                var finalInstCount = variant.SectionFinalization.Instances.Count;

                currInstIndex -= processInstCount;
                if (variant.ParentMacro.Structure == MacroStructure.Task && !noAcquires)
                    --currInstIndex; // register procesing instance

                // finalization instance index
                if (currInstIndex >= 0 && currInstIndex < finalInstCount)
                {
                    return variant.SectionFinalization.Instances[currInstIndex];
                }
            }

            return null;
        }

        public static ModelElementHost GetModelElementHostFromIndex(int executorIndex, MacrofilterVariant variant, MacrofilterInstance macrofilterInstance)
        {
            // A null macrofilter instance gives Empty. An index that resolves to an instance
            // returns the running macrofilter instance's corresponding instance. Otherwise the
            // index is tested as inputs, outputs, the register slot, and then the task register
            // slots. Entry points skip the inputs and outputs tests, and the register slot yields
            // an element only if the macrofilter declares registers.
            if (macrofilterInstance == null)
                return ModelElementHost.Empty;

            ModelElementHost res = ModelElementHost.Empty;

            Macrofilter macrofilter = macrofilterInstance.MacrofilterClass;
            int initInstCount = macrofilter.SectionInitialization.Instances.Count;
            FilterInstance instance = GetInstanceFromIndex(executorIndex, variant, macrofilter);
            bool isEntryPoint = macrofilter.IsEntryPoint;

            // if the index points to a variant section instance return that instance
            if (instance != null)
                return ModelElementHost.CreateFilterInstance(macrofilterInstance.GetFilterStaticItem(instance).GetCorrespondingFilterInstance(), macrofilterInstance);

            var index = executorIndex;

            // selects macrofilter element
            if (index < 0 && !isEntryPoint)
            {
                res = ModelElementHost.CreateMacrofilterInputs(variant, macrofilterInstance);
            }
            else if (index >= GetMacrofilterOutputsIndex(variant) && !isEntryPoint)
            {
                res = ModelElementHost.CreateMacrofilterOutputs(variant, macrofilterInstance);
            }
            // register instance - it always goes right after initialization instances
            else if (initInstCount == index && instance == null)
            {
                // only if there are any registers at all
                if (macrofilter.Registers.Any())
                    res = ModelElementHost.CreateAcquisitionRegister(variant, macrofilterInstance);
            }
            else
            {
                // Any remaining index that matches neither task register slot gives Empty.
                if (index == GetAcquireRegisterIndex(variant)) return ModelElementHost.CreateAcquisitionRegister(variant, macrofilterInstance);
                if (index == GetProcessingRegisterIndex(variant)) return ModelElementHost.CreateProcessingRegister(variant, macrofilterInstance);
                res = ModelElementHost.Empty;
            }
            return res;
        }
    }
}
