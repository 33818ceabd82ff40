/*
 * Extension helpers over the program model: validity checks for array synchronization,
 * classification of ports and pin data types as primary or secondary connectors, enumeration of a
 * variant's ports, and a depth-first walk of the macrofilters reachable from the program's start
 * macrofilter. GetPortType uses IsTypeDisplayedAsPrimary for valid ports; an invalid but connected
 * port borrows the classification of the valid port at the other end. The macrofilter walk shares
 * one visited list across its recursion, so each macrofilter is descended into once and call
 * cycles end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Repository;

namespace WelreVio.Program.Linq
{
    public static class ProgramModelExtensions
    {
        /// <summary>
        /// Core type names treated as secondary even when their root type is neither a simple
        /// scalar kind nor marked primitive; matched by exact, case-sensitive comparison.
        /// </summary>
        private static readonly string[] SecondaryTypesInCompactMode = new[] {"Point2D", "Location", "Profile", "Pixel", "Hash", "Point3D" };

        /// <summary>
        /// A null port throws; an invalid port gives false.
        /// </summary>
        public static bool IsArraySyncApplicable(this Port port)
        {
            if (port == null)
            {
                throw new ArgumentNullException(nameof(port));
            }
            if (!port.IsValid)
            {
                return false;
            }
            return true;
        }

        public static bool IsArraySyncApplicable(this MacrofilterVariant variant)
        {
            if (variant == null)
            {
                throw new ArgumentNullException(nameof(variant));
            }
            // All returns true for a variant with no instances.
            return variant.Instances.All(instance => instance.IsValid);
        }

        public static bool IsTypeDisplayedAsPrimary(this PinDataType type)
        {
            string coreTypeName = type.GetCoreTypeName();
            // A core type name unknown to the type environment defaults to primary.
            if (!Amr.Type.Env.HasType(coreTypeName))
            {
                return true;
            }

            Amr.Type rootType = Amr.Type.Env.GetType(coreTypeName).GetRootType();
            // Scalar root kinds and root types marked Primitive are secondary; for example, a type
            // whose root kind is Integer returns false here.
            if (rootType.Kind == Amr.TypeKind.Bool
                || rootType.Kind == Amr.TypeKind.Enum
                || rootType.Kind == Amr.TypeKind.Integer
                || rootType.Kind == Amr.TypeKind.Real
                || rootType.Kind == Amr.TypeKind.Double
                || rootType.Kind == Amr.TypeKind.Long
                || rootType.Kind == Amr.TypeKind.String
                || rootType.GetSetting(Amr.TypeSettings.Primitive))
            {
                return false;
            }

            if (SecondaryTypesInCompactMode.Contains(coreTypeName))
            {
                return false;
            }

            return true;
        }

        public static PortConnectorType GetPortType(this Port port)
        {
            if (port == null)
            {
                return PortConnectorType.Primary;
            }
            if (!port.IsValid)
            {
                // An invalid input takes its type from its source port, and an invalid output from
                // the destination of its first connection only. The recursion happens only when
                // that partner is valid, so it is at most one level deep.
                if (port is AmrTypedInput input && input.IsConnected)
                {
                    var connectedPort = input.Connection.SourcePort;
                    if (connectedPort.IsValid)
                    {
                        return connectedPort.GetPortType();
                    }
                }
                else if (port is FilterInstanceOutput output && output.IsConnected)
                {
                    var connectedPort = output.Connections[0].DestinationPort;
                    if (connectedPort.IsValid)
                    {
                        return connectedPort.GetPortType();
                    }
                }
                return PortConnectorType.Primary;
            }
            // Generic data types are classified as primary before their type is inspected.
            if (port.DataType.IsGeneric)
            {
                return PortConnectorType.Primary;
            }

            return port.DataType.IsTypeDisplayedAsPrimary() ? PortConnectorType.Primary : PortConnectorType.Secondary;
        }

        /// <summary>
        /// The yield order is: variant inputs, register start ports, each instance's inputs then
        /// outputs, register end ports, and then variant outputs. The sequence is lazy, so each
        /// enumeration reads the variant's current collections.
        /// </summary>
        public static IEnumerable<Port> GetAllPorts(this MacrofilterVariant variant)
        {
            foreach (var input in variant.Inputs)
            {
                yield return input;
            }
            foreach (var start in variant.RegisterStartPorts)
            {
                yield return start;
            }
            foreach (var instance in variant.Instances)
            {
                foreach (var input in instance.Inputs)
                {
                    yield return input;
                }
                foreach (var output in instance.Outputs)
                {
                    yield return output;
                }
            }
            foreach (var end in variant.RegisterEndPorts)
            {
                yield return end;
            }
            foreach (var output in variant.Outputs)
            {
                yield return output;
            }
        }

        /// <summary>
        /// The macrofilter passed in is added to the visited list but never yielded. Each newly
        /// called macrofilter is yielded before its own callees. A macrofilter called from two
        /// instances is yielded once, because the recursive call marks it visited before the loop
        /// reaches its second occurrence.
        /// </summary>
        private static IEnumerable<Macrofilter> GetCalledMacrofilters(Macrofilter macrofilter, List<Macrofilter> cachedMacrofilters = null)
        {
            if (cachedMacrofilters == null)
            {
                cachedMacrofilters = new List<Macrofilter>();
            }

            cachedMacrofilters.Add(macrofilter);

            var calledMacrofilters = macrofilter.Variants
                                                .SelectMany(v => v.InstancesWithInitialization)
                                                .Where(instance => instance.FilterType.FilterKind == FilterKind.MacroFilter)
                                                .Select(instance => instance.FilterType as Macrofilter);

            foreach (var calledMacro in calledMacrofilters)
            {
                if (!cachedMacrofilters.Contains(calledMacro))
                {
                    yield return calledMacro;

                    foreach (var subcalledMacro in GetCalledMacrofilters(calledMacro, cachedMacrofilters))
                    {
                        yield return subcalledMacro;
                    }
                }
            }
        }

        public static bool IsMacroInStartMacrofilterTree(this Macrofilter macrofilter)
        {
            // This returns true only for macrofilters reached through calls, so the start
            // macrofilter itself gives false unless another path yields it, which the visited list
            // rules out.
            return GetCalledMacrofilters(macrofilter.ParentProgram.StartMacrofilter).Contains(macrofilter);
        }

        public static bool IsDisabledByStudioVersion(this FilterInstance instance)
        {
            // The instance is not read; the result is false for every input.
            return false;
        }
    }
}
