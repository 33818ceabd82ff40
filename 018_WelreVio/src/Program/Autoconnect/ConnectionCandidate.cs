/*
 * Ranks the possible sources for a filter input. BuildCandidates first gathers output ports that
 * may legally feed the input. For each one it then records satisfaction factors with filter, type
 * and name distances, turns them into an integer score, and divides every score by the best one so
 * the top candidate scores 1. It then prunes ambiguous global parameters before returning.
 * Equality and hashing look only at the input and output pair, and Realize turns a chosen
 * candidate into a real connection through the parent program.
 */
using WelreVio.Program.Linq;
using WelreVio.Repository;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreVio.Program.Autoconnect
{
    /// <summary>
    /// A single source-to-input pairing with the metrics that produced its score; instances are
    /// created only by BuildCandidates.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class ConnectionCandidate : IEquatable<ConnectionCandidate>
    {
        public bool IsUnique => Factors.HasFlag(AutoconnectionFactor.Unique);

        public FilterInstanceInput Input { get; }

        public OutputPort Output { get; }

        /// <summary>
        /// Measures how many filters is the <see cref="Output">candidate</see> from the <see cref="Input"/>,
        /// less is better.
        /// </summary>
        public int Distance { get; }

        /// <summary>
        /// Measures how different is the <see cref="Output">candidate</see> type from the <see cref="Input"/> type,
        /// less is better.
        /// </summary>
        public int TypeDistance { get; }

        /// <summary>
        /// Candidate satisfaction factors.
        /// </summary>
        public AutoconnectionFactor Factors { get; }

        /// <summary>
        /// Overall score, more is better.
        /// </summary>
        public float Score { get; private set; }

        /// <summary>
        /// Original index of this candidate's <see cref="Output"/> in the list of all sources.
        /// </summary>
        public int OutputIndex { get; }

        /// <summary>
        /// Called once per candidate after all raw scores are known, with the maximum raw score as
        /// the divisor.
        /// </summary>
        private void NormalizeScore(float maxScore)
        {
            Score /= maxScore;
        }

        private ConnectionCandidate(OutputPort output, FilterInstanceInput input, int distance, int typeDistance,
            AutoconnectionFactor factors, int score, int outputIndex)
        {
            Output = output;
            Input = input;
            Distance = distance;
            TypeDistance = typeDistance;
            Factors = factors;
            Score = score;
            OutputIndex = outputIndex;
        }

        #region Interface implementations

        /// <summary>
        /// Two empty candidates are equal whatever their contents; otherwise the same input and the
        /// same output are required, and score and factors are ignored.
        /// </summary>
        public bool Equals(ConnectionCandidate other)
        {
            if (this.IsEmpty())
            {
                return other.IsEmpty();
            }

            if (other.IsEmpty())
            {
                return false;
            }

            return Input.Equals(other.Input) && Output.Equals(other.Output);
        }

        public override bool Equals(object obj)
        {
            return obj is ConnectionCandidate other && Equals(other);
        }

        /// <summary>
        /// Combines the input and output hashes with a fixed seed by XOR, matching Equals, which
        /// compares only those two ports; every empty candidate gets the bare seed.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = -677783;

            if (this.IsEmpty())
            {
                return hash;
            }

            hash ^= Input.GetHashCode();
            hash ^= Output.GetHashCode();

            return hash;
        }

        public override string ToString()
        {
            return "ConnectionCandidate";
        }

        #endregion

        #region Debugger friendly view

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                if (this.IsEmpty())
                {
                    return "Empty";
                }

                return $"{Score}: {Output.ShortLocationDescription} -> {Input.Name} ({Factors}, dist:{Distance}, tdist:{TypeDistance})";
            }
        }

        #endregion

        /// <summary>
        /// Tries to connect the source candidate to the target candidate in the parent macro.
        /// </summary>
        public Connection Realize()
        {
            // An empty candidate has nothing to connect and yields null instead of calling into
            // the program.
            if (this.IsEmpty())
            {
                return null;
            }

            return Input.ParentProgram.ConnectPorts(Output, Input);
        }
        #region Candidate search

        /// <summary>
        /// Keeps only non-generic output ports that satisfy the input type's autoconnect hints and
        /// that the program accepts as sources for this input; afterwards it removes hidden
        /// outputs, outputs whose diagnostic flag differs from the input's, and type pairs rejected
        /// by AreConversionTypesIncompatible.
        /// </summary>
        private static OutputPort[] GetSourceCandidates(FilterInstanceInput input)
        {
            input.ParentFilter.FindInstanceIndex();
            // Only filter outputs, formula outputs and variant start ports qualify; a filter
            // output also needs an enabled parent filter and a name not starting with outAligned.
            return DataSourceHelper.GetPossibleSources(input, false)
                .Where(path => path.TryFind(input.ParentProgram, out var port) && 
                               !port.DataType.IsGeneric &&
                               (!input.InputType.AutoconnectHint.HasFlag(AutoconnectHint.RequireConditional) || port.DataType.IsConditional) &&
                               (!input.InputType.AutoconnectHint.HasFlag(AutoconnectHint.RequireOptional) || port.DataType.IsOptional) &&
                               (!input.InputType.AutoconnectHint.HasFlag(AutoconnectHint.DisallowNil) || !port.DataType.IsNillable) &&
                               (!input.InputType.AutoconnectHint.HasFlag(AutoconnectHint.RequireArray) || port.DataType.IsArray) &&
                               (!input.InputType.AutoconnectHint.HasFlag(AutoconnectHint.DisallowArray) || !port.DataType.IsArray) &&
                               path.Kind switch
                               {
                                   PortKind.FilterInstanceOutput => !path.Name.StartsWith("outAligned", StringComparison.OrdinalIgnoreCase) &&
                                                                    port is FilterInstanceOutput filterOutput &&
                                                                    !filterOutput.IsParentDisabled &&
                                                                    port.ParentProgram.CanConnectPorts(port, input),
                                   PortKind.FormulaOutput     or PortKind.VariantStartPort => port.ParentProgram.CanConnectPorts(port, input),
                                   _ => false
                               })
                .Select(path =>
                        {
                            Port port = path.Find(input.ParentProgram);
                            // A variant start port is replaced by the variant that matches the
                            // input; results that are not output ports are then dropped by OfType.
                            if (port is VariantStartPort variant)
                            {
                                port = Connection.FindOutputVariant(variant, input);
                            }

                            return port;
                        })
                .OfType<OutputPort>()
                .Where(output => !(output is IHideablePort { IsHidden: true }))
                .Where(output => output.IsDiagnostic == input.IsDiagnostic)
                .Where(output => !AreConversionTypesIncompatible(output.DataType, input.DataType))
                .ToArray();
        }

        #endregion

        #region Distance calculations

        /// <summary>
        /// Counts the modifier levels each type has beyond their common root pattern, plus one when
        /// the core types differ. For example, patterns of size 2 and 1 that share a root of size 1
        /// and have equal core types sum to 1; identical types return 0 at once.
        /// </summary>
        private static int GetTypeDistance(PinDataType type1, PinDataType type2)
        {
            if (type1 == type2)
            {
                return 0;
            }

            var leastCommonPattern = DataTypePattern.Root(type1.CoreModifierPattern, type2.CoreModifierPattern);

            int outputTypeDistance = type2.CoreModifierPattern.Size - leastCommonPattern.Size;
            int inputTypeDistance = type1.CoreModifierPattern.Size - leastCommonPattern.Size;

            // Give conversion the same weight as type size difference
            int typeDistance =
                (type1.GetCoreType() == type2.GetCoreType() ? 0 : 1) +
                outputTypeDistance + inputTypeDistance;

            return typeDistance;
        }

        /// <summary>
        /// Picks the name used for matching: a global parameter's own name, else the data source
        /// label if there is one, else the last property segment, falling back to the output name
        /// without its prefix when there is no property path.
        /// </summary>
        private static string GetCandidateTargetName(OutputPort output)
        {
            if (output is GlobalParameterPort globalParam)
            {
                return globalParam.Name;
            }

            if (DataSourceHelper.HasLabel(output, out ILabelablePort labelablePort))
            {
                // When output has a label, we ignore its property name.
                return labelablePort.DataSourceLabel;
            }

            return output.Property.IsEmpty 
                ? DataSourceHelper.GetNameWithoutPrefix(output)
                : output.Property.Last();
        }

        /// <summary>
        /// A case-insensitive exact match between the prefix-stripped input name and the
        /// candidate's target name; it sets SimilarName.
        /// </summary>
        private static bool IsOutputNameMatch(OutputPort output, FilterInstanceInput input)
        {
            string inputName = DataSourceHelper.GetNameWithoutPrefix(input);
            return string.Equals(inputName, GetCandidateTargetName(output), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Edit distance between the lowercased names, so casing never adds to it; for example
        /// Image against Images gives 1.
        /// </summary>
        private static int GetNameDistance(OutputPort output, FilterInstanceInput input)
        {
            string inputName = DataSourceHelper.GetNameWithoutPrefix(input).ToLowerInvariant();
            string name =  GetCandidateTargetName(output).ToLowerInvariant();
            return inputName.LevenshteinDistance(name);
        }

        // Calculate data flow chain length, summed over the valid inputs of the output's filter
        private static int GetDataFlowChainLength(OutputPort output)
        {
            if (!output.IsValid)
            {
                return 0;
            }

            if (output is FilterInstanceOutput filterOutput)
            {
                FilterInstance filter = filterOutput.ParentFilter;

                int chainLength = 0;
                
                // Each input of the producing filter that has the same basic type and an array
                // rank within one of the output's counts 2 plus its upstream length when
                // connected, 1 when it holds a default value, and 2 otherwise. For example, one
                // input connected to a global parameter (0) and one with a default give 2 + 1 = 3.
                foreach (var input in filter.Inputs)
                {
                    if (!input.IsValid || input.DataType.GetBasicType() != output.DataType.GetBasicType() ||
                        Math.Abs(input.DataType.ArrayRank - output.DataType.ArrayRank) >= 2)
                        continue;

                    if (input.IsConnected)
                    {
                        chainLength += GetDataFlowChainLength(input.Connection.SourcePort) + 2;
                    }
                    else if (input.ContainsDefaultValue)
                    {
                        chainLength++;
                    }
                    else
                    {
                        chainLength += 2;
                    }
                }

                return chainLength;
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Builds all possible candidates for the connection between the provided <paramref name="input"/> and
        /// ports in the surrounding programm. Records all metrics for evaluating the quality of the candidates.
        /// </summary>
        public static ConnectionCandidate[] BuildCandidates(FilterInstanceInput input)
        {
            // We're seeking a connection source
            var sourceCandidates = GetSourceCandidates(input).ToList();
            // With no legal source there is nothing to score, which also keeps the First() and
            // Last() calls below from running on empty groups.
            if (sourceCandidates.Count == 0)
                return Array.Empty<ConnectionCandidate>();

            var candidates = new List<ConnectionCandidate>();

            // Filters preceding the target filter that provide any of the source candidates
            var ownerFilters = (input.ParentSectionType != MacrofilterVariantSectionType.Initialize
                                   ? input.ParentMacroVariant.InstancesWithInitialization
                                   : input.ParentSection.Instances)
                .Reverse()
                .SkipWhile(instance => instance != input.ParentFilter)
                .Skip(1)
                .Reverse()
                .Where(instance => instance.Outputs.Intersect(sourceCandidates).Any())
                .ToList();

            // Group the candidates by type distance and by name distance, smallest first
            var groupedByDistance = sourceCandidates
                .ToLookup(output => GetTypeDistance(output.DataType, input.DataType))
                .OrderBy(group => group.Key)
                .ToList();

            // Only the largest key matters here: the largest name distance feeds the upper bound
            // below.
            var groupedByNameMatch = sourceCandidates
                .ToLookup(output => GetNameDistance(output, input))
                .OrderBy(group => group.Key)
                .ToList();

            // A shared ceiling for the distance-based score terms that is at least the candidate
            // count, so subtracting a type distance or a name distance from it never goes below
            // zero. For example, 4 sources with a largest type distance of 2 and a largest name
            // distance of 7 give 7.
            int distanceMetricUpperBound =
                Math.Max(Math.Max(sourceCandidates.Count, groupedByDistance.Last().Key), groupedByNameMatch.Last().Key);

            // Created on first use, which happens only when some candidate is not a global
            // parameter.
            var connectionAnalyser = new Lazy<ConnectionAnalayser>(() =>
                new ConnectionAnalayser(input.ParentProgram.ConversionsProvider));

            for (int i = 0; i < sourceCandidates.Count; i++)
            {
                int distance = 0, typeDistance = 0;
                AutoconnectionFactor factors = AutoconnectionFactor.None;

                var output = sourceCandidates[i];

                // A lone source is marked Unique, which later adds one more distanceScore to its
                // score.
                if (sourceCandidates.Count == 1)
                {
                    factors |= AutoconnectionFactor.Unique;
                }

                // Global parameters keep a filter distance of 0 and skip the position, section,
                // property and usage factors.
                if (output is GlobalParameterBase)
                {
                    // Everything else being equal, globals are preferred
                    factors |= AutoconnectionFactor.NearestNeighbour;
                }
                else
                {
                    // Distance between the candidate and the target input among the inputs accepting its type
                    List<FilterInstanceInput> inputsOfSameType = input.ParentFilter.GetMainInputs()
                        .Where(mainInput => ReferenceEquals(mainInput, input) ||
                                            connectionAnalyser.Value.GetConnectionMode(mainInput.DataType, input.DataType).IsValid)
                        .ToList();

                    // Lower for sources later in the list and for inputs that come earlier among
                    // the filter's same-type main inputs. For example, with 3 sources and the
                    // input at index 0, the source at i = 2 gets 3 - 1 + 0 - 2 = 0 and is marked
                    // NearestNeighbour, while i = 0 gets 2.
                    distance = sourceCandidates.Count - 1 + inputsOfSameType.IndexOf(input) - i;

                    if (output is FilterInstanceOutput filterOutput)
                    {
                        // Marks outputs of the last preceding owner filter that lies in an acquire
                        // section.
                        var lastAcquireFilterInstance = ownerFilters.Where(instance => instance.ParentSection.IsAcquire).LastOrDefault();
                        if (lastAcquireFilterInstance != null && lastAcquireFilterInstance.Outputs.Contains(filterOutput))
                        {
                            factors |= AutoconnectionFactor.AcquireSectionOutput;
                        }

                        if (filterOutput.ParentSectionType == input.ParentSectionType)
                        {
                            factors |= AutoconnectionFactor.SameSection;
                        }

                        if (filterOutput.IsVirtual && !filterOutput.IsHidden &&
                            filterOutput.OutputType.DefaultHiddenState != PortDefaultHiddenState.Hidden)
                        {
                            factors |= AutoconnectionFactor.UnhiddenProperty;
                        }
                    }

                    // Other outputs that access a property count as unhidden properties
                    else if (!output.Property.IsEmpty)
                    {
                        factors |= AutoconnectionFactor.UnhiddenProperty;
                    }


                    if (distance == 0)
                    {
                        factors |= AutoconnectionFactor.NearestNeighbour;
                    }

                    // Outputs with no existing connection are flagged YetUnused, which earns
                    // another distanceScore.
                    if (!output.IsConnected)
                    {
                        factors |= AutoconnectionFactor.YetUnused;
                    }
                }


                // Connection to the best type

                typeDistance = GetTypeDistance(output.DataType, input.DataType);

                // SameType goes only to an exact match; BestTypeMatch also goes to a non-identical
                // type that has the smallest type distance among all sources and the same core
                // type.
                if (typeDistance == 0)
                {
                    factors |= AutoconnectionFactor.BestTypeMatch | AutoconnectionFactor.SameType;
                }
                else if (groupedByDistance.First().Key == typeDistance &&
                         output.DataType.GetCoreType() == input.DataType.GetCoreType())
                {
                    factors |= AutoconnectionFactor.BestTypeMatch;
                }

                // NoSingleton holds when the output has at least as many array dimensions as the
                // input.
                if (output.DataType.ArrayRank >= input.DataType.ArrayRank)
                {
                    factors |= AutoconnectionFactor.NoSingleton;
                }

                if (output.DataType.GetCoreType() == input.DataType.GetCoreType())
                {
                    factors |= AutoconnectionFactor.NoConversion;
                }

                if (IsOutputNameMatch(output, input))
                {
                    factors |= AutoconnectionFactor.SimilarName;
                }

                // Score calculation

                int distanceScore = distanceMetricUpperBound - distance;
                // Example: with bound 3, distance 0, an exact type match with NoConversion and
                // NoSingleton, no name match, no unhidden property, chain length 0 and an
                // unconnected output that is not unique, the score is 3 + (3 + 3 + 3) + 3 = 15.
                int score = distanceScore;

                int typeScore = 0;
                if (factors.HasFlag(AutoconnectionFactor.SameType))
                {
                    typeScore = distanceMetricUpperBound;
                }
                else
                {
                    typeScore = Math.Max(0, distanceMetricUpperBound - typeDistance);
                }

                if (factors.HasFlag(AutoconnectionFactor.NoConversion))
                {
                    typeScore += distanceMetricUpperBound;
                }

                if (factors.HasFlag(AutoconnectionFactor.NoSingleton))
                {
                    typeScore += distanceMetricUpperBound;
                }

                score += typeScore;

                if (factors.HasFlag(AutoconnectionFactor.SimilarName))
                {
                    score += distanceMetricUpperBound - GetNameDistance(output, input);
                }

                if (factors.HasFlag(AutoconnectionFactor.UnhiddenProperty))
                {
                    score += distanceScore;
                }

                // Sources fed by longer processing chains earn more, one point per step counted by
                // GetDataFlowChainLength.
                score += GetDataFlowChainLength(output);

                if (factors.HasFlag(AutoconnectionFactor.YetUnused))
                {
                    score += distanceScore;
                }

                if (factors.HasFlag(AutoconnectionFactor.Unique))
                {
                    score += distanceScore;
                }

                candidates.Add(new ConnectionCandidate(output, input, distance, typeDistance, factors, score, i));
            }

            // Normalize scores
            float maxScore = candidates.Select(c => c.Score).DefaultIfEmpty().Max();
            // Dividing by the largest raw score maps the best candidate to 1 and places the others
            // proportionally below it.
            foreach (var candidate in candidates)
            {
                candidate.NormalizeScore(maxScore);
            }

            // Globals are pruned after normalization, so removing them does not change the
            // divisor, and the best remaining score may be below 1. For example, among three
            // globals, if one differs in type and another lacks a matching name, one is kept; if
            // more than one remains after both passes, every global is dropped.
            int globalCandidatesCount = sourceCandidates.OfType<GlobalParameterBase>().Count();
            if (globalCandidatesCount > 1)
            {
                // If there are two or more global candidates, remove those that are not of the same type
                globalCandidatesCount -= candidates.RemoveAll(c => c.Output is GlobalParameterBase && !c.Factors.HasFlag(AutoconnectionFactor.SameType));

                // If there still is more than one, remove those that do not have a matching name
                if (globalCandidatesCount > 1)
                {
                    globalCandidatesCount -= candidates.RemoveAll(c => c.Output is GlobalParameterBase && !c.Factors.HasFlag(AutoconnectionFactor.SimilarName));
                }

                // If still there are more than 1 globals left, remove them all
                if (globalCandidatesCount > 1)
                {
                    candidates.RemoveAll(c => c.Output is GlobalParameterBase);
                }
            }

            return candidates.ToArray();
        }
        /// <summary>
        /// Core-type pairs that are never offered as automatic conversions, keyed by the output's
        /// core type.
        /// </summary>
        private static readonly Dictionary<PinDataType, PinDataType[]> ForbiddenConversions = new Dictionary<PinDataType, PinDataType[]>()
        {
            {PinDataType.BoolType, new[] { new PinDataType("String") }}
        };

        /// <summary>
        /// The same core type is always compatible, and a mismatch in IsTypeDisplayedAsPrimary is
        /// always incompatible. Otherwise only pairs listed in ForbiddenConversions are rejected,
        /// such as a bool output feeding a String input.
        /// </summary>
        internal static bool AreConversionTypesIncompatible(PinDataType outputType, PinDataType inputType)
        {
            if (outputType.Equals(inputType, PinDataType.TypeEquality.CoreTypeEquality))
            {
                return false;
            }

            if (outputType.IsTypeDisplayedAsPrimary() != inputType.IsTypeDisplayedAsPrimary())
            {
                return true;
            }

            return (ForbiddenConversions.TryGetValue(outputType.GetCoreType(), out var targetTypes) &&
                    targetTypes.Contains(inputType.GetCoreType()));
        }
    }
}
