/*
 * Builds a repository item with one input and one output that reads a status of another filter's
 * output port, along with the tree of limit constraints that apply to that status. The constructor
 * starts from the source port's type and may turn an array element status into a resolved
 * per-element status. It then picks a single boolean, a boolean array, or a conditional or
 * optional array as the output type. It gathers constraints from the port's own attributes and
 * from sibling virtual outputs built on that port, renaming properties for resolved element
 * statuses. GenerateInstance checks the instance shape and passes this item to a
 * StatusPropertyAccessNode. StatusConstraint stores the constraints as a tree keyed by property
 * segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreVio.Program;
using WelreVio.Repository;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// A filter that accesses internal status of another filter.
    /// </summary>
    internal class StatusPropertyAccessItem : DummyRepoItem
    {
        /// <summary>
        /// Final status kind after the constructor has resolved it; it can differ from the
        /// argument, because ArrayElementStatus may become ResolvedArrayElementStatus.
        /// </summary>
        private readonly StatusProperyType statusType;

        /// <summary>
        /// Nested property path after the constructor's conversion; for a resolved element status a
        /// non-empty path has its first segment rewritten by ToArrayElementPropertyName.
        /// </summary>
        private readonly string nestedProperty;

        /// <summary>
        /// Root of the constraint tree returned by StatusConstraint.Create; the root's PropertyName
        /// is empty.
        /// </summary>
        private readonly StatusConstraint constraints;

        /// <summary>
        /// Gets the filter's name.
        /// </summary>
        public override string Name
        {
            get { return "StatusAccess"; }
        }

        /// <summary>
        /// Represents a filter input.
        /// </summary>
        private class InputPort : DummyRepoItem.DummyRepoInput
        {
            /// <summary>
            /// Type fixed at construction, so the port reports the input type resolved by the
            /// item's constructor.
            /// </summary>
            private PinDataType type;

            public override string Name
            {
                get { return "inValue"; }
            }

            public override WelreVio.PinDataType Type
            {
                get { return type; }
            }

            public InputPort(WelreVio.PinDataType type)
            {
                this.type = type;
            }
        }

        /// <summary>
        /// The same object is placed in the inputs list, and InputType reads its type.
        /// </summary>
        private readonly InputPort input;

        /// <summary>
        /// Holds the type computed by the constructor; OutputType reads it and it is the only entry
        /// in outputs.
        /// </summary>
        private readonly OutputPort output;

        /// <summary>
        /// Represents a filter output.
        /// </summary>
        private class OutputPort : DummyRepoItem.DummyRepoOutput
        {
            private PinDataType type;

            public override string Name
            {
                get { return "outStatus"; }
            }
            public override WelreVio.PinDataType Type
            {
                get { return type; }
            }

            public OutputPort(WelreVio.PinDataType type)
            {
                this.type = type;
            }
        }

        /// <summary>
        /// One-element read-only wrapper from Array.AsReadOnly, so callers cannot add or remove
        /// ports.
        /// </summary>
        private readonly IList<IRepoInput> inputs;

        private readonly IList<IRepoOutput> outputs;

        /// <summary>
        /// Gets the inputs.
        /// </summary>
        public override IList<WelreVio.Repository.IRepoInput> Inputs
        {
            get { return inputs; }
        }

        /// <summary>
        /// Gets the outputs.
        /// </summary>
        public override IList<WelreVio.Repository.IRepoOutput> Outputs
        {
            get { return outputs; }
        }

        public PinDataType InputType
        {
            get { return input.Type; }
        }

        public PinDataType OutputType
        {
            get { return output.Type; }
        }

        public StatusProperyType StatusType
        {
            get { return statusType; }
        }

        public string NestedProperty
        {
            get { return nestedProperty; }
        }

        public StatusConstraint Constraints
        {
            get { return constraints; }
        }

        /// <summary>
        /// The steps run in this order because each depends on the one before: the output type and
        /// the renaming both use the resolved statusType, and the renaming edits constraint items
        /// that must already have been gathered.
        /// </summary>
        public StatusPropertyAccessItem(FilterInstanceOutput sourcePort, StatusProperyType statusType, string nestedProperty)
        {
            // Starting input type is what the source port yields in normal connection mode, with
            // any range removed.
            PinDataType sourceOutputType = sourcePort
                .FindOutputDataType(ConnectionMode.Normal)
                .GetNonRangedType();

            //
            // Resolve array element status type if results in a plain status.
            //

            if (statusType == StatusProperyType.ArrayElementStatus)
            {
                // For an array element status the input becomes the basic type, whether or not
                // resolution follows.
                PinDataType basicType = sourceOutputType.GetBasicType();
                sourceOutputType = basicType;
                // Resolution happens only when the basic type is an array whose rank equals the
                // port's declared array rank. The status then applies to single elements, so the
                // input becomes the item type. Otherwise the kind stays ArrayElementStatus.
                if (basicType.IsArray && basicType.ArrayRank == sourcePort.DataType.ArrayRank)
                {
                    // Example: From <Array<Int, R1>[R2]>.array[Int] to <Array<Int, R1>[R2]>.status.
                    sourceOutputType = basicType.GetArrayItemType();
                    statusType = StatusProperyType.ResolvedArrayElementStatus;
                }
            }

            //
            // Calculate the output type of the status filter.
            //

            PinDataType outputType;
            // Only an unresolved array element status gives one flag per element; own and resolved
            // element statuses give a single Bool.
            if (statusType == StatusProperyType.ArrayElementStatus)
            {
                outputType = new PinDataType("BoolArray");

                // With a nested property, the array output takes that property's nullability.
                // Conditional is checked first, so a type that is both conditional and optional
                // becomes conditional.
                if (!string.IsNullOrEmpty(nestedProperty))
                {
                    PinDataType nestedPropertyType = OutputPropertyCommon.FindNestedPropertyType(sourceOutputType, nestedProperty);
                    if (nestedPropertyType.IsConditional)
                    {
                        outputType = outputType.MakeConditionalType();
                    }
                    else if (nestedPropertyType.IsOptional)
                    {
                        outputType = outputType.MakeOptionalType();
                    }
                }
            }
            else
            {
                outputType = PinDataType.BoolType;
            }

            //
            // Get constraints.
            //

            this.constraints = StatusConstraint.Create(sourcePort, nestedProperty, statusType != StatusProperyType.OwnStatus);

            //
            // Convert the nested property name of the status filter (if required).
            //

            if (statusType == StatusProperyType.ResolvedArrayElementStatus)
            {
                // A non-empty nested path has only its first segment rewritten and keeps the
                // remainder. Without one, the top-level constraint items are renamed instead.
                if (!string.IsNullOrEmpty(nestedProperty))
                {
                    Tuple<string, string> nestedPropertyParts = OutputPropertyCommon.SplitNestedPropertyName(nestedProperty);
                    nestedProperty = OutputPropertyCommon.Concat(OutputPropertyCommon.ToArrayElementPropertyName(nestedPropertyParts.Item1), nestedPropertyParts.Item2);
                }
                else
                {
                    // Only direct children of the root are renamed; deeper items keep their names.
                    foreach (var item in constraints.items)
                    {
                        item.PropertyName = OutputPropertyCommon.ToArrayElementPropertyName(item.PropertyName);
                    }
                }
            }

            //
            // Initialize.
            //

            this.statusType = statusType;
            this.nestedProperty = nestedProperty;

            // The input carries the resolved source type, which is the item type for a resolved
            // element status.
            this.input = new InputPort(sourceOutputType);
            this.output = new OutputPort(outputType);

            this.inputs = Array.AsReadOnly(new IRepoInput[] { input });

            this.outputs = Array.AsReadOnly(new IRepoOutput[] { output });
        }

        /// <summary>
        /// Generates a code node for the specified filter instance.
        /// </summary>
        /// <param name="instance">FilterInstance.</param>
        /// <param name="parent">Expected parent node in the tree.</param>
        /// <returns>A code node object.</returns>
        /// <exception cref="System.ArgumentException"><paramref name="instance"/> is invalid.</exception>
        public override CodeNode GenerateInstance(FilterInstance instance, StructureNode parent)
        {
            // An instance must have exactly one connected input and exactly one output; any other
            // shape raises ArgumentException with the instance location.
            if (instance.Inputs.Count != 1 || !instance.Inputs[0].IsConnected || instance.Outputs.Count != 1)
            {
                throw new ArgumentException(string.Format("Invalid filter instance for status property node: \"{0}\".", instance.FullLocationDescription));
            }

            // The node receives this item, which gives it the types, status kind, nested property
            // and constraints, together with the instance's single input and output.
            return new StatusPropertyAccessNode(parent, this, instance.Inputs[0], instance.Outputs[0]);
        }
    }

    /// <summary>
    /// Tree node for status constraints. A null Constraint means none is set; an empty string marks
    /// a property that has a status but no limit. Children are keyed by the first segment of a
    /// dotted property path.
    /// </summary>
    internal class StatusConstraint
    {
        /// <summary>
        /// Wraps single status constraint entry.
        /// </summary>
        public string PropertyName;

        /// <summary>
        /// Wraps single status constraint entry. Empty means This constraint.
        /// </summary>
        public string Constraint;
        
        /// <summary>
        /// Group of nested constraints.
        /// </summary>
        public List<StatusConstraint> items = new List<StatusConstraint>();

        private StatusConstraint(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Deep copy: child items are cloned recursively, so changing a clone's tree leaves the
        /// original unchanged.
        /// </summary>
        private StatusConstraint(StatusConstraint other)
        {
            PropertyName = other.PropertyName;
            Constraint = other.Constraint;
            items = other.items.Select(i => i.Clone()).ToList();
        }

        /// <summary>
        /// Gets the clone of this and sub-level items.
        /// </summary>
        public StatusConstraint Clone()
        {
            return new StatusConstraint(this);
        }

        /// <summary>
        /// An empty property targets this node. Otherwise the path is split into a first segment
        /// and a remainder, and the remainder is added to the child with that segment, which is
        /// created if missing. A second non-null constraint on the same node throws.
        /// </summary>
        private void AddConstraint(string property, string constraint)
        {
            if (string.IsNullOrEmpty(property))
            {
                if (constraint == null)
                {
                    // A null constraint records nothing. A child node created on the way down
                    // still stays in the tree with a null Constraint.
                    return;
                }

                if (this.Constraint != null)
                {
                    throw new CodeGenException("Multiple constraints defined for a single output property.");
                }

                this.Constraint = constraint;
            }
            else
            {
                Tuple<string, string> split = OutputPropertyCommon.SplitNestedPropertyName(property);

                // An existing child with the same first segment is reused, so paths sharing a
                // prefix share nodes.
                StatusConstraint item = items.Find(i => i.PropertyName == split.Item1);
                if (item == null)
                {
                    items.Add(item = new StatusConstraint(split.Item1));
                }

                item.AddConstraint(split.Item2, constraint);
            }
        }

        /// <summary>
        /// Returns the part of property after parentProperty and a dot. Example: property "a.b.c"
        /// with parent "a" passes the length check (5 &gt;= 3) and the dot at index 1, giving
        /// "b.c". A prefix match not followed by a dot returns false, while a malformed remainder
        /// such as ".b" from "a..b" throws.
        /// </summary>
        private static bool IsNestedProperty(string property, string parentProperty, out string nestedProperty)
        {
            if (string.IsNullOrEmpty(property) || property.Length < parentProperty.Length + 2)
            {
                nestedProperty = null;
                return false;
            }

            if (!property.StartsWith(parentProperty) || property[parentProperty.Length] != '.')
            {
                nestedProperty = null;
                return false;
            }

            nestedProperty = property.Substring(parentProperty.Length + 1);

            if (string.IsNullOrWhiteSpace(nestedProperty) ||
                nestedProperty.StartsWith(".") ||
                nestedProperty.EndsWith(".") ||
                nestedProperty.Contains(".."))
            {
                throw new CodeGenException("Invalid nested property name.");
            }

            return true;
        }

        /// <summary>
        /// Limit wins over ElementLimit. An array status with a Limit uses only the ElementLimit,
        /// or records nothing if none exists. Without a Limit, ElementLimit is used for either
        /// kind.
        /// </summary>
        private void AddConstraint(string property, AttributeCollection attrib, bool arrayStatus)
        {
            string constraint;
            if (attrib.Limit != null && !string.IsNullOrEmpty(attrib.Limit.Value))
            {
                // For an array status the array-level limit is skipped and only the element limit,
                // if any, is used.
                if (arrayStatus)
                {
                    // Array element status doesnt include limit constraint of the array itself.
                    if (attrib.ElementLimit == null || string.IsNullOrEmpty(attrib.ElementLimit.Value))
                    {
                        return;
                    }

                    constraint = attrib.ElementLimit.Value;
                }
                else
                {
                    constraint = attrib.Limit.Value;
                }
            }
            else if (attrib.ElementLimit != null && !string.IsNullOrEmpty(attrib.ElementLimit.Value))
            {
                constraint = attrib.ElementLimit.Value;
            }
            else
            {
                // Without any limit, a nested property adds nothing, while the root gets an empty
                // string to mark its own status.
                if (!string.IsNullOrEmpty(property))
                {
                    return;
                }

                constraint = string.Empty;
            }

            AddConstraint(property, constraint);
        }

        /// <summary>
        /// Aggregates all constraints related to a status property of an output port.
        /// </summary>
        public static StatusConstraint Create(FilterInstanceOutput sourcePort, string nestedProperty, bool arrayStatus)
        {
            // The root has an empty name, and each virtual output below adds a path relative to
            // the source port.
            StatusConstraint constraint = new StatusConstraint("");

            //
            // add own constraint
            //

            if (string.IsNullOrEmpty(nestedProperty))
            {
                // The port's own attributes count only when no nested property is requested; the
                // root then holds the port-level constraint.
                constraint.AddConstraint(null, sourcePort.Attributes, arrayStatus);
            }

            //
            // enumerate all virtual outputs and obtain their constraints
            //

            foreach (var output in sourcePort.ParentFilter.Outputs)
            {
                // A virtual output counts only if it has a non-empty property and its repository
                // output is based on a port with the source port's name.
                if (output.IsVirtual)
                {
                    if (!output.Property.IsEmpty)
                    {
                        if (output.OutputType is FilterInstanceVirtualRepoOutput vType && vType.BasePortName == sourcePort.Name)
                        {
                            // With no nested property requested, the constraint goes under the
                            // virtual output's full property path.
                            if (string.IsNullOrEmpty(nestedProperty))
                            {
                                constraint.AddConstraint(vType.Property.ToString(), output.Attributes, arrayStatus);
                            }
                            else
                            {
                                // An exact match goes to the root, and a deeper property goes
                                // under its relative remainder. Example: requested "a" with
                                // virtual "a.b" is added under "b"; unrelated properties are
                                // skipped.
                                if (vType.Property.Equals(nestedProperty))
                                {
                                    constraint.AddConstraint(null, output.Attributes, arrayStatus);
                                }
                                else if (IsNestedProperty(vType.Property.ToString(), nestedProperty, out var nested))
                                {
                                    constraint.AddConstraint(nested, output.Attributes, arrayStatus);
                                }
                            }
                        }
                    }
                }
            }

            return constraint;
        }

        /// <summary>
        /// Writes one comment line per node, adding two spaces of indent per depth, with a missing
        /// constraint shown as Null and others quoted.
        /// </summary>
        public void EmitDebugComment(CodeBuilder text, string indent = "")
        {
            text.AppendCommentLines($"  {indent}[{PropertyName}]: {(Constraint == null ? "Null" : $"\"{Constraint}\"")}");
            foreach (var item in items)
            {
                item.EmitDebugComment(text, indent + "  ");
            }
        }

        /// <summary>
        /// Tells whether the constaint string is a Nil-equality constraint.
        /// </summary>
        public static bool IsNilEqualConstraint(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Anchored only at the start, so trailing text is allowed; matching ignores case and
            // whitespace around the brackets.
            return Regex.IsMatch(text, @"^\s*\<\s*Nil\s*\>\s*", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Tells whether the constaint string is a Nil-inequality constraint.
        /// </summary>
        public static bool IsNilNotEqualConstraint(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Same as the nil-equality test, except the word is enclosed in tildes instead of
            // angle brackets.
            return Regex.IsMatch(text, @"^\s*\~\s*Nil\s*\~\s*", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Instance forms test this node's own Constraint, and a null constraint gives false.
        /// </summary>
        public bool IsNilEqualConstraint() => IsNilEqualConstraint(Constraint);

        public bool IsNilNotEqualConstraint() => IsNilNotEqualConstraint(Constraint);

        /// <summary>
        /// Tells whether this constraint has at least one nested constraint that is not in the form &lt;Nil&gt;.
        /// </summary>
        public bool HasNonNilSubConstraints()
        {
            // Checks descendants only, not this node. An empty-string constraint counts as
            // non-nil, because it is not null and does not match the pattern.
            foreach (var item in items)
            {
                if (item.Constraint != null && !item.IsNilEqualConstraint())
                {
                    return true;
                }

                if (item.HasNonNilSubConstraints())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tells whether this constraint has at least one nested constraint that is in the form &lt;Nil&gt;.
        /// </summary>
        public bool HasNilSubconstraints()
        {
            // Also checks descendants only; a child with a null Constraint fails the pattern but
            // its own children are still searched.
            foreach (var item in items)
            {
                if (item.IsNilEqualConstraint())
                {
                    return true;
                }

                if (item.HasNilSubconstraints())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
