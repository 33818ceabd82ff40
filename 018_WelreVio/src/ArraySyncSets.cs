using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;
using WelreVio.Repository;

namespace WelreVio
{
    /// <summary>
    /// Ports of a filter whose values are aligned with a base port (e.g. data in the coordinate system of an input image).
    /// </summary>
    public class AlignedRepoPortSet
    {
        public AlignedRepoPortSet(IRepoPort basePort, IList<IRepoPort> ports, IRepoItem repoItem)
        {
            BasePort = basePort;
            Ports = ports;
            RepoItem = repoItem;
        }

        public IRepoPort BasePort { get; }
        public IList<IRepoPort> Ports { get; }
        public IRepoItem RepoItem { get; }
    }

    /// <summary>
    /// A list of ports of one filter, as a filter library's attribute names them ("port;port;...").
    /// </summary>
    public abstract class RepoPortsSet
    {
        protected RepoPortsSet(IRepoItem parentRepoItem, IEnumerable<IRepoPort> ports)
        {
            ParentRepoItem = parentRepoItem;
            Ports = ports.ToList();
        }

        public IRepoItem ParentRepoItem { get; }
        public IList<IRepoPort> Ports { get; }

        internal static IEnumerable<IRepoPort> Find(IRepoItem item, string value) =>
            value.Split(';').Where(n => !string.IsNullOrWhiteSpace(n))
                .Select(n => (IRepoPort)item.Inputs.FirstOrDefault(i => i.Name == n.Trim()) ?? item.Outputs.FirstOrDefault(o => o.Name == n.Trim()))
                .Where(p => p != null);
    }

    /// <summary>
    /// Array ports of one filter that always have the same size.
    /// </summary>
    public class SingleFilterSynchroRepoPortsSet : RepoPortsSet
    {
        public SingleFilterSynchroRepoPortsSet(IRepoItem item, IEnumerable<IRepoPort> ports) : base(item, ports) { }
    }

    /// <summary>
    /// Array outputs that have the same size in every filter of the same kind run in parallel.
    /// </summary>
    public class ParallelFiltersSynchroRepoPortsSet : RepoPortsSet
    {
        public ParallelFiltersSynchroRepoPortsSet(IRepoItem item, IEnumerable<IRepoPort> ports) : base(item, ports) { }
    }

    /// <summary>
    /// An array output whose size is the sum of the sizes of some inputs (one element per input value).
    /// </summary>
    public class CumulativeSingleFilterSynchroRepoPortsSet : RepoPortsSet
    {
        public CumulativeSingleFilterSynchroRepoPortsSet(IRepoItem item, IEnumerable<IRepoPort> ports) : base(item, ports) { }
    }

    /// <summary>
    /// Inputs whose arrays, when synchronized, make the outputs synchronized too.
    /// </summary>
    public class ParallelSynchroInputsSet : RepoPortsSet
    {
        public ParallelSynchroInputsSet(IRepoItem item, IEnumerable<IRepoPort> ports) : base(item, ports) { }

        public IEnumerable<IRepoInput> InputsSet => Ports.OfType<IRepoInput>();
    }

    /// <summary>
    /// An array output of a fixed size.
    /// </summary>
    public class ArrayOutputWithConstSizedArray
    {
        public ArrayOutputWithConstSizedArray(IRepoOutput output, int size)
        {
            Output = output;
            Size = size;
        }

        public IRepoOutput Output { get; }
        public int Size { get; }
    }

    /// <summary>
    /// The array synchronization a filter library states for a filter, read from its attributes
    /// "SynchronizedArrays", "ParallelSynchronizedArrays", "CumulativeArrays", "ParallelSynchroInputs" and "ConstSizedArray".
    /// </summary>
    public class RepoItemArraySyncAttributes
    {
        public IList<SingleFilterSynchroRepoPortsSet> SynchonizedArraysPortSets { get; } = new List<SingleFilterSynchroRepoPortsSet>();
        public IList<ParallelFiltersSynchroRepoPortsSet> ParallelSynchronizedArraysPortSets { get; } = new List<ParallelFiltersSynchroRepoPortsSet>();
        public IList<CumulativeSingleFilterSynchroRepoPortsSet> CumulativeArraysPortSets { get; } = new List<CumulativeSingleFilterSynchroRepoPortsSet>();
        public IList<ArrayOutputWithConstSizedArray> ConstSizedArrayOutputs { get; } = new List<ArrayOutputWithConstSizedArray>();
        public ParallelSynchroInputsSet ParallelSynchroInputsSet { get; private set; }

        public static RepoItemArraySyncAttributes FromAmr(Amr.List attributes, IRepoItem item)
        {
            var result = new RepoItemArraySyncAttributes();
            foreach (var attribute in attributes.Select(a => a.asStruct()))
            {
                string value = attribute["Value"].asString().Value;
                switch (attribute["Name"].asString().Value)
                {
                    case "SynchronizedArrays": result.SynchonizedArraysPortSets.Add(new SingleFilterSynchroRepoPortsSet(item, RepoPortsSet.Find(item, value))); break;
                    case "ParallelSynchronizedArrays": result.ParallelSynchronizedArraysPortSets.Add(new ParallelFiltersSynchroRepoPortsSet(item, RepoPortsSet.Find(item, value))); break;
                    case "CumulativeArrays": result.CumulativeArraysPortSets.Add(new CumulativeSingleFilterSynchroRepoPortsSet(item, RepoPortsSet.Find(item, value))); break;
                    case "ParallelSynchroInputs": result.ParallelSynchroInputsSet = new ParallelSynchroInputsSet(item, RepoPortsSet.Find(item, value)); break;
                    case "ConstSizedArray":
                        var parts = value.Split(' ');
                        var output = item.Outputs.FirstOrDefault(o => o.Name == parts[0]);
                        if (output != null && parts.Length > 1 && int.TryParse(parts[1], out int size))
                            result.ConstSizedArrayOutputs.Add(new ArrayOutputWithConstSizedArray(output, size));
                        break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// A setting of a filter input's editor plug-in ("DisplayData", "ClosedPath", "FileFilters"), as the filter library states it.
    /// </summary>
    public class PluginConfiguration
    {
        public PluginConfiguration(IRepoInput input, string name, string data)
        {
            Input = input;
            Name = name;
            Data = data;
        }

        public IRepoInput Input { get; }
        public string Name { get; }
        public string Data { get; }
    }
}
