/*
 * Flow condition that identifies a metadata change by the inputs feeding one filter instance. The
 * constructor sorts the inputs by name so two conditions can be compared position by position.
 * Equality then needs the same filter type and, for each pair of inputs, either the same upstream
 * source port or equal default data.
 */
using Amr;
using WelreVio.Program;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WelreVio.ProgramAnalysis.FlowConditions
{
    internal class InputsParallelMetadataFlowCondition : ParallelMetadataFlowCondition
    {
        /// <summary>
        /// Parent of the first input as enumerated; it is used only for its FilterType.
        /// </summary>
        private readonly FilterInstance _filterInstance;
        private readonly List<FilterInstanceInput> _inputsSorted;

        public InputsParallelMetadataFlowCondition(IEnumerable<FilterInstanceInput> inputsEnumeration, FilterInstanceOutput output) : base(output)
        {
            // Argument errors are wrapped in MetadataAnalysisException rather than thrown
            // directly.
            if (inputsEnumeration == null)
                throw new MetadataAnalysisException(new ArgumentNullException(nameof(inputsEnumeration)));

            var inputsSortedByName = inputsEnumeration.ToList();

            if (inputsSortedByName.Count == 0)
                throw new MetadataAnalysisException(new ArgumentException(@"Inputs list can't be empty.", nameof(inputsEnumeration)));

            // Sorting aligns the lists, e.g. inputs given as B, A in one condition and A, B in
            // another both pair up as A-A and B-B.
            _inputsSorted = inputsSortedByName.OrderBy(inp => inp.Name).ToList();

            _filterInstance = inputsSortedByName[0].ParentFilter;
        }

        protected override bool IsConditionTheSame(ParallelMetadataFlowCondition otherFlow)
        {
            if (otherFlow is InputsParallelMetadataFlowCondition otherInputsModif)
            {
                // Jeśli filtry nie są tego samego typu, to na pewno nie tworzą ścieżek równoległych
                if (!ReferenceEquals(_filterInstance.FilterType, otherInputsModif._filterInstance.FilterType))
                    return false;

                // The same filter type is expected to give the same input count, so a mismatch is
                // raised as an analysis error instead of returning false.
                if (_inputsSorted.Count != otherInputsModif._inputsSorted.Count)
                    throw new MetadataAnalysisException(new ApplicationException("Different count of inputs in InputsMetadataModification."));

                for (var i = 0; i < _inputsSorted.Count; i++)
                {
                    var thisInput = _inputsSorted[i];
                    var otherInput = otherInputsModif._inputsSorted[i];

                    // Connected inputs must draw from the identical source port object.
                    if (thisInput.IsConnected && otherInput.IsConnected)
                    {
                        if (!ReferenceEquals(thisInput.Connection.SourcePort, otherInput.Connection.SourcePort))
                            return false;
                    }
                    else if (!thisInput.IsConnected && !otherInput.IsConnected)
                    {
                        // Unconnected inputs match when their default values are equal.
                        var thisDefData = thisInput.DefaultData;
                        var otherDefData = otherInput.DefaultData;

                        if (!thisDefData.Equals(otherDefData))
                            return false;
                    }
                    else // Tylko jeden z wkładów jest podłączony. Na pewno dają różne wyniki. Nie mogą tworzyć ścieżek równoległych.
                        return false;
                }
                // Every pair of inputs matched.
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("InputsMetadataModification.");
            // Inputs are sorted by name in ctor, so concatenating locations of sorted inputs
            // will ordering-independently define this flow condition.
            for (var i = 0; i < _inputsSorted.Count; i++)
            {
                var input = _inputsSorted[i];
                builder.Append(input.FullLocationDescription);
                // The separator goes only between entries, e.g. two inputs give
                // "InputsMetadataModification.loc1+loc2".
                if (i < _inputsSorted.Count - 1)
                    builder.Append("+");
            }
            return builder.ToString();
        }
    }
}
