/*
 * Builds the C++ boolean audit of a status value: a StatusConstraint tree, made of constraint text
 * plus sub-constraints on nested properties, becomes one expression whose result is assigned to a
 * destination variable. StatusPropertyAccessNode resolves its source and destination variables in
 * ProcessConnections and builds its child node there through CreateAccessNode, so Emit works only
 * after that pass. CreateAccessNode wraps nillable and array sources in nil-processing or
 * array-processing nodes and otherwise fills a StatusConstraintGroupExpression through
 * CreateAccessExpression. CreateAccessExpression recurses through not-nil guards, std::all_of
 * aggregation over arrays, structure member access and parsing of the constraint text. The group
 * joins its tests with && and collapses to "false" when AlwaysFalse is set.
 */
using System;
using System.Collections.Generic;
using Amr;
using ZENLEVIO.Common;

namespace WelreVio.CodeGeneration
{
    // Code generation node for obtaining properties from Status instance.
    // All Status instances use properties names as in Executor.
    internal class StatusPropertyAccessNode : CodeNode
    {
        /// <summary>
        /// Supplies the expected input and output types, the status kind, the constraint tree and
        /// the nested property; read in ProcessConnections and Emit.
        /// </summary>
        StatusPropertyAccessItem desc;
        Program.InputPort input;
        Program.OutputPort output;
        /// <summary>
        /// Built in ProcessConnections; while it is null, Emit throws and Children is empty.
        /// </summary>
        CodeNode accessNode;

        public StatusPropertyAccessNode(
            StructureNode parent, StatusPropertyAccessItem desc, Program.InputPort input, Program.OutputPort output
            )
            : base(parent)
        {
            this.desc = desc;
            this.input = input;
            this.output = output;
        }

        // Parse data according to PinDataType.
        private static Expression ParseConstraintItem(string text, PinDataType type)
        {
            // Nil constraints are turned into explicit nil tests by CreateAccessExpression, so a
            // "Nil" in any letter case reaching the literal parser is an error, and this
            // CodeGenException is not caught by the FormatException handler of the caller.
            if (string.Equals(text, "Nil", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new CodeGenException("Unable to generate status property check. Nil constraint not expected in this context.");
            }

            // A null result becomes a FormatException, which CreateConstraintTestExpression turns
            // into a CodeGenException quoting the whole constraint.
            var rvalue = Executor.ParseRValue(text);
            if (rvalue == null)
            {
                throw new FormatException();
            }

            // The literal is built as the compared value's type, so the comparison built from it
            // passes the type check in StatusConstraintTestExpression.
            var data = Amr.Type.CreateDataFromRValue(type.ToAmrType(), rvalue);
            if (data == null)
            {
                throw new FormatException();
            }

            return new LiteralConstData(data);
        }

        // Create expressions for status value audit based on constraint text
        // and add them to the group.
        private static void CreateConstraintTestExpression(StatusConstraintGroupExpression group, Expression source, string constraint)
        {
            // An empty constraint adds no item, so it leaves the group's result unchanged.
            if (string.IsNullOrEmpty(constraint))
            {
                return;
            }
            // Ranges are stripped from the type first; only valid, non-generic plain core types
            // can be compared with literals.
            var ntype = source.Type.GetNonRangedType();
            if (!ntype.IsValid || ntype.IsGeneric || !ntype.IsPlaneCoreType)
            {
                throw new CodeGenException($"Unable to generate status property check for type \"{ntype}\".");
            }

            try
            {
                var atype = ntype.ToAmrType().GetRootType().Kind;
                // Only Int8, Int32, Float32 and Float64 root kinds accept interval syntax with one
                // or two comma-separated values; any other type takes a single value between
                // delimiters.
                bool isrange = atype == TypeKind.Int8 || atype == TypeKind.Int32 ||
                               atype == TypeKind.Float32 || atype == TypeKind.Float64;
                char op1, op2;
                string[] parameters;
                bool isrange2;
                if (isrange)
                {
                    // Locate delimiters:
                    int s1 = constraint.IndexOfAny(new[] { '<', '(', '~' });
                    // Opening delimiter: '<' is an inclusive bound, '(' an exclusive one, '~'
                    // starts a negated value. Example: "<0, 10)" gives s1 = 0 and op1 = '<'.
                    if (s1 < 0)
                    {
                        throw new FormatException();
                    }
                    // The closing delimiter is searched only after s1, and '~' sits in both sets
                    // so "~5~" pairs up. For "<0, 10)" this finds ')' at index 6, and the text
                    // between splits into "0" and " 10".
                    int s2 = constraint.IndexOfAny(new[] { '>', ')', '~' }, s1 + 1);
                    if (s2 <= s1)
                    {
                        throw new FormatException();
                    }
                    op1 = constraint[s1];
                    op2 = constraint[s2];

                    // Obtain parameters:
                    parameters = constraint.Substring(s1 + 1, s2 - s1 - 1).Split(',');
                    // Three or more comma-separated values are rejected.
                    if (parameters.Length < 1 || parameters.Length > 2)
                    {
                        throw new FormatException();
                    }
                    for (int i = 0; i < parameters.Length; ++i)
                    {
                        // An empty value such as the first one in "<,5>" is rejected before
                        // trimming.
                        if (string.IsNullOrWhiteSpace(parameters[i]))
                        {
                            throw new FormatException();
                        }
                        parameters[i] = parameters[i].Trim(); // Lame but this is not that critical to require proper values to remove whitespace.
                    }
                }
                else
                {
                    // Non-range types take the first opening and the last closing delimiter, and
                    // the text between is kept whole, neither split nor trimmed, so "<a,b>" yields
                    // the single value "a,b".
                    int s1 = constraint.IndexOfAny(new[] { '<', '~' });
                    int s2 = constraint.LastIndexOfAny(new[] { '>', '~' });
                    if (s1 < 0 || s2 <= s1)
                    {
                        throw new FormatException();
                    }
                    op1 = constraint[s1];
                    op2 = constraint[s2];
                    parameters = new[] { constraint.Substring(s1 + 1, s2 - s1 - 1) };
                }
                isrange2 = parameters.Length == 2;
                // Rejected: two values on a non-range type, '~' at only one end (e.g. "<5~"), and
                // a negated pair (e.g. "~1,2~").
                if (isrange2 && !isrange || (op1 == '~') != (op2 == '~') || (isrange2 && op1 == '~'))
                {
                    throw new FormatException();
                }

                if (isrange2) // Two parameters: -INF <= BEGIN, END <= INF
                {
                    // "-INF" (any letter case) leaves the lower bound open, so no test is added
                    // for it; "INF" or "+INF" does the same for the upper bound.
                    bool is_begin_inf = parameters[0].Equals("-INF", StringComparison.InvariantCultureIgnoreCase);
                    bool is_end_inf =
                        parameters[1].Equals("INF", StringComparison.InvariantCultureIgnoreCase) ||
                        parameters[1].Equals("+INF", StringComparison.InvariantCultureIgnoreCase);
                    if (!is_begin_inf)
                    {
                        // '<' gives >= and '(' gives >. Example: "(0, 10>" yields source > 0 &&
                        // source <= 10.
                        group.AddItem(new StatusConstraintTestExpression(
                                source, ParseConstraintItem(parameters[0], ntype),
                                op1 == '<' ? StatusConstraintTestExpression.Operator.GE : StatusConstraintTestExpression.Operator.GT,
                                group.ParentScope));
                    }
                    if (!is_end_inf)
                    {
                        group.AddItem(new StatusConstraintTestExpression(
                                source, ParseConstraintItem(parameters[1], ntype),
                                op2 == '>' ? StatusConstraintTestExpression.Operator.LE : StatusConstraintTestExpression.Operator.LT,
                                group.ParentScope));
                    }
                    // For floats, "<-INF, INF>" would otherwise add nothing; it adds a not-NaN
                    // test instead. For integer types the same range adds no item, leaving the
                    // group empty, which emits "true".
                    if (is_begin_inf && is_end_inf && (atype == TypeKind.Float32 || atype == TypeKind.Float64))
                    {
                        // Special rule: check if the value is not NaN.
                        group.AddItem(new StatusIsNotNanExpression(source, group.ParentScope));
                    }
                }
                else
                {
                    // One value tests equality, or inequality when enclosed in '~'. Example: "<5>"
                    // yields source == 5 and "~5~" yields source != 5.
                    group.AddItem(new StatusConstraintTestExpression(
                            source, ParseConstraintItem(parameters[0], ntype),
                            op1 == '~' ? StatusConstraintTestExpression.Operator.NEQ : StatusConstraintTestExpression.Operator.EQ,
                            group.ParentScope));
                }
            }
            catch (FormatException)
            {
                // Covers delimiter errors and literal parse errors alike, reporting the constraint
                // text and the type.
                throw new CodeGenException($"Unable to generate status range check. Value \"{constraint}\" is not a valid range definition for type \"{ntype}\".");
            }
        }

        // Create expressions for status value audit based on supplied constraint
        // and add them to the group.
        private static void CreateAccessExpression(
            StatusConstraintGroupExpression group, Expression source, string property, StatusConstraint constraints, bool inArrayProcessing
            )
        {
            // Attempt to process nil-checking nested items in the prefix.
            var type = source.Type;

            // The property is split into its first segment and the remaining path; both stay null
            // for an empty property.
            string propertyPrefix = null;
            string nestedProperty = null;
            if (!string.IsNullOrEmpty(property))
            {
                var t = OutputPropertyCommon.SplitNestedPropertyName(property);
                propertyPrefix = t.Item1;
                nestedProperty = t.Item2;
            }

            // A nillable source must be guarded by a not-nil test before anything is read from its
            // value, unless the first segment is itself a nil-checking property, which is read
            // from the nillable value directly.
            if (type.IsNillable && !OutputPropertyCommon.IsNilCheckingProperty(propertyPrefix))
            {
                if (string.IsNullOrEmpty(propertyPrefix))
                {
                    // Cloned so that removing items here leaves the caller's constraint tree
                    // untouched.
                    constraints = constraints.Clone(); // We may modify the hierarchy.
                    // Sub-constraints naming nil-checking properties are evaluated on the nillable
                    // source itself and removed, so the recursion on the unwrapped value below
                    // does not see them; i-- keeps the index on the element that moved into the
                    // removed slot.
                    for (int i = 0; i < constraints.items.Count; ++i)
                    {
                        if (OutputPropertyCommon.IsNilCheckingProperty(constraints.items[i].PropertyName))
                        {
                            CreateAccessExpression(group, source, constraints.items[i].PropertyName, constraints.items[i], inArrayProcessing);
                            constraints.items.RemoveAt(i--);
                        }
                    }
                    // A "nil" constraint that also carries non-nil sub-constraints cannot hold,
                    // since a nil value has nothing to satisfy them, so the group becomes always
                    // false; otherwise it is a single == nil test.
                    if (constraints.IsNilEqualConstraint() && (!type.IsArray || inArrayProcessing))
                    {
                        if (constraints.HasNonNilSubConstraints())
                        {
                            group.AlwaysFalse = true;
                            return;
                        }
                        group.AddItem(new StatusConstraintTestExpression(
                                source, LiteralConstData.Nil, StatusConstraintTestExpression.Operator.EQ,
                                group.ParentScope));
                        return;
                    }
                }
                if (!type.IsArray) // Constraints on nil for arrays are checked by parsing the constraint as a property below (and if that fails the nested property is inlined).
                {
                    // For a non-array source, any nil constraint left after the cases above cannot
                    // be expressed here and aborts generation.
                    if (constraints.IsNilEqualConstraint() || constraints.HasNilSubconstraints())
                    {
                        throw new CodeGenException("Unable to generate complex nested nil checking status property.");
                    }
                }

                // The group joins items with &&, and C++ short-circuits &&, so the unwrapped value
                // read by the following items is evaluated only when this not-nil test has passed.
                group.AddItem(StatusConstraintTestExpression.MakeNotNilTest(source, group.ParentScope));
                CreateAccessExpression(
                    group, new NillableVariableGet(source, group.ParentScope),
                    property, constraints, inArrayProcessing);
                return;
            }

            // A basic-type array outside array processing has its element constraints aggregated
            // with std::all_of, unless the first segment is an array-checking property, which is
            // applied to the array itself further below.
            if (type.IsBasicType && type.IsArray && !inArrayProcessing && !OutputPropertyCommon.IsArrayCheckingProperty(propertyPrefix))
            {
                // [*] - indicator for the full iteration
                if (string.IsNullOrEmpty(propertyPrefix))
                {
                    // Cloned so that the removals and renames do not touch the caller's tree;
                    // array-checking sub-constraints are applied to the whole array, and every
                    // other one is renamed to its element form so it applies per element.
                    constraints = constraints.Clone(); // We may modify the hierarchy.
                    for (int i = 0; i < constraints.items.Count; ++i)
                    {
                        if (OutputPropertyCommon.IsArrayCheckingProperty(constraints.items[i].PropertyName))
                        {
                            CreateAccessExpression(group, source, constraints.items[i].PropertyName, constraints.items[i], false);
                            constraints.items.RemoveAt(i--);
                        }
                        else
                        {
                            constraints.items[i].PropertyName = OutputPropertyCommon.ToArrayElementPropertyName(constraints.items[i].PropertyName);
                        }
                    }
                }
                else
                {
                    // With a prefix, only the first segment gets its element form, and the rest of
                    // the path is reattached.
                    propertyPrefix = OutputPropertyCommon.ToArrayElementPropertyName(propertyPrefix);
                    property = OutputPropertyCommon.Concat(propertyPrefix, nestedProperty);
                }

                var arrayItemType = type.GetArrayItemType();
                // The indexer stands for the lambda argument of std::all_of, and the recursion
                // passes inArrayProcessing = true, so elements are not aggregated a second time.
                var indexer = new StatusArrayAggregationIndexer(arrayItemType, group.ParentScope);
                var expr = new StatusConstraintGroupExpression(group.ParentScope);

                CreateAccessExpression(expr, indexer, property, constraints, true);

                // An element test that is always false makes std::all_of true only on an empty
                // range, so the array's Empty property gives the same result.
                if (expr.AlwaysFalse)
                {
                    // Special case handling: audit with false input - simply get the Empty property from array.
                    group.AddItem(new PropertyGetExpression(source, "Empty", PinDataType.BoolType, group.ParentScope));
                    return;
                }

                // No element tests means no condition on the elements, so nothing is added to the
                // group.
                if (!expr.IsEmpty)
                {
                    group.AddItem(new StatusArrayAggregationExpression(source, expr, indexer, group.ParentScope));
                }
                return;
            }

            if (!string.IsNullOrEmpty(propertyPrefix))
            {
                // A null result means the type has no such member, and generation stops; otherwise
                // the remaining path is resolved against the member.
                var pre = OutputPropertyCommon.CreateStructurePropertyAccess(source, propertyPrefix, group.ParentScope);
                if (pre == null)
                {
                    throw new CodeGenException($"Unable to access property \"{propertyPrefix}\" of type \"{source.Type}\" for status check.");
                }
                CreateAccessExpression(group, pre, nestedProperty, constraints, inArrayProcessing);
                return;
            }

            // Perform main constriant evaluation.
            if (!string.IsNullOrEmpty(constraints.Constraint) && !constraints.IsNilNotEqualConstraint())
            {
                // At this point "nil" can never match and makes the group always false; a "not
                // nil" constraint adds no test.
                if (constraints.IsNilEqualConstraint())
                {
                    group.AlwaysFalse = true;
                }
                else
                {
                    CreateConstraintTestExpression(group, source, constraints.Constraint);
                }
            }
            // Iterate over subconstraints.
            foreach (var c in constraints.items)
            {
                // Each sub-constraint recurses on the same source, adding further items to the
                // same && chain.
                CreateAccessExpression(group, source, c.PropertyName, c, inArrayProcessing);
            }
        }

        // Helper factory method which creates full status property audit into a destination variable of type 'bool'.
        public static CodeNode CreateAccessNode(
            Expression source, Expression dest, StatusProperyType type,
            StatusConstraint constraint, string property, CodeNode parent
            )
        {
            // Derived from the source, not the destination; the destination's own type is checked
            // separately in the array case.
            var desttype = source.Type.GetNonRangedType();
            if (type == StatusProperyType.ArrayElementStatus)
            {
                // Nil array element status check.
                if (desttype.IsNillable)
                {
                    // For a non-nil source, the destination is marked non-nil and the audit
                    // recurses on both unwrapped values; for a nil source, nil is assigned to the
                    // destination, so the destination's nil state follows the source.
                    var processing = new NillableProcessingNode(source, parent);
                    processing.MainBlock.AppendNode(new NillableAssignNonNilNode(dest, processing.MainBlock));
                    processing.MainBlock.AppendNode(CreateAccessNode(
                            new NillableVariableGet(source, processing.MainBlock),
                            new NillableVariableGet(dest, processing.MainBlock),
                            StatusProperyType.ArrayElementStatus, constraint, property, processing.MainBlock));
                    processing.NilBlock.AppendNode(new VariableAssignmentNode(LiteralConstData.Nil, dest, processing.NilBlock));
                    return processing;
                }

                // Array element status check.
                if (desttype.IsArray)
                {
                    // Per-element results are written into the destination element by element, so
                    // it must be a non-nillable array.
                    if (dest.Type.IsNillable || !dest.Type.IsArray)
                    {
                        throw new CodeGenException("Array element status property access type mismatch. Destination variable has invalid type.");
                    }

                    // We are going to handle the array in our own processing scope.
                    // New status access should do element by element access.
                    if (!string.IsNullOrEmpty(property))
                    {
                        // Only the first segment gets its element form, so the audit below applies
                        // per element.
                        var t = OutputPropertyCommon.SplitNestedPropertyName(property);
                        property = OutputPropertyCommon.Concat(OutputPropertyCommon.ToArrayElementPropertyName(t.Item1), t.Item2);
                    }
                    else
                    {
                        // Cloned before renaming, so the caller's tree keeps its original property
                        // names.
                        constraint = constraint.Clone();
                        foreach (var c in constraint.items)
                        {
                            c.PropertyName = OutputPropertyCommon.ToArrayElementPropertyName(c.PropertyName);
                        }
                    }

                    // Recursing with ResolvedArrayElementStatus on the subscripted elements keeps
                    // each element from being treated as an array again and sets inArrayProcessing
                    // in CreateAccessExpression.
                    var processing = new ArrayProcessingNode(source, dest, parent);
                    processing.AppendNode(CreateAccessNode(
                        new ArraySubscriptExpression(source, processing.IndexerVariable, processing),
                        new ArraySubscriptExpression(dest, processing.IndexerVariable, processing),
                        StatusProperyType.ResolvedArrayElementStatus, constraint, property, processing
                        ));
                    return processing;
                }
                // Else fall back to trivial implementation (based on the assumption that arrays are Status-less).
            }

            // Attempt to rearange nested property accesses when this is still possible.
            if (!string.IsNullOrEmpty(property))
            {
                // If the first segment is a member reachable here, the audit recurses on that
                // member with the remaining path and the same status kind; a null result leaves
                // the property to CreateAccessExpression.
                var t = OutputPropertyCommon.SplitNestedPropertyName(property);
                var prefixResult = OutputPropertyCommon.CreateStructurePropertyAccess(source, t.Item1, parent);
                if (prefixResult != null)
                {
                    return CreateAccessNode(prefixResult, dest, type, constraint, t.Item2, parent);
                }
            }

            // Most constraint instances simply create a chain of constraint test expressions.
            if (type == StatusProperyType.ArrayElementStatus)
            {
                // ArrayElementStatus survives here only for a source that is neither nillable nor
                // an array, and no member access applied.
                throw new CodeGenException($"Unable to generate array element status access for object of type \"{desttype}\".");
            }

            var constraintGroup = new StatusConstraintGroupExpression(parent);
            CreateAccessExpression(constraintGroup, source, property, constraint, type == StatusProperyType.ResolvedArrayElementStatus);
            return new VariableAssignmentNode(constraintGroup, dest, parent);
        }

        public override void ProcessConnections(ConnectionsState state)
        {
            // Neither port may share its storage with a sibling in place; this node supports no
            // in-place mode.
            if (state.InplaceMap.FindInplaceSibling(input) != null)
            {
                // Inplace mode not supported.
                throw new InplaceProcessingException(input);
            }
            if (state.InplaceMap.FindInplaceSibling(output) != null)
            {
                // Inplace mode not supported.
                throw new InplaceProcessingException(output);
            }

            // The source variable must match the declared input type exactly, ranges included.
            var srcvar = state.FinishConnection(input.Connection);
            if (!srcvar.Type.Equals(desc.InputType, PinDataType.TypeEquality.FullTypeEquality))
            {
                throw new CodeGenException(
                    $"Output status property access source variable type mismatch. Expected \"{desc.InputType}\" but \"{srcvar.Type}\" encountered.");
            }

            // An unconnected output still needs a variable to receive the audit result, so a
            // helper variable is created.
            var destvar = state.TryGetOutputAssignment(output);
            if (destvar == null)
            {
                // No connection at output.
                destvar = state.CreateHelperVariable(desc.OutputType, this);
            }
            destvar.AddConsumer(this);

            try
            {
                // Any failure is rethrown with the source port location, which is an empty string
                // when the input has no connection.
                accessNode = CreateAccessNode(srcvar, destvar, desc.StatusType, desc.Constraints, desc.NestedProperty, this);
            }
            catch (Exception e)
            {
                string loc = input != null && input.IsConnected ? input.Connection.SourcePort.FullLocationDescription : string.Empty;
                throw new CodeGenException($"Unable to generate status property access for port {loc}. {e.Message}", e);
            }

            // Every outgoing connection reads the same destination variable.
            foreach (var con in output.Connections)
            {
                state.AddConnection(con, destvar);
            }
        }

        /// <summary>
        /// The built node is the only child, and there is none before ProcessConnections.
        /// </summary>
        public override IEnumerable<CodeNode> Children => accessNode != null ? new CodeNode[] { accessNode } : new CodeNode[0] { };

        public override void Emit(CodeBuilder code)
        {
            if (accessNode == null)
            {
                throw new CodeGenException("Output status property access is not generated.");
            }

            // With debug comments on, the emitted C++ is preceded by a commented dump of the
            // status kind, the nested property and the constraint tree.
            if (Settings.EmitDebugComments)
            {
                code.AppendStructuringPause();
                code.AppendCommentLines("Helper status property access instance: ");
                code.AppendCommentLines("Type: " + desc.StatusType);
                code.AppendCommentLines("Sub-property: " + desc.NestedProperty);
                code.AppendCommentLines("Constraints:");
                desc.Constraints.EmitDebugComment(code, "");
            }
            accessNode.Emit(code);
        }
    }

    // A single constraint test over two expressions.
    internal class StatusConstraintTestExpression : Expression
    {
        public enum Operator
        {
            EQ,
            NEQ,
            LT,
            LE,
            GT,
            GE
        }
        Operator op;
        Expression left;
        Expression right;

        public StatusConstraintTestExpression(Expression left, Expression right, Operator op, StructureNode parent) : base(PinDataType.BoolType, parent)
        {
            if (left == null)
            {
                throw new ArgumentNullException("left");
            }
            if (right == null)
            {
                throw new ArgumentNullException("right");
            }
            // Allowed when either side is assignable to the other, which lets a nillable value be
            // compared with the nil literal.
            if (!TypesConversion.VerifyTypeAssignment(left.Type, right.Type) && !TypesConversion.VerifyTypeAssignment(right.Type, left.Type))
            {
                throw new CodeGenException(
                    $"Invalid status constraint check comparison. Unable to compare types \"{left.Type}\" and \"{right.Type}\".");
            }
            this.op = op;
            this.left = left;
            this.right = right;
        }

        /// <summary>
        /// Passes the consumer down to both operands, so their variables register it as well.
        /// </summary>
        public override void AddConsumer(StructureNode node)
        {
            left.AddConsumer(node);
            right.AddConsumer(node);
            base.AddConsumer(node);
        }

        static string GetOperator(Operator op)
        {
            switch (op)
            {
                case Operator.EQ:
                    return "==";
                case Operator.NEQ:
                    return "!=";
                case Operator.LT:
                    return "<";
                case Operator.LE:
                    return "<=";
                case Operator.GT:
                    return ">";
                case Operator.GE:
                    return ">=";
                default:
                    throw new CodeGenException("Unknown status constraint operator type.");
            }
        }

        public override string EmitExpression()
        {
            // Emitted without parentheses; inside a group this is safe because C++ comparisons
            // bind tighter than &&.
            return $"{left.EmitExpression()} {GetOperator(op)} {right.EmitExpression()}";
        }

        public static StatusConstraintTestExpression MakeNotNilTest(Expression arg, StructureNode parent)
        {
            // Builds arg != nil; CreateAccessExpression places it ahead of the tests on the
            // unwrapped value.
            return new StatusConstraintTestExpression(arg, LiteralConstData.Nil, Operator.NEQ, parent);
        }
    }

    // Expression which tests a multi-constraint group.
    // Currently this is just an AND-connected list of checks but it can be extended with new features.
    internal class StatusConstraintGroupExpression : Expression
    {
        // If set, the set is unconditionaly false.
        public bool AlwaysFalse = false;

        /// <summary>
        /// Tests joined with &amp;&amp; when emitted; nested empty groups are never stored here.
        /// </summary>
        List<Expression> items = new List<Expression>();

        public StatusConstraintGroupExpression(StructureNode parent) : base(PinDataType.BoolType, parent)
        {
        }

        public bool IsEmpty => items.Count == 0;

        public void AddItem(Expression expression)
        {
            // Null items are ignored, and only bool expressions are accepted.
            if (expression == null)
            {
                return;
            }
            if (expression.Type != PinDataType.BoolType)
            {
                throw new CodeGenException(
                    $"Expression of type \"{expression.Type}\" cannot be used as an item in status constraint test group.");
            }
            // A nested group passes its always-false state up, and an empty nested group is
            // dropped, since its "true" adds nothing to an && chain.
            if (expression is StatusConstraintGroupExpression group)
            {
                // This is for code optimizations. Don't inline empty constraints.
                if (group.AlwaysFalse)
                {
                    AlwaysFalse = true;
                }
                if (group.IsEmpty)
                {
                    return;
                }
            }
            items.Add(expression);
        }

        public override void AddConsumer(StructureNode node)
        {
            foreach (var item in items)
            {
                item.AddConsumer(node);
            }
            base.AddConsumer(node);
        }

        public override string EmitExpression()
        {
            // Always-false wins over every item, and no items at all means no condition. Example:
            // items a, b and c emit "a && b && c".
            if (AlwaysFalse)
            {
                return @"false";
            }
            if (items.Count == 0)
            {
                return @"true";
            }
            if (items.Count == 1)
            {
                return items[0].EmitExpression();
            }

            var sb = new System.Text.StringBuilder();
            sb.Append(items[0].EmitExpression());
            for (int i = 1; i < items.Count; i++)
            {
                sb.Append(" && ");
                sb.Append(items[i].EmitExpression());
            }

            return sb.ToString();
        }
    }

    // Std::isnan check which is true if float value is not NaN.
    internal class StatusIsNotNanExpression : Expression
    {
        Expression arg;

        public StatusIsNotNanExpression(Expression arg, StructureNode parent) : base(PinDataType.BoolType, parent)
        {
            // Registers the consumer on parent at construction and adds the non-public <cmath>
            // include for std::isnan.
            this.arg = arg;
            arg.AddConsumer(parent);
            parent.GetModuleScope().AddIncludeHeder("<cmath>", false);
        }

        public override void AddConsumer(StructureNode node)
        {
            arg.AddConsumer(node);
            base.AddConsumer(node);
        }

        public override string EmitExpression()
        {
            return $"!std::isnan({arg.EmitExpression()})";
        }
    }

    // Special Source expression for StatusArrayAggregationExpression.
    internal class StatusArrayAggregationIndexer : Expression
    {
        /// <summary>
        /// Its type is the array element type, so constraint tests built on it type-check against
        /// the element literals.
        /// </summary>
        public StatusArrayAggregationIndexer(PinDataType type, StructureNode parent) : base(type, parent)
        {
        }

        public override string EmitExpression()
        {
            return "item"; // Magic name of std::all_of lambda arg.
        }
    }

    // Aggregation of an array using "std::all_of" with a constraint expression as predicate.
    internal class StatusArrayAggregationExpression : Expression
    {
        Expression source;
        Expression argument;
        Expression indexer;

        public StatusArrayAggregationExpression(Expression source, Expression arg, Expression indexer, StructureNode parent)
            : base(PinDataType.BoolType, parent)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (arg == null)
            {
                throw new ArgumentNullException("arg");
            }
            if (indexer == null)
            {
                throw new ArgumentNullException("indexer");
            }
            // The source must be a non-nillable array; nillable arrays are unwrapped by the
            // not-nil handling in CreateAccessExpression first.
            if (!source.Type.IsArray || source.Type.IsNillable)
            {
                throw new CodeGenException(
                    $"Expression of type \"{source.Type}\" cannot be used as an array aggregation source.");
            }
            if (arg.Type != PinDataType.BoolType)
            {
                throw new CodeGenException(
                    $"Expression of type \"{arg.Type}\" cannot be used as an array aggregation argument.");
            }
            this.source = source;
            argument = arg;
            this.indexer = indexer;
            // Adds the non-public <algorithm> include that std::all_of needs.
            parent.GetModuleScope().AddIncludeHeder("<algorithm>", false);
        }

        public override string EmitExpression()
        {
            // Emits std::all_of over Begin() and End() with a capture-free lambda that takes each
            // element by const reference under the indexer's name and returns the predicate; the
            // source expression text is emitted twice.
            return $"std::all_of({source.EmitExpression()}.Begin(), {source.EmitExpression()}.End(), []({TypesTranslator.GetCppConstRefTypeName(indexer.Type, false)} {indexer.EmitExpression()}){{ return {argument.EmitExpression()}; }})";
        }
    }
}
