/*
 * Chooses which inputs of a filter should be connected automatically and connects them.
 * GetMainInputs picks the eligible inputs, and ConnectionCandidate.BuildCandidates lists the
 * outputs each could take. GetCandidateSets then lists every combination of one candidate (or
 * none) per input, and FilterCandidateSets removes and ranks these combinations. FindCandidateSet
 * accepts the result only when it is small enough, and Autoconnect realizes the chosen candidates
 * inside one ChangeService transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;

namespace WelreVio.Program.Autoconnect
{
    /// <summary>
    ///     Autoconnection helper methods.
    /// </summary>
    public static class AutoconnectExtensions
    {
        /// <summary>
        /// Requires an "in" prefix and exactly one trailing digit or uppercase letter; the greedy
        /// root takes everything in between, so "inImage1" gives root "Image".
        /// </summary>
        private static readonly Regex NumberedInputNameRegex = new Regex("^in(?<root>[\\w\\d]*)[\\dA-Z]$", RegexOptions.Compiled);

        /// <summary>
        /// An input qualifies only if it is valid, visible by default and not expanded by default;
        /// the later queries all reuse this test.
        /// </summary>
        private static bool IsInputAutoconnectable(IRepoInput input)
        {
            return (!input.IsExpandedByDefault) && (input.DefaultHiddenState == PortDefaultHiddenState.Visible) && input.IsValid;
        }

        /// <summary>
        ///     Returns filter input that are allowed to be autoconnected by default.
        /// </summary>
        /// <param name="inputs"> array of possible filter inputs </param>
        public static IList<IRepoInput> GetMainInputs(this IList<IRepoInput> inputs)
        {
            // A null list yields an empty array rather than an exception.
            if (inputs == null)
            {
                return Array.Empty<IRepoInput>();
            }

            // Only the first qualifying input starts the list; further inputs join it only through
            // the numbering rule or the alignment rule below.
            var mainInputs = inputs.Where(IsInputAutoconnectable).Take(1).ToList();

            var mainInput = mainInputs.FirstOrDefault();

            if (mainInput != null)
            {
                var match = NumberedInputNameRegex.Match(mainInput.Name);

                if (match.Success)
                {
                    // Built per call because it embeds the matched root, so it accepts only
                    // siblings such as "inImage2" or "inImageB".
                    var subsequentNameRegex = new Regex("^in" + match.Groups["root"].Value + "[\\dA-Z]$", RegexOptions.Compiled);
                    // At most two siblings are added, each with a basic type equal to the first
                    // input's type, so a numbered family gives at most three main inputs.
                    mainInputs.AddRange(inputs.Where(IsInputAutoconnectable).Except(mainInputs).Where(input => subsequentNameRegex.IsMatch(input.Name) && (input.Type.GetBasicType() == mainInput.Type)).Take(2));
                }
            }

            // An alignment input is a CoordinateSystem2D whose name contains "align" in any case.
            var candidates = inputs.Where(IsInputAutoconnectable).Except(mainInputs).Where(input => input.DefaultHiddenState != PortDefaultHiddenState.Hidden)
                .Where(input => (input.Type.GetCoreTypeName() == "CoordinateSystem2D") && input.Name.ToLowerInvariant().Contains("align")).ToArray();

            // It is added only when exactly one such input exists; zero or several add none.
            if (candidates.Length == 1)
            {
                mainInputs.Add(candidates.Single());
            }

            return mainInputs.ToArray();
        }

        /// <summary>
        ///     Returns filter instance input that are allowed to be autoconnected by default.
        /// </summary>
        public static FilterInstanceInput[] GetMainInputs(this FilterInstance instance)
        {
            // The filter type's own autoconnectable list is the starting point, and the alignment
            // input is added only when that list is non-empty.
            var mainInputs = instance.FilterType.AutoconnectableInputs.ToList();

            if (mainInputs.Any())
            {
                var candidates = instance.FilterType.Inputs.Where(IsInputAutoconnectable).Except(mainInputs)
                    .Where(input => (input.Type.GetCoreTypeName() == "CoordinateSystem2D") && input.Name.ToLowerInvariant().Contains("align")).ToArray();

                if (candidates.Length == 1)
                {
                    mainInputs.Add(candidates.Single());
                }
            }

            // Filter type inputs are mapped to this instance's inputs, dropping hidden ones and
            // those whose hint is AutoconnectHint.None.
            return mainInputs.Select(instance.FindInput).Where(input => (!input.IsHidden) && (input.InputType.AutoconnectHint != AutoconnectHint.None)).ToArray();
        }

        private static CandidateSet GetCandidateSet(IList<IGrouping<FilterInstanceInput, ConnectionCandidate>> groups, IEnumerable<int> indexes)
        {
            // Position i of indexes is the candidate index for group i; an index of -1 makes
            // ElementAtOrDefault return the default, so that input gets no candidate in the set.
            return indexes.Select((candidateIndex, groupIndex) => groups.ElementAtOrDefault(groupIndex)?.ElementAtOrDefault(candidateIndex)).ToList();
        }

        private static List<CandidateSet> GetCandidateSets(IList<IGrouping<FilterInstanceInput, ConnectionCandidate>> groups)
        {
            var sets = new List<CandidateSet>();

            // The stack works as an odometer with one digit per group, the bottom being group 0;
            // each digit runs from -1 (no connection) to that group's candidate count minus one.
            var stack = new Stack<int>();
            for (var i = 0; i < (groups.Count - 1); i++)
            {
                stack.Push(-1);
            }

            // The last digit starts at 0, so the all -1 combination is never produced; with no
            // groups the stack stays empty and no sets come out.
            if (groups.Count > 0)
            {
                stack.Push(0);
            }

            while (stack.Count > 0)
            {
                var candidateSet = GetCandidateSet(groups, stack.Reverse());
                sets.Add(candidateSet);
                int value;
                // Pops digits that are already at their maximum, carrying to the previous group;
                // after each pop stack.Count equals the popped digit's group index.
                do
                {
                    value = stack.Pop();
                }
                while ((stack.Count > 0) && (value + 1) >= groups[stack.Count].Count());

                // If the digit can still grow it is incremented and every later group is reset to
                // -1; otherwise group 0 has overflowed, the stack is empty and the loop ends.
                // Groups with 2 and 1 candidates give (-1,0), (0,-1), (0,0), (1,-1), (1,0), that
                // is 3*2-1 sets.
                if ((value + 1) < groups[stack.Count].Count())
                {
                    stack.Push(value + 1);

                    for (var i = stack.Count; i < groups.Count; i++)
                    {
                        stack.Push(-1);
                    }
                }
            }

            return sets;
        }

        /// <summary>
        ///     Returns all possible sets of connection candidates of a given filter instance inputs.
        /// </summary>
        /// <param name="instance"> filter instance for which connection candidates will be genereted </param>
        /// <param name="options"> flags containing information what will be filtered out of that list </param>
        public static List<CandidateSet> GetCandidateSets(FilterInstance instance, ConnectionFilterOptions options = ConnectionFilterOptions.All)
        {
            // Already connected inputs and generic inputs are left out; the lookup groups
            // candidates by input in main-input order, and that order fixes each group's position
            // in a set.
            return FilterCandidateSets(GetCandidateSets(
                instance.GetMainInputs()
                    .Where(input => !input.IsConnected && !input.DataType.IsGeneric)
                    .SelectMany(input => ConnectionCandidate.BuildCandidates(input))
                    .ToArray()
                    .ToLookup(c => c.Input)
                    .ToArray()),
                instance,
                options);
        }

        private static List<CandidateSet> FilterCandidateSets(List<CandidateSet> sets, FilterInstance instance, ConnectionFilterOptions options)
        {
            // Works on a copy so the caller's list is not changed by the removals below.
            sets = new List<CandidateSet>(sets);

            //if an output in a set is connected to more than 1 input, this set is invalid
            sets.RemoveAll(set => set.Candidates.Where(c => !c.IsEmpty()).GroupBy(s => s.Output).Any(g => g.Count() > 1));

            //remove sets where a non-mandatory input lacks the NoSingleton factor or a mandatory input lacks both the NoSingleton and Unique factors
            sets.RemoveAll(
                set => set.Candidates.Where(c => !c.IsEmpty()).Any(c => !c.Input.InputType.IsMandatory ? (c.Factors & AutoconnectionFactor.NoSingleton) == 0 : ((c.Factors & AutoconnectionFactor.NoSingleton) == 0) && ((c.Factors & AutoconnectionFactor.Unique) == 0)));

            //just to avoid confusion
            sets.RemoveAll(set => set.Candidates.Any(c => c.Input.InputType.RequiresConditionalData && !c.Output.DataType.IsNillable));

            // Rejects sets with a non-unique candidate whose output has a parent section type and
            // whose distance is over 10.
            sets.RemoveAll(
                set =>
                    {
                        if (set.Candidates.Any(c => !c.IsUnique && (c.Output.ParentSectionType != null) && (c.Distance > 10)))
                        {
                            return true;
                        }

                        return false;
                    });

            // Reject sets with arrays from unsynchronized sources

            bool HasSyncIssues(CandidateSet set)
            {
                // Lazy delays the synchronization analysis until a source is compared, and runs it
                // at most once per candidate; empty and non-array candidates give null and are
                // never compared.
                var arraySources = set.Candidates.Select(c => new Lazy<MetadataSource>(() => !c.IsEmpty() && c.Output.DataType.IsArray ? ProgramMetadataAnalysis.GetArraySynchronizationSourceInVariant(c.Output) : null)).ToArray();
                for (var i = 0; i < arraySources.Length; i++)
                {
                    if (arraySources[i].Value != null)
                    {
                        for (var j = i + 1; j < arraySources.Length; j++)
                        {
                            if ((arraySources[j].Value != null) && (arraySources[i].Value != arraySources[j].Value))
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }

            sets.RemoveAll(HasSyncIssues);

            // DefaultIfEmpty makes the maximum the default value when no candidates remain,
            // instead of throwing.
            var autoconnectionScoreMax = sets.SelectMany(s => s.Candidates).Select(candidate => candidate.Score).DefaultIfEmpty().Max();

            //remove sets containing non-unique candidates with a low score
            sets.RemoveAll(set => set.Candidates.Any(candidate => !candidate.IsEmpty() && !candidate.IsUnique && (candidate.Score <= (autoconnectionScoreMax / 2))));

            // Duplicate sets below are keyed by sorted output indexes and sorted input names, such
            // as "0,1 -> inA,inB". Within a key, sets with the same count of these factors form a
            // subgroup, and only the one with the most non-decreasing output pairs is kept:
            // outputs (0,1) score 1 and beat (1,0) with 0.
            var orderFlag = ~(AutoconnectionFactor.PrimaryDirection | AutoconnectionFactor.NoSingleton);

            //remove duplicated sets connecting the same outputs to the same inputs, keeping the one with the best ordered outputs
            var duplicatedSets = sets.Where(set => set.Size > 1)
                .GroupBy(set => string.Join(",", set.Candidates.Select(c => c.OutputIndex).OrderBy(index => index).Select(index => index.ToString())) + " -> " + string.Join(",", set.Candidates.Select(c => c.Input.Name).OrderBy(name => name)))
                .Where(group => group.Count() > 1)
                .SelectMany(group => group.GroupBy(set => set.Candidates.Select(c => (c.Factors & orderFlag).GetFactorCount()).DefaultIfEmpty().Sum())
                    .SelectMany(subGroup => subGroup.OrderByDescending(set => CountOrderedPairs(set.Candidates.Select(c => c.OutputIndex).ToArray())).Skip(1)))
                .ToArray();

            // duplicatedSets was materialized with ToArray, so removing items from sets here does
            // not affect the query that found them.
            foreach (var duplicatedSet in duplicatedSets)
            {
                sets.Remove(duplicatedSet);
            }

            //get greatest set count
            var sizeMax = sets.Select(s => s.Size).DefaultIfEmpty().Max();

            //remove sets from worst group
            sets.RemoveAll(set => set.Size < sizeMax);

            // With Diverse, only sets that draw from the largest number of distinct output parent
            // descriptions are kept.
            if (options.HasFlag(ConnectionFilterOptions.Diverse))
            {
                var maxInstanceSources = sets.Select(CountInstanceSources).DefaultIfEmpty().Max();
                sets.RemoveAll(set => CountInstanceSources(set) < maxInstanceSources);
            }

            // Each set is measured by the sum of its inputs' positions in instance.Inputs, and
            // only sets with the smallest sum survive, which favours earlier inputs.
            var minInputIndex = sets.Select(set => set.Candidates.Select(c => instance.Inputs.IndexOf(c.Input)).DefaultIfEmpty().Sum()).DefaultIfEmpty(0).Min();

            sets.RemoveAll(set => set.Candidates.Select(c => instance.Inputs.IndexOf(c.Input)).DefaultIfEmpty().Sum() > minInputIndex);

            // Scores within 0.01 count as equal and are then ordered by the total number of
            // factors over all candidates; otherwise the score decides.
            var setComparer = Comparer<CandidateSet>.Create((set1, set2) =>
                {
                    if (Math.Abs(set1.Score - set2.Score) <= 0.01f)
                    {
                        var set1Factors = set1.Candidates.Select(c => c.Factors.GetFactorCount()).DefaultIfEmpty().Sum();
                        var set2Factors = set2.Candidates.Select(c => c.Factors.GetFactorCount()).DefaultIfEmpty().Sum();
                        return set1Factors.CompareTo(set2Factors);
                    }

                    return set1.Score.CompareTo(set2.Score);
                });

            //choose best set
            if (sets.Count > 1)
            {
                // Sorting ascending and then reversing puts the best set first.
                sets.Sort(setComparer);
                sets.Reverse();

                if (options.HasFlag(ConnectionFilterOptions.Highscored))
                {
                    // The first set is always kept; following sets are kept while their score per
                    // size stays above 0.95, and the first one that fails ends the list. A 2.0
                    // score over size 2 passes, but 1.8 over 2 stops it.
                    sets = sets.TakeWhile((set, index) => (index == 0) || ((set.Score / set.Size) > 0.95f)).ToList();
                }
            }

            return sets;
        }

        internal static CandidateSet FindCandidateSet(FilterInstance instance)
        {
            var sets = GetCandidateSets(instance);

            // With no surviving sets the shared CandidateSet.Empty is returned.
            if (sets.Count() == 0)
            {
                return CandidateSet.Empty;
            }

            // With one or two sets the first, best-ranked one is used.
            if (sets.Count < 3)
            {
                return sets.First();
            }

            // Three or more sets return a set without candidates, so Autoconnect realizes nothing.
            return new CandidateSet(Array.Empty<ConnectionCandidate>());
        }

        /// <summary>
        /// Counts adjacent pairs where a value is not below the one before it: [0,2,1] gives 1, and
        /// arrays shorter than two give 0.
        /// </summary>
        internal static int CountOrderedPairs(int[] values)
        {
            var result = 0;

            for (var i = 1; i < values.Length; i++)
            {
                if (values[i] >= values[i - 1])
                {
                    ++result;
                }
            }

            return result;
        }

        /// <summary>
        ///     This is a destructive function (it will change instance inputs connection status)
        ///     If you need inteligent connection that won't change instance inputs status,
        ///     check the <see cref="GetCandidateSets(WelreVio.Program.FilterInstance,WelreVio.Program.ConnectionFilterOptions)" /> function's result
        /// </summary>
        /// <param name="instance">
        ///     a filter instance that will be inteligenty connected
        /// </param>
        /// <returns>
        ///     true if anything was connected
        /// </returns>
        public static bool Autoconnect(this FilterInstance instance, out FilterInstanceInput[] affectedInputs)
        {
            // Discards the chosen set and keeps only the affected inputs and the result.
            return Autoconnect(instance, out affectedInputs, out _);
        }

        internal static bool Autoconnect(this FilterInstance instance, out FilterInstanceInput[] affectedInputs, out CandidateSet usedSet)
        {
            usedSet = FindCandidateSet(instance);
            if (!usedSet.IsEmpty)
            {
                // Realizing every candidate inside one transaction groups all the new connections
                // into one change.
                instance.ParentProgram.ChangeService.BeginTransaction();

                try
                {
                    foreach (var candidate in usedSet.Candidates)
                    {
                        candidate.Realize();
                    }
                }
                finally
                {
                    // EndTransaction runs in finally, so the transaction is closed even when
                    // Realize throws.
                    instance.ParentProgram.ChangeService.EndTransaction();
                }

                // Only non-empty candidates count, so a set without real connections reports
                // false.
                affectedInputs = usedSet.Candidates.Where(c => !c.IsEmpty()).Select(c => c.Input).ToArray();
                return affectedInputs.Length > 0;
            }

            affectedInputs = Array.Empty<FilterInstanceInput>();
            return false;
        }

        internal static int CountInstanceSources(CandidateSet set)
        {
            // Counts distinct ParentDescription values of the outputs used by non-empty
            // candidates.
            return set.Candidates.Where(candidate => !candidate.IsEmpty()).GroupBy(candidate => candidate.Output.ParentDescription)
                .Count();
        }
    }
}
