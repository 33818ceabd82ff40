/*
 * Builds an execution tree for one macrofilter section: each filter instance becomes a leaf,
 * wrapped in a Conditional and/or Array block according to its mode, and the leaves sit in order
 * under a root Block. When enabled, neighbouring or nearby blocks with compatible conditions or
 * iterated sources are merged, and may be reordered within a fixed window when dependencies, I/O
 * and loop rules allow. ProcessSection must run first, because it creates the root that
 * PreprocessLoopControl and GenerateSectiontBody read. GenerateSectiontBody then optionally
 * records in-place port chains and emits nested block and instance nodes, keeping a stack of the
 * enclosing functional blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// [Service class, instance per section] Component used for preparation of functional block-based execution graph of filter instances.
    /// </summary>
    internal class InstancesBlockBuilder
    {
        /// <summary>
        /// Instance marks a leaf holding one analyser. The other three values are containers. Block
        /// is the section root, and it is the only container that GetAllInstances accepts when
        /// empty.
        /// </summary>
        private enum BlockType
        {
            Instance,
            Block,
            Conditional,
            Array
        }

        /// <summary>
        /// One tree node. Which lists exist depends on Type, and every method branches on Type
        /// before touching them.
        /// </summary>
        private sealed class BlockDesc
        {
            public readonly BlockType Type;
            /// <summary>
            /// For a Conditional block, the source ports whose conditional values guard its
            /// children. For an Array block, the source ports its children iterate over. Entries
            /// are kept unique when added.
            /// </summary>
            public readonly List<Program.OutputPort> InputSources;
            /// <summary>
            /// Present only on Conditional blocks: the sources of the instance's conditional output
            /// connections, recorded when the block is created. ResolvesSource uses them to drop
            /// conditions that nested blocks no longer need to test.
            /// </summary>
            public readonly List<Program.OutputPort> ResolvedSources;
            /// <summary>
            /// Present only on Array blocks: the sources of inputs that are connected in a
            /// non-array mode. CanMergeArrayBlocks refuses a merge when the first block produces
            /// one of them.
            /// </summary>
            public readonly List<Program.OutputPort> RequiredNormalSources;
            public readonly List<BlockDesc> ChildBlocks;
            /// <summary>
            /// Not readonly, because GenerateBlockNode replaces it with the analyser it creates
            /// during node generation.
            /// </summary>
            public InstanceAnalyser Instance;

            /// <summary>
            /// Container constructor. ResolvedSources and RequiredNormalSources are allocated only
            /// for the block type that uses them and are left null otherwise.
            /// </summary>
            public BlockDesc(BlockType type)
            {
                Type = type;
                InputSources = new List<Program.OutputPort>();
                ResolvedSources = type == BlockType.Conditional ? new List<Program.OutputPort>() : null;
                RequiredNormalSources = type == BlockType.Array ? new List<Program.OutputPort>() : null;
                ChildBlocks = new List<BlockDesc>();
                Instance = null;
            }

            /// <summary>
            /// Leaf constructor. All lists are null, so a leaf never takes children.
            /// </summary>
            public BlockDesc(InstanceAnalyser instance)
            {
                Type = BlockType.Instance;
                InputSources = null;
                ResolvedSources = null;
                RequiredNormalSources = null;
                ChildBlocks = null;
                Instance = instance;
            }

            public override string ToString()
            {
                if (Type == BlockType.Instance)
                    return "Instance: " + Instance.Instance.FullLocationDescription;
                else
                    return string.Format("Block \"{0}\", {1} child blocks", Type, ChildBlocks.Count);
            }

            /// <summary>
            /// Walks depth-first in child order, which is execution order, and yields each instance
            /// analyser. An empty root Block yields nothing. An empty Conditional or Array wrapper
            /// has nothing to guard or iterate and throws.
            /// </summary>
            public IEnumerable<InstanceAnalyser> GetAllInstances()
            {
                if (Type == BlockType.Instance)
                    yield return Instance;
                else if (ChildBlocks.Count == 0)
                {
                    if (Type != BlockType.Block)
                        throw new CodeGenException("Empty block in instances analysis.");
                }
                else
                {
                    foreach (BlockDesc block in ChildBlocks)
                        foreach (InstanceAnalyser analyser in block.GetAllInstances())
                            yield return analyser;
                }
            }

            /// <summary>
            /// Recursive depth-first search that compares instances by reference. It returns the
            /// first matching leaf's analyser, or null if the instance is not in this subtree.
            /// </summary>
            public InstanceAnalyser FindInstanceAnalyzer(Program.FilterInstance instance)
            {
                if (Type == BlockType.Instance)
                {
                    if (Instance.Instance == instance)
                        return Instance;
                }
                else
                    foreach (BlockDesc block in ChildBlocks)
                    {
                        InstanceAnalyser result = block.FindInstanceAnalyzer(instance);
                        if (result != null)
                            return result;
                    }

                return null;
            }

            public bool ContainsInstance(Program.FilterInstance instance)
            {
                return FindInstanceAnalyzer(instance) != null;
            }

            /// <summary>
            /// Returns the largest child type under FunctionType's ordering. For example, children
            /// StrictPureFuction and IOFunction give IOFunction. An empty container gives
            /// StrictPureFuction, the starting value.
            /// </summary>
            public FunctionType GetBlockFunctionType()
            {
                if (Type == BlockType.Instance)
                    return Instance.InstanceFunctionType;
                else
                {
                    FunctionType result = FunctionType.StrictPureFuction;
                    foreach (BlockDesc block in ChildBlocks)
                    {
                        FunctionType blockType = block.GetBlockFunctionType();
                        if (blockType > result)
                            result = blockType;
                    }

                    return result;
                }
            }

            /// <summary>
            /// True only for outputs of filter instances that lie inside this subtree. Any other
            /// kind of output port gives false.
            /// </summary>
            public bool ContainsSource(Program.OutputPort source)
            {
                Program.FilterInstanceOutput instanceOutput = source as Program.FilterInstanceOutput;
                if (instanceOutput == null)
                    return false;
                return ContainsInstance(instanceOutput.ParentFilter);
            }

            /// <summary>
            /// True when the source is already tested by this block's own condition or is resolved
            /// inside it. Callers must only use this on Conditional blocks.
            /// </summary>
            public bool ResolvesSource(Program.OutputPort source)
            {
                return InputSources.Contains(source) || ResolvedSources.Contains(source);
            }

            /// <summary>
            /// Records loop requirements by walking the tree. Before visiting its children, each
            /// container sets the conditional or array flag. The flags are restored afterwards, so
            /// they describe only the blocks that enclose the current node. A loop generator inside
            /// a conditional block raises the controller requirement instead of the generator
            /// requirement. A loop-controlling instance inside an array block is an error.
            /// </summary>
            public void PreprocessLoopControl(LoopRequirements state)
            {
                if (Type == BlockType.Instance)
                {
                    if (Instance.IsControllingLoop)
                    {
                        if (state.IsInArrayBlock)
                            throw new CodeGenException(string.Format("Bad state of instance \"{0}\". Loop controlling instance is embedded into array execution block.", Instance.Instance.FullLocationDescription));

                        if (Instance.LoopControlType == FunctionSignature.FunctionType.LoopGenerator)
                        {
                            if (state.IsInConditionalBlock)
                                state.RequiresLoopController = true;
                            else
                                state.RequiresLoopGenerator = true;
                            return;
                        }
                        else if (Instance.LoopControlType == FunctionSignature.FunctionType.LoopController)
                        {
                            state.RequiresLoopController = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Saved so that sibling blocks visited later do not inherit this container's
                    // flags.
                    bool isPrevInConditional = state.IsInConditionalBlock;
                    bool isPrevInArray = state.IsInArrayBlock;

                    if (Type == BlockType.Conditional)
                        state.IsInConditionalBlock = true;
                    else if (Type == BlockType.Array)
                        state.IsInArrayBlock = true;

                    foreach (BlockDesc block in ChildBlocks)
                        block.PreprocessLoopControl(state);

                    state.IsInConditionalBlock = isPrevInConditional;
                    state.IsInArrayBlock = isPrevInArray;
                }
            }
        }

        /// <summary>
        /// An entry in a singly linked stack of enclosing conditional blocks. Prev points outward.
        /// UnwrapMergedConditionalChildBlocks uses it to find conditions that an outer block
        /// already resolves.
        /// </summary>
        private sealed class BlockNestFrame
        {
            public BlockNestFrame Prev;
            public BlockDesc Block;

            public BlockNestFrame(BlockNestFrame prev, BlockDesc block)
            {
                this.Prev = prev;
                this.Block = block;
            }
        }

        private ModuleNode module;
        private CodeGenSettings settings;
        /// <summary>
        /// Null until ProcessSection assigns a fresh root, which the public methods below
        /// dereference.
        /// </summary>
        private BlockDesc root;

        /// <summary>
        /// OtherFunction until ProcessSection computes the real value from the tree.
        /// </summary>
        private FunctionType resultFunctionType;

        public InstancesBlockBuilder(ModuleNode module)
        {
            this.module = module;
            this.settings = module.Settings;
            this.root = null;
            resultFunctionType = FunctionType.OtherFunction;
        }

        /// <summary>
        /// The first rule holds when every condition of first is also a condition of second. It
        /// also holds when first has no conditions, because All over an empty list is true. The
        /// second rule holds when second is guarded by an output produced inside first. For
        /// example, first guarded by {A} and second by {A,B} pass the first rule. After nesting,
        /// unwrapping removes A from second, and only B remains to test.
        /// </summary>
        private bool CanMergeConditionalBlocks(BlockDesc first, BlockDesc second)
        {
            if (first.Type != BlockType.Conditional || second.Type != BlockType.Conditional)
                return false;

            // the simplest case, second block uses the same sources, or we could add them all to first one
            if (first.InputSources.All(source => second.InputSources.Contains(source)))
                return true;

            // second block may be merged when it depends on outputs of the first one
            foreach (Program.OutputPort source in second.InputSources)
                if (first.ContainsSource(source))
                    return true;

            return false;
        }

        /// <summary>
        /// Decides whether first may move inside conditional block second, so that it runs only
        /// when second's conditions hold. first must be below Function and reordering must be
        /// enabled. Each instance in first must send at least one connection, and every connection
        /// must lead to an instance inside first or second. None of first's outputs may be a
        /// condition of second.
        /// </summary>
        private bool CanMergeIntoConditionalBlock(BlockDesc first, BlockDesc second)
        {
            if (second.Type != BlockType.Conditional)
                return false;

            if (first.GetBlockFunctionType() >= FunctionType.Function)
                return false;

            // check if we are allowed to reorder
            if (!settings.AllowInstancesReordering)
                return false;
            // we require all instances in block first to be used in second block computations exclusive, thouse are disjoint
            foreach (InstanceAnalyser analyser in first.GetAllInstances())
            {
                // Counted per instance. An instance whose outputs have no connections would be
                // needed by nothing inside second, so it blocks the move.
                int connections = 0;
                foreach (Program.FilterInstanceOutput instanceOutput in analyser.Instance.Outputs)
                {
                    // we do not allow direct dependency on output port
                    if (second.InputSources.Contains(instanceOutput))
                        return false;
                    foreach (Program.Connection connection in instanceOutput.Connections)
                    {
                        Program.FilterInstanceInput instanceInput = connection.DestinationPort as Program.FilterInstanceInput;
                        if (instanceInput == null ||
                            (!first.ContainsInstance(instanceInput.ParentFilter) && !second.ContainsInstance(instanceInput.ParentFilter)))
                            return false;
                        connections++;
                    }
                }
                if (connections <= 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Starting at startIndex, each conditional child loses the conditions already resolved by
        /// this block or by any enclosing block on the stack. A child left with no conditions is
        /// spliced into this block in its place, and its resolved sources are inherited. A child
        /// that still has conditions is processed recursively, with this block pushed onto the
        /// stack.
        /// </summary>
        private void UnwrapMergedConditionalChildBlocks(BlockDesc block, int startIndex, BlockNestFrame stack = null)
        {
            if (block.Type != BlockType.Conditional)
                throw new CodeGenException(string.Format("Functional block merging error, block \"{0}\" is not conditional.", block));

            for (int i = startIndex; i < block.ChildBlocks.Count; i++)
            {
                BlockDesc nestedBlock = block.ChildBlocks[i];
                if (nestedBlock.Type != BlockType.Conditional)
                    continue;
                // Example: this block tests {A} and the child tests {A}. A is removed, the count
                // becomes zero, and the child's children replace it at index i.
                nestedBlock.InputSources.RemoveAll(source => block.ResolvesSource(source));

                for (BlockNestFrame frame = stack; frame != null; frame = frame.Prev)
                    nestedBlock.InputSources.RemoveAll(source => frame.Block.ResolvesSource(source));

               if (nestedBlock.InputSources.Count > 0)
                    UnwrapMergedConditionalChildBlocks(nestedBlock, 0, new BlockNestFrame(stack, block));
                else
                {
                    block.ChildBlocks.RemoveAt(i);
                    block.ChildBlocks.InsertRange(i, nestedBlock.ChildBlocks);
                    block.ResolvedSources.AddRange(nestedBlock.ResolvedSources);
                    // The first spliced child now sits at i, so it is visited next and can be
                    // unwrapped in turn.
                    i--;
                }
            }
        }

        /// <summary>
        /// A conditional whose only child is a conditional absorbs that child's children,
        /// conditions and resolved sources, which leaves one guard instead of two nested ones.
        /// </summary>
        private void CollapseNestedConditions(BlockDesc block)
        {
            if (block.Type != BlockType.Conditional || block.ChildBlocks.Count != 1 || block.ChildBlocks[0].Type != BlockType.Conditional)
                return;

            BlockDesc nestedBlock = block.ChildBlocks[0];
            block.ChildBlocks.Clear();
            block.ChildBlocks.AddRange(nestedBlock.ChildBlocks);
            block.InputSources.AddRange(nestedBlock.InputSources);
            block.ResolvedSources.AddRange(nestedBlock.ResolvedSources);
        }

        /// <summary>
        /// Two array blocks can merge when they share an iterated source, or when second iterates
        /// over an output of first. The merge is rejected when both blocks do I/O and I/O
        /// reordering is disabled. It is also rejected when second reads, in non-array mode, an
        /// output produced inside first.
        /// </summary>
        private bool CanMergeArrayBlocks(BlockDesc first, BlockDesc second)
        {
            if (first.Type != BlockType.Array || second.Type != BlockType.Array)
                return false;

            bool hasMatchingInput = false;
            foreach (Program.OutputPort source in second.InputSources)
            {
                // we require some (at least one) output ports matching in two sources
                if (first.InputSources.Contains(source))
                {
                    hasMatchingInput = true;
                    break;
                }
                else if (first.ContainsSource(source))
                {
                    hasMatchingInput = true;
                    break;
                }
            }
            if (!hasMatchingInput)
                return false;

            // we do not merge IO blocks unless it is connected with changing loop context
            if (!settings.AllowIOFiltersOrderChange && first.GetBlockFunctionType() >= FunctionType.IOFunction && second.GetBlockFunctionType() >= FunctionType.IOFunction)
                return false;

            foreach (Program.OutputPort source in second.RequiredNormalSources)
                if (first.ContainsSource(source))
                    return false;

            return true;
        }

        /// <summary>
        /// Takes the union of both source lists without duplicates. second's children are appended
        /// after first's, which keeps their relative order.
        /// </summary>
        private void MergeArrayBlocks(BlockDesc first, BlockDesc second)
        {
            foreach (Program.OutputPort source in second.InputSources)
                if (!first.InputSources.Contains(source))
                    first.InputSources.Add(source);

            foreach (Program.OutputPort source in second.RequiredNormalSources)
                if (!first.RequiredNormalSources.Contains(source))
                    first.RequiredNormalSources.Add(source);

            first.ChildBlocks.AddRange(second.ChildBlocks);
        }

        /// <summary>
        /// Blocks of the same type are tested first. Only Conditional and Array pairs can merge
        /// this way, so Instance and Block pairs never merge by type. Moving first into a
        /// conditional second is tried only when allowMergeInto is set.
        /// </summary>
        private bool CanMergeBlocks(BlockDesc first, BlockDesc second, bool allowMergeInto)
        {
            if (first.Type == second.Type)
            {
                if (first.Type == BlockType.Conditional)
                {
                    if (CanMergeConditionalBlocks(first, second))
                        return true;
                }
                else if (first.Type == BlockType.Array)
                {
                    if (CanMergeArrayBlocks(first, second))
                        return true;
                }
            }

            if (allowMergeInto && second.Type == BlockType.Conditional && CanMergeIntoConditionalBlock(first, second))
                return true;

            return false;
        }

        /// <summary>
        /// Performs blocks merging, as specified by previous "CanMergeBlocks" call. "first" is merged into "second". parent argument is used in nested blocks merging, to remove unnecessary dependencies.
        /// </summary>
        private BlockDesc MergeBlocks(BlockDesc first, BlockDesc second, BlockDesc parent)
        {
            if (CanMergeConditionalBlocks(first, second))
            {
                // second becomes the last child of first. Unwrapping starts at that child, so only
                // it is stripped of conditions that first already resolves.
                first.ChildBlocks.Add(second);
                UnwrapMergedConditionalChildBlocks(first, first.ChildBlocks.Count - 1);
                return first;
            }
            else if (CanMergeArrayBlocks(first, second))
            {
                MergeArrayBlocks(first, second);
                return first;
            }
            else if (CanMergeIntoConditionalBlock(first, second))
            {
                // first's outputs are now produced inside second, so a conditional parent no
                // longer counts them among the sources it resolves.
                if (parent.Type == BlockType.Conditional && first.Type != BlockType.Conditional)
                    parent.ResolvedSources.RemoveAll(source => first.ContainsSource(source));
                // Placed at index 0 so that first still runs before the rest of second's contents
                // that consume its outputs.
                second.ChildBlocks.Insert(0, first);
                UnwrapMergedConditionalChildBlocks(second, 0);
                return second;
            }
            else
                throw new CodeGenException("Invalid block merge request.");
        }

        /// <summary>
        /// True when first may be moved after second. Loop blocks are never moved. A first that is
        /// not strictly pure may not cross a loop block. Two I/O blocks keep their order unless the
        /// setting allows otherwise. Any input of second fed by an output inside first is a data
        /// dependency, and it also forbids the swap.
        /// </summary>
        private bool CanSwapBlocks(BlockDesc first, BlockDesc second)
        {
            FunctionType firstType = first.GetBlockFunctionType();
            if (firstType >= FunctionType.LoopBlock)
                return false;
            FunctionType secondType = second.GetBlockFunctionType();
            if (firstType > FunctionType.StrictPureFuction && secondType >= FunctionType.LoopBlock)
                return false;

            if (firstType >= FunctionType.IOFunction && secondType >= FunctionType.IOFunction && !settings.AllowIOFiltersOrderChange)
                return false;

            foreach (InstanceAnalyser second_instance in second.GetAllInstances())
            {
                foreach (Program.FilterInstanceInput input in second_instance.Instance.Inputs)
                {
                    if (input.IsConnected && first.ContainsSource(input.Connection.SourcePort))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks ahead for the nearest block that can merge with the block at childIndex. If the
        /// two are adjacent, they merge directly. Otherwise first must be able to move past every
        /// block in between, or second must be able to move back past them. If neither works, the
        /// next candidate is tried. Returns true only when a merge shrank the list.
        /// </summary>
        private bool PerformChildBlocksItemMergingWithReordering(BlockDesc block, int childIndex, bool allowMergeInto)
        {
            BlockDesc first = block.ChildBlocks[childIndex];

            // The window limits how far ahead the search looks. With childIndex 2 and 30 children,
            // endIndex is min(2+16+1, 30) = 19, so indices 3 to 18 are tried, which is 16
            // candidates.
            int endIndex = Math.Min(childIndex + InstancesReorderingWindowSize + 1, block.ChildBlocks.Count);
            for (int i = childIndex + 1; i < endIndex; i++)
            {
                BlockDesc second = block.ChildBlocks[i];

                if (CanMergeBlocks(first, second, allowMergeInto))
                {
                    int startIndex = childIndex + 1;
                    // The number of blocks between the pair. For childIndex 2 and i 5, startIndex
                    // is 3 and count is 2, covering indices 3 and 4.
                    int count = i - startIndex;
                    if (count == 0)
                    {
                        block.ChildBlocks[childIndex] = MergeBlocks(first, second, block);
                        block.ChildBlocks.RemoveAt(childIndex + 1);
                        return true;
                    }

                    bool validSwap = true;
                    bool performedSwap = false;
                    // check if we can safely swap first with all middle blocks
                    for (int j = 0; j < count; j++)
                    {
                        if (!CanSwapBlocks(first, block.ChildBlocks[startIndex + j]))
                        {
                            validSwap = false;
                            break;
                        }
                    }
                    if (!validSwap)
                    {
                        // otherwise try to swap second with all middle blocks
                        validSwap = true;
                        // From here on this flag means that second is moved back to first, instead
                        // of first being moved forward.
                        performedSwap = true;
                        for (int j = 0; j < count; j++)
                        {
                            if (!CanSwapBlocks(block.ChildBlocks[startIndex + j], second))
                            {
                                validSwap = false;
                                break;
                            }
                        }
                    }
                    if (validSwap)
                    {
                        // perform merge
                        if (performedSwap)
                        {
                            // The merged block stays at first's position, so the middle blocks now
                            // run after it.
                            block.ChildBlocks[childIndex] = MergeBlocks(first, second, block);
                            block.ChildBlocks.RemoveAt(i);
                        }
                        else
                        {
                            // The merged block takes second's slot. Removing childIndex shifts the
                            // middle blocks up, so they now run before it.
                            block.ChildBlocks[i] = MergeBlocks(first, second, block);
                            block.ChildBlocks.RemoveAt(childIndex);
                        }
                        return true;
                    }
                }
            }

            return false;
        }

        const int InstancesReorderingWindowSize = 16;

        /// <summary>
        /// Phase one merges adjacent pairs. Phase two, if reordering is allowed, merges within the
        /// window. Each phase repeats until the child count stops changing. Every merge removes one
        /// child, so both loops end. With an empty list, the count equals the initial prevCount of
        /// 0, and no pass runs.
        /// </summary>
        private void PerformChildBlocksCoreMerging(BlockDesc block, bool allowMergeInto)
        {
            int prevCount = 0;
            while (block.ChildBlocks.Count != prevCount)
            {
                prevCount = block.ChildBlocks.Count;
                for (int i = 0; i < block.ChildBlocks.Count - 1;)
                {
                    // After a merge the index stays put, so the merged block can also absorb its
                    // new neighbour.
                    if (CanMergeBlocks(block.ChildBlocks[i], block.ChildBlocks[i + 1], allowMergeInto))
                    {
                        block.ChildBlocks[i] = MergeBlocks(block.ChildBlocks[i], block.ChildBlocks[i + 1], block);
                        block.ChildBlocks.RemoveAt(i + 1);
                    }
                    else
                        i++;
                }
            }

            if (settings.AllowInstancesReordering)
            {
                prevCount = 0;
                while (block.ChildBlocks.Count != prevCount)
                {
                    prevCount = block.ChildBlocks.Count;
                    for (int i = 0; i < block.ChildBlocks.Count - 1;)
                    {
                        if (!PerformChildBlocksItemMergingWithReordering(block, i, allowMergeInto))
                            i++;
                    }
                }
            }
        }

        /// <summary>
        /// Merging by type runs before merging into conditionals. Children are then optimized
        /// recursively, and only after that are single-child conditional chains collapsed, so
        /// collapsing sees children that are already merged.
        /// </summary>
        private void PerformChildBlocksOptimization(BlockDesc block)
        {
            PerformChildBlocksCoreMerging(block, allowMergeInto: false);
            if (settings.AllowInstancesReordering)
                // merge into conditional only if we allow instances reordering (may result in lack of optimization otherwise)
                PerformChildBlocksCoreMerging(block, allowMergeInto: true);

            foreach (BlockDesc subblock in block.ChildBlocks)
                if (subblock.Type != BlockType.Instance)
                    PerformChildBlocksOptimization(subblock);

            foreach (BlockDesc subblock in block.ChildBlocks)
                if (subblock.Type == BlockType.Conditional && subblock.ChildBlocks.Count == 1 && subblock.ChildBlocks[0].Type == BlockType.Conditional)
                    CollapseNestedConditions(subblock);
        }

        /// <summary>
        /// Recursive. A conditional instance is wrapped first, and its conditional state is reset
        /// before the recursive call. An array instance is wrapped next, and its array mode is
        /// reset. An instance in both modes gives Conditional, then Array, then Instance. The
        /// recursion ends only if those reset calls clear the mode flags tested here.
        /// </summary>
        private BlockDesc CreateBlock(InstanceAnalyser instance)
        {
            if (instance.IsConditionalMode)
            {
                BlockDesc result = new BlockDesc(BlockType.Conditional);
                
                foreach (Program.Connection conditionalSource in instance.ConditionalInputs)
                {
                    if (!result.InputSources.Contains(conditionalSource.SourcePort))
                        result.InputSources.Add(conditionalSource.SourcePort);
                    instance.ResetInputConditionalState(conditionalSource);
                }
                foreach (Program.Connection conditionalSource in instance.ConditionalOutputConnections)
                {
                    if (!result.ResolvedSources.Contains(conditionalSource.SourcePort))
                        result.ResolvedSources.Add(conditionalSource.SourcePort);
                }
                instance.ResetOutputsConditionalState();
                
                result.ChildBlocks.Add(CreateBlock(instance));

                return result;
            }
            else if (instance.IsArrayMode)
            {
                BlockDesc result = new BlockDesc(BlockType.Array);

                foreach (Program.FilterInstanceInput input in instance.Instance.Inputs)
                {
                    // This runs before the array resets below, so the input modes read here are
                    // those present when the instance was analysed.
                    if (input.IsConnected)
                        if (!instance.GetCurrentInputMode(input.Connection).IsAnyArray && !result.RequiredNormalSources.Contains(input.Connection.SourcePort))
                            result.RequiredNormalSources.Add(input.Connection.SourcePort);
                }
                foreach (Program.Connection condition in instance.ArrayInputs)
                {
                    if (!result.InputSources.Contains(condition.SourcePort))
                        result.InputSources.Add(condition.SourcePort);
                    instance.ResetInputArrayMode(condition);
                }
                instance.ResetOutputsArrayMode();

                result.ChildBlocks.Add(CreateBlock(instance));

                return result;
            }
            else
                return new BlockDesc(instance);
        }

        public FunctionType ResultFunctionType
        {
            get
            {
                return resultFunctionType;
            }
        }
        
        /// <summary>
        /// For a leaf, a fresh analyser is built with the parent's module scope. Every enclosing
        /// functional block node, outermost first, is told about it, and then the instance node is
        /// appended. Container nodes push themselves onto blockStack while their children are
        /// generated and pop afterwards, so the stack always mirrors the current nesting.
        /// </summary>
        private void GenerateBlockNode(BlockDesc block, List<IFunctionalBlockNode> blockStack, NodesCollection parent)
        {
            if (block.Type == BlockType.Instance)
            {
                InstanceAnalyser analyser = new InstanceAnalyser(block.Instance.Instance, parent.GetModuleScope());
                for (int i = 0; i < blockStack.Count; i++)
                    blockStack[i].ProcessNextAddedInstance(analyser);
                // save analyser, may be useful during macro-filter unwrapping
                block.Instance = analyser;
                parent.AppendNode(analyser.CreateInstanceNode(parent));
            }
            else if (block.Type == BlockType.Conditional)
            {
                // Children of a conditional go into its MainBody. Children of an array block are
                // appended to the array node itself.
                ConditionalBlockNode node = new ConditionalBlockNode(block.InputSources, parent);
                parent.AppendNode(node);
                blockStack.Add(node);
                foreach (BlockDesc subblock in block.ChildBlocks)
                    GenerateBlockNode(subblock, blockStack, node.MainBody);
                blockStack.RemoveAt(blockStack.Count - 1);
            }
            else if (block.Type == BlockType.Array)
            {
                ArrayBlockNode node = new ArrayBlockNode(parent);
                parent.AppendNode(node);
                blockStack.Add(node);
                foreach (BlockDesc subblock in block.ChildBlocks)
                    GenerateBlockNode(subblock, blockStack, node);
                blockStack.RemoveAt(blockStack.Count - 1);
            }
            else
                throw new CodeGenException(string.Format("Block type \"{0}\" not expected at node creation.", block.Type));
        }

        /// <summary>
        /// A pair can work in place only under these conditions. Both ports must be connected, and
        /// the source must be a filter output in the same section. Types must match after the input
        /// type is expanded by its connection mode. An array-mode consumer must use an array
        /// connection, and the producing analyser must allow the output to be reused. Every other
        /// consumer of that source must come earlier in allInstances, so the in-place consumer is
        /// the last reader of the data.
        /// </summary>
        private bool CanUseInplaceProcessing(List<InstanceAnalyser> allInstances, InplacePortsPair ports)
        {
            if (!ports.Input.IsConnected || !ports.Output.IsConnected)
                return false;

            Program.FilterInstanceOutput outputSource = ports.SourcePort as Program.FilterInstanceOutput;
            if (outputSource == null)
                return false;

            Program.MacrofilterVariantSection section = ports.Input.ParentFilter.ParentSection;
            if (section == null || outputSource.ParentFilter.ParentSection != section)
                return false;

            PinDataType expandedInputType = Program.ConnectionMode.ExpandDataType(ports.Input.DataType, ports.Input.ConnectionMode);

            if (!TypesConversion.AreTypesSameTypedefs(outputSource.DataType, expandedInputType) ||
                !TypesConversion.AreTypesSameTypedefs(expandedInputType, ports.Output.DataType))
                return false;

            // we do not allow to use array block instances in inplace processing
            if (ports.Input.ParentFilter.InstanceMode.IsAnyArray)
            {
                if (!ports.Input.ConnectionMode.IsAnyArray)
                    return false;
            }

            InstanceAnalyser outputInstance = allInstances.Find(i => i.Instance == outputSource.ParentFilter);
            if (outputInstance == null || !outputInstance.CanUseOutputForInplace(outputSource))
                return false;

            int inputInstanceIndex = allInstances.FindIndex(i => i.Instance == ports.Input.ParentFilter);
            if (inputInstanceIndex < 0)
                return false;

            foreach (Program.Connection outputConnection in outputSource.Connections)
            {
                Program.FilterInstanceInput otherInput = outputConnection.DestinationPort as Program.FilterInstanceInput;
                if (otherInput == null)
                    return false;
                
                if (otherInput != ports.Input)
                {
                    // input should be executed after all other inputs connected to the same port
                    if (otherInput.ParentFilter.ParentSection != section)
                        return false;

                    // allInstances follows tree order, which is execution order. An index equal to
                    // or above the in-place consumer's means that reader would run at the same
                    // time or later.
                    int otherInstanceIndex = allInstances.FindIndex(i => i.Instance == otherInput.ParentFilter);
                    if (otherInstanceIndex < 0 || otherInstanceIndex >= inputInstanceIndex)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each accepted pair is appended to the path whose last pair outputs this pair's source,
        /// which builds chains. For example, if pair B feeds C, C's pair joins the path that ends
        /// at B's output. Otherwise a new path is started. Later pairs that reuse the accepted
        /// pair's input or output are dropped, so each port joins at most one pair.
        /// </summary>
        private void ProcessBlockInplacePaths(InstanceAnalyser instance, List<InstanceAnalyser> allInstances, List<List<InplacePortsPair>> inplacePaths)
        {
            List<InplacePortsPair> instancePaths = instance.GenerateInplacePorts();
            if (instancePaths == null)
                return;

            for (int pathIndex = 0; pathIndex < instancePaths.Count; pathIndex++)
                if (CanUseInplaceProcessing(allInstances, instancePaths[pathIndex]))
                {
                    Program.OutputPort source = instancePaths[pathIndex].SourcePort;
                    List<InplacePortsPair> existingPath = inplacePaths.Find(p => (p[p.Count - 1].Output) == source);
                    if (existingPath == null)
                    {
                        existingPath = new List<InplacePortsPair>();
                        inplacePaths.Add(existingPath);
                    }
                    existingPath.Add(instancePaths[pathIndex]);

                    // we can not use in inplace processing instances connected to already processed inputs
                    for (int otherIndex = pathIndex + 1; otherIndex < instancePaths.Count;)
                        if (instancePaths[otherIndex].Input == instancePaths[pathIndex].Input ||
                            instancePaths[otherIndex].Output == instancePaths[pathIndex].Output)
                            instancePaths.RemoveAt(otherIndex);
                        else
                            otherIndex++;
                }
        }

        /// <summary>
        /// Each call discards the previous tree. One top-level block is created per instance, in
        /// section order. The tree is optimized when the setting is on, and the result type is the
        /// maximum over the whole tree.
        /// </summary>
        public void ProcessSection(Program.MacrofilterVariantSection section)
        {
            root = new BlockDesc(BlockType.Block);

            foreach (Program.FilterInstance filterInstance in section.Instances)
            {
                InstanceAnalyser instance = new InstanceAnalyser(filterInstance, module);
                root.ChildBlocks.Add(CreateBlock(instance));
            }

            if (settings.EnableFunctionalBlockMergeOptimization)
                PerformChildBlocksOptimization(root);

            resultFunctionType = root.GetBlockFunctionType();
        }

        /// <summary>
        /// Requires ProcessSection to have run, because root is null before that.
        /// </summary>
        public void PreprocessLoopControl(LoopRequirements state)
        {
            root.PreprocessLoopControl(state);
        }

        /// <summary>
        /// In-place paths are computed in the tree's post-merge instance order and registered in
        /// inplaceMap before any nodes are created. Node generation then replaces each leaf's
        /// analyser with a new one.
        /// </summary>
        public void GenerateSectiontBody(InplaceMap inplaceMap, NodesCollection parent)
        {
            if (settings.EnableInPlaceProcessing)
            {
                List<List<InplacePortsPair>> inplacePaths = new List<List<InplacePortsPair>>();
                List<InstanceAnalyser> allInstances = root.GetAllInstances().ToList();
                foreach (InstanceAnalyser analyser in allInstances)
                    ProcessBlockInplacePaths(analyser, allInstances, inplacePaths);

                foreach (List<InplacePortsPair> path in inplacePaths)
                    inplaceMap.AddPath(path);
            }


            // The root itself produces no node. Its children are appended directly to parent,
            // starting with an empty stack of enclosing blocks.
            List<IFunctionalBlockNode> blockStack = new List<IFunctionalBlockNode>();
            foreach (BlockDesc block in root.ChildBlocks)
                GenerateBlockNode(block, blockStack, parent);
        }
    }
}
