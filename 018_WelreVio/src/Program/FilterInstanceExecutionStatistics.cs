/*
 * Holds the execution timing of one filter instance, read once from an Amr struct with the fields
 * Name, Count, First, Last, Min, Max, Avg, Std and Disabled. The debugger display shows Avg
 * multiplied by 1000 and labelled as milliseconds.
 */
using System.Diagnostics;

namespace WelreVio.Program
{
    [DebuggerDisplay("{Name}: {Count} - AVG: {Avg*1000}ms")]
    public class FilterInstanceExecutionStatistics
    {
        public string Name { get; }
        public int Count { get; }
        public float First { get; }
        public float Last { get; }
        public float Min { get; }
        public float Max { get; }
        public float Avg { get; }
        public float Std { get; }
        public bool Disabled { get; }

        public FilterInstanceExecutionStatistics(Amr.Struct data)
        {
            Name = data["Name"].asString().Value;
            Count = data["Count"].asInt().Value;
            First = data["First"].asFloat().Value;
            Last = data["Last"].asFloat().Value;

            // Min and Max are read only when the filter ran at least once; with a count of zero
            // both become 0. Avg and Std are read in every case.
            if (Count > 0)
            {
                Min = data["Min"].asFloat().Value;
                Max = data["Max"].asFloat().Value;
            }
            else
            {
                Min = 0;
                Max = 0;
            }
            Avg = data["Avg"].asFloat().Value;
            Std = data["Std"].asFloat().Value;
            Disabled = data["Disabled"].asBool().Value;
        }
    }
}
