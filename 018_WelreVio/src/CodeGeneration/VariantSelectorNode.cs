/*
 * Generates the branch of a variant macro that runs one body by comparing a fork value with each
 * variant's label. AddVariant collects labelled variants in order, plus at most one default.
 * ProcessConnections must run before Emit: it resolves the fork variable from the enclosing
 * function's inputs or registers, registers connections from the port whose nullability is
 * dropped, builds label constants, and processes each body in its own child ConnectionsState. Emit
 * writes a plain if/else for a two-way boolean fork, or else an if/else-if chain ending in the
 * default body or a runtime throw.
 */
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a condition checking expression generator.
    /// </summary>
    internal class VariantSelectorNode : CodeNode
    {
        /// <summary>Represents a single <see cref="MacrofilterVariant"/> processing node.</summary>
        private class VariantItem
        {
            /// <summary>
            /// Creates a variant item node.
            /// </summary>
            public VariantItem(MacrofilterVariant variant, BlockNode body)
            {
                // Label starts as null and is filled with a constant during ProcessConnections;
                // Emit throws if it is still missing.
                this.Variant = variant;
                this.Body = body;
                this.Label = null;
            }

            public MacrofilterVariant Variant;
            public BlockNode Body;
            public Expression Label;
        }

        /// <summary>
        /// Non-default variants in the order they were added, which is also the order of the
        /// emitted if/else-if chain.
        /// </summary>
        private List<VariantItem> variants = new List<VariantItem>();
        private VariantItem defaultVariant;
        /// <summary>
        /// Set by ProcessConnections; Emit refuses to run without it.
        /// </summary>
        private Expression forkVariable;

        /// <summary>
        /// Creates a new instance of condition switch.
        /// </summary>
        /// <param name="parent">Parent node.</param>
        public VariantSelectorNode(StructureNode parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets all child code nodes.
        /// </summary>
        public override IEnumerable<CodeNode> Children
        {
            // Non-default bodies are yielded first and the default body last, which matches the
            // emit order.
            get
            {
                foreach (VariantItem item in variants)
                {
                    yield return item.Body;
                }

                if (defaultVariant != null)
                {
                    yield return defaultVariant.Body;
                }
            }
        }

        /// <summary>
        /// Processes input connections (both defined by inputs and local definitions).
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            IForkablePort forkPort = GetFunctionScope().Macro.Fork;
            if (forkPort == null)
            {
                throw new CodeGenException(
                    $"Invalid macro structure state. Variant macro \"{GetFunctionScope().Macro.FullLocationDescription}\" does not contain a fork port.");
            }

            // Only input and register fork ports assign forkVariable; other kinds match no case
            // and reach the null check below.
            switch (forkPort)
            {
                case MacrofilterInput input:
                    forkVariable = GetFunctionScope().Inputs[input];

                    // We assume that dropping of the nullability of variant selector inputs
                    // is equivalent to dropping of nullability of all its outbound connections.
                    if (input.PortWithDroppedNullability != null && input.PortWithDroppedNullability.IsConnected)
                    {
                        // One NillableVariableGet is shared by every outgoing connection. It is
                        // registered in this outer state, so the variant bodies' child states find
                        // it through their parent lookup.
                        NillableVariableGet nillableFork = new NillableVariableGet(forkVariable, this);
                        foreach (var connection in input.PortWithDroppedNullability.Connections)
                        {
                            state.AddConnection(connection, nillableFork);
                        }
                    }

                    break;
                case MacrofilterRegister register:
                    forkVariable = GetFunctionScope().Registers[register];

                    if (register.StartPort.PortWithDroppedNullability != null &&
                        register.StartPort.PortWithDroppedNullability.IsConnected)
                    {
                        NillableVariableGet variableGetNode = new NillableVariableGet(forkVariable, this);
                        foreach (var connection in register.StartPort.PortWithDroppedNullability.Connections)
                        {
                            state.AddConnection(connection, variableGetNode);
                        }
                    }

                    break;
            }

            if (forkVariable == null)
            {
                throw new CodeGenException("Unable to determine variable associated with macrofilter fork input.");
            }

            // Make sure that fork variable is declared before switch expression.
            if (variants.Count > 0)
            {
                // Registering this node as a consumer can move a local variable's declaration up
                // to a block that encloses the switch.
                forkVariable.AddConsumer(this);
            }

            // Generate const data items, instances variants, etc...
            foreach (VariantItem variant in variants)
            {
                try
                {
                    // The label text is converted with the fork variable's type. Any failure is
                    // rethrown with the variant's location and the original exception kept as the
                    // inner one.
                    Amr.Data amrValue = variant.Variant.Label.GetAmrValue(forkVariable.Type);
                    variant.Label = state.CreateConst(amrValue);
                }
                catch (System.Exception e)
                {
                    throw new CodeGenException($"Unable to create const data for macrofilter variant label in variant \"{variant.Variant.FullLocationDescription}\". {e.Message}", e);
                }

                // Each body gets its own child state, so connections defined in one variant do not
                // clash with another's. Lookups still fall back to the outer state.
                ConnectionsState cstate = new ConnectionsState(state);
                variant.Body.ProcessConnections(cstate);
            }

            if (defaultVariant != null)
            {
                ConnectionsState cstate = new ConnectionsState(state);
                defaultVariant.Body.ProcessConnections(cstate);
            }
        }

        /// <summary>
        /// Adds a possible switch variant.
        /// </summary>
        public void AddVariant(MacrofilterVariant variant, BlockNode body)
        {
            if (variant == null)
            {
                throw new System.ArgumentNullException(nameof(variant));
            }

            if (body == null)
            {
                throw new System.ArgumentNullException(nameof(body));
            }

            // The default variant is found by its label, and a second default throws.
            if (variant.Label.IsDefault)
            {
                if (defaultVariant != null)
                {
                    throw new CodeGenException(
                        $"Multiple default variants found in macrofilter \"{variant.ParentMacro.FullLocationDescription}\".");
                }

                defaultVariant = new VariantItem(variant, body);
            }
            else
            {
                variants.Add(new VariantItem(variant, body));
            }
        }

        /// <summary>
        /// Generates code for the node.
        /// </summary>
        public override void Emit(CodeBuilder code)
        {
            if (forkVariable == null)
            {
                throw new CodeGenException("Unable to emit variant selector code. Fork variable is not available.");
            }

            // Determine if emitting a simple if-else construct.
            if (forkVariable.Type == PinDataType.BoolType && (variants.Count + ((defaultVariant != null) ? 1 : 0) == 2))
            {
                // True and False labels match regardless of case. The false branch is the default
                // if there is one. Example: labels True and False give if/else, but two True
                // labels leave falseVariant null and fall through to the chain.
                VariantItem trueVariant = variants.FirstOrDefault(v => string.Equals(v.Variant.Label.Value, bool.TrueString, System.StringComparison.OrdinalIgnoreCase));
                VariantItem falseVariant = defaultVariant ?? variants.FirstOrDefault(v => string.Equals(v.Variant.Label.Value, bool.FalseString, System.StringComparison.OrdinalIgnoreCase));
                if (trueVariant != null && falseVariant != null && !ReferenceEquals(trueVariant, falseVariant))
                {
                    code.AppendCodeLine(CodeClass.Structuring, "if ({0})", forkVariable.EmitExpression());
                    trueVariant.Body.Emit(code);
                    code.AppendCodeLine(CodeClass.Structuring, "else");
                    falseVariant.Body.Emit(code);
                    return;
                }
            }

            // Example with labels 1 and 2 and no default: "if (x == c1)", "else if (x == c2)",
            // then "else" with a throw block.
            for (int i = 0; i < variants.Count; i++)
            {
                if (variants[i].Label == null)
                {
                    throw new CodeGenException("Unable to emit variant selector code. Variant label constant is not generated.");
                }

                code.AppendCodeLine(
                    CodeClass.Structuring,
                    "{0} ({1} == {2})",
                    i == 0 ? "if" : "else if",
                    forkVariable.EmitExpression(),
                    variants[i].Label.EmitExpression());
                variants[i].Body.Emit(code);
            }

            // With no labelled variants, no else is written, so a default body is emitted on its
            // own and a missing default leaves only the throw block.
            if (variants.Count > 0)
            {
                code.AppendCodeLine(CodeClass.Structuring, "else");
            }

            if (defaultVariant != null)
            {
                defaultVariant.Body.Emit(code);
            }
            else
            {
                code.AppendCodeLine(CodeClass.Structuring, "{");
                code.AddIndent();
                // Quotes are escaped because the message is placed inside a C++ string literal.
                string message =
                    $"Unsupported fork value encountered in variantable macro function \\\"{GetFunctionScope().Macro.Name}\\\".";
                code.AppendCodeLine(CodeClass.Normal, "throw atl::RuntimeError(\"{0}\");", message);
                code.RemoveIndent();
                code.AppendCodeLine(CodeClass.Structuring, "}");
            }
        }
    }
}
