using System;
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents the state of a code generation process for the specified scope.
    /// </summary>
    internal sealed class ConnectionsState
    {
        /// <summary>
        /// Enclosing scope. Lookups for connections and output assignments fall back to it when
        /// this scope has no entry, so nested scopes see outer definitions but not the other way
        /// round.
        /// </summary>
        private ConnectionsState parent;
        /// <summary>
        /// Holds only the connections defined in this scope. Entries that live in a parent are not
        /// copied here.
        /// </summary>
        private Dictionary<Connection, Expression> map = new Dictionary<Connection, Expression>();
        private ModuleNode module;
        private MacroState stateContainer;
        private MacroState cacheContainer;
        private InplaceMap inplaceMap;
        /// <summary>
        /// Created lazily on the first SetOutputAssignment, so it stays null in scopes that never
        /// assign an output. Readers must allow for null.
        /// </summary>
        private Dictionary<OutputPort, Expression> outputsAssignments;

        /// <summary>
        /// Creates an instance of program state.
        /// </summary>
        /// <param name="module">Root module of the program.</param>
        public ConnectionsState(ModuleNode module)
        {
            // A root scope has no parent, so lookups end here. FunctionState, CachingState and
            // InplaceMap throw on it until a child scope supplies them.
            parent = null;
            this.module = module;
            stateContainer = null;
            cacheContainer = null;
            inplaceMap = null;
        }

        /// <summary>
        /// Creates an instance of program state.
        /// </summary>
        /// <param name="parent">Parent scope of the new program state.</param>
        /// <exception cref="System.ArgumentNullException">Value of <paramref name="parent"/> is null.</exception>
        public ConnectionsState(ConnectionsState parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            // A child scope inherits the module, the state containers and the in-place map by
            // reference, so every nested scope shares the same instances as its parent.
            this.parent = parent;
            this.module = parent.module;
            this.stateContainer = parent.stateContainer;
            this.cacheContainer = parent.cacheContainer;
            this.inplaceMap = parent.inplaceMap;
        }

        /// <summary>
        /// Creates an instance of program state.
        /// </summary>
        /// <param name="parent">Parent scope of the new program state.</param>
        /// <param name="state">Function state container filter for the functions body.</param>
        /// <param name="cache">Caching program state container filter for the functions body.</param>
        /// <exception cref="System.ArgumentNullException">Value of <paramref name="parent"/> is null.</exception>
        public ConnectionsState(ConnectionsState parent, MacroState state, MacroState cache)
            : this(parent)
        {
            // Only the function state is required here. A null cache is accepted and only causes
            // CachingState to throw when it is read.
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }

            this.stateContainer = state;
            this.cacheContainer = cache;
        }

        /// <summary>
        /// Creates an instance of program state.
        /// </summary>
        /// <param name="parent">Parent scope of the new program state.</param>
        /// <param name="state">Function state container filter for the functions body.</param>
        /// <param name="cache">Caching program state container filter for the functions body.</param>
        /// <param name="inplaceMap">In-place processing map.</param>
        public ConnectionsState(ConnectionsState parent, MacroState state, MacroState cache, InplaceMap inplaceMap)
            : this(parent)
        {
            // Unlike the three-argument constructor, nulls are accepted here and override the
            // values inherited from the parent. Reading a null through its property throws.
            this.stateContainer = state;
            this.cacheContainer = cache;
            this.inplaceMap = inplaceMap;
        }

        /// <summary>
        /// Gets function state container of current scope tree.
        /// </summary>
        public MacroState FunctionState
        {
            get
            {
                if (stateContainer == null)
                {
                    throw new InvalidOperationException("Accessing function state from an invalid context.");
                }

                return stateContainer;
            }
        }

        /// <summary>
        /// Gets caching program state container of current scope.
        /// </summary>
        public MacroState CachingState
        {
            get
            {
                if (cacheContainer == null)
                {
                    throw new InvalidOperationException("Accessing function state from an invalid context.");
                }

                return cacheContainer;
            }
        }

        //Connection map.
        /// <summary>
        /// Adds connection output to the map.
        /// </summary>
        /// <param name="connection">Connection to add.</param>
        /// <param name="variable">Code tree node that generates content of the variable.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="connection"/> or <paramref name="variable"/> is null.</exception>
        /// <exception cref="CodeGen.CodeGenException">Specified connection is already defined in the map.</exception>
        public void AddConnection(Connection connection, Expression variable)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (variable == null)
            {
                throw new ArgumentNullException(nameof(variable));
            }

            // A broken connection has no valid source, so it is rejected before it can be stored
            // as a data source.
            if (connection.IsBroken)
            {
                throw new CodeGenException("Broken connection encountered.");
            }

            // Each connection may have only one data source per scope. A duplicate is an error
            // here; OverrideConnection is the path that replaces an entry.
            if (map.ContainsKey(connection))
            {
                throw new CodeGenException(string.Format(
                    "Data source for the connection \"{0} -> {1}\" is already defined in the current scope.",
                    connection.SourcePort.FullLocationDescription, connection.DestinationPort.FullLocationDescription));
            }

            map.Add(connection, variable);
        }

        /// <summary>
        /// Adds connection output to the map.
        /// Override an already existing connection.
        /// </summary>
        /// <param name="connection">Connection to add.</param>
        /// <param name="variable">Code tree node that generates content of the variable.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="connection"/> or <paramref name="variable"/> is null.</exception>
        /// <exception cref="CodeGenException">Specified connection is already defined in the map.</exception>
        public void OverrideConnection(Connection connection, Expression variable)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            if (variable == null)
            {
                throw new ArgumentNullException(nameof(variable));
            }

            if (connection.IsBroken)
            {
                throw new CodeGenException("Broken connection encountered.");
            }

            // Replaces or adds silently, and only in this scope. An entry for the same connection
            // in a parent scope is left untouched and is shadowed.
            map[connection] = variable;
        }

        /// <summary>
        /// Gets code tree node for the specified connection.
        /// </summary>
        /// <param name="connection">Connection to find a data source for.</param>
        /// <returns>Code tree node generating data for the given connection or null if connection is not defined.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="connection"/> is null.</exception>
        public Expression TryGetConnection(Connection connection)
        {
            Expression item;
            // Searches the nearest scope first and then walks outward, so an inner definition
            // shadows an outer one for the same connection.
            if (!map.TryGetValue(connection, out item))
            {
                if (parent != null)
                {
                    return parent.TryGetConnection(connection);
                }
                else
                {
                    return null;
                }
            }

            return item;
        }

        /// <summary>
        /// Gets code tree node for the specified connection.
        /// </summary>
        /// <param name="connection">Connection to find a data source for.</param>
        /// <returns>Code tree node generating data for the given connection.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="connection"/> is null.</exception>
        /// <exception cref="CodeGen.CodeGenException">Specified connection is not defined.</exception>
        public Expression GetConnection(Connection connection)
        {
            Expression item = this.TryGetConnection(connection);
            if (item == null)
            {
                // Gives a more specific message when the source module is excluded from C++
                // generation, since that is a common reason a connection has no data source.
                if (connection.SourcePort.ParentModule != null &&
                    connection.SourcePort.ParentModule.ExcludeFromGeneratedCode)
                {
                    throw new CodeGenException(
                        $"Unable to generate the connection \"{connection.FullLocationDescription}\". " +
                        $"The connections source parent module \"{connection.SourcePort.ParentModule.Name}\" is excluded from the C++ code generation.");
                }
                else
                {
                    throw new CodeGenException(string.Format("Data source for the connection \"{0}\" is not defined.",
                        connection.FullLocationDescription));
                }
            }

            return item;
        }

        /// <summary>
        /// Removes the specified connection from the map.
        /// </summary>
        /// <param name="connection">Connection to be removed from the map.</param>
        /// <returns>True if the connection was contained. False otherwise.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="connection"/> is null.</exception>
        public bool RemoveConnection(Connection connection)
        {
            // Removes only from this scope. A definition held by a parent stays in place.
            return map.Remove(connection);
        }

        /// <summary>
        /// Removes the specified connection from the map if present and returns 
        /// data source associated with the given connection. 
        /// </summary>
        /// <param name="connection">Connection to be removed from the map if present.</param>
        /// <returns>Data source associated with the given connection.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="connection"/> is null.</exception>
        /// <exception cref="CodeGen.CodeGenException">Specified connection is not defined.</exception>
        public Expression FinishConnection(Connection connection)
        {
            // Delegates to the scope that actually owns the entry, so the removal happens there
            // and not in the current scope, where it would be a no-op.
            if (!map.ContainsKey(connection) && parent != null)
            {
                return parent.FinishConnection(connection);
            }

            // In the root scope, or when the entry is local, GetConnection throws if the
            // connection is undefined, so nothing is removed in that case.
            Expression result = this.GetConnection(connection);
            this.RemoveConnection(connection);
            return result;
        }

        /// <summary>
        /// Moves all connections to parent connection map.
        /// </summary>
        public void MoveAllToParent()
        {
            if (parent == null)
            {
                throw new CodeGenException("Parent scope for the connection map is not available.");
            }

            foreach (var item in map)
            {
                // Goes through AddConnection, so a connection already defined in the parent throws
                // partway through the loop. Entries moved before that point remain in the parent
                // and the local map is not cleared.
                parent.AddConnection(item.Key, item.Value);
            }

            map.Clear();
        }

        //Output port map.
        /// <summary>
        /// Sets output assignment for the specified output.
        /// </summary>
        /// <param name="output">Output to set.</param>
        /// <param name="variable">Variable code emitter.</param>
        /// <exception cref="System.ArgumentNullException">One of the arguments is null value.</exception>
        /// <exception cref="CodeGen.CodeGenException">Output is already assigned or is invalid.</exception>
        public void SetOutputAssignment(OutputPort output, Expression variable)
        {
            if (output == null)
            {
                throw new ArgumentNullException(nameof(output));
            }

            if (variable == null)
            {
                throw new ArgumentNullException(nameof(variable));
            }

            if (!variable.IsAssignable)
            {
                throw new CodeGenException(string.Format(
                    "Attempt to use a nonassignable variable as the output destination for the \"{0}\" output.",
                    output.FullLocationDescription));
            }

            if (outputsAssignments == null)
            {
                outputsAssignments = new Dictionary<OutputPort, Expression>();
            }

            // Follows the in-place chain. An output processed in place shares its variable with
            // the output that feeds its in-place input, so the same variable is assigned to each
            // output up the chain until the sibling input is missing or unconnected.
            while (true)
            {
                if (!output.IsValid)
                {
                    throw new CodeGenException(string.Format(
                        "Attempt to assign a variable to an invalid output \"{0}\".", output.FullLocationDescription));
                }

                // Also catches an output that is reached twice along the in-place chain, so a
                // cycle ends in an exception rather than an endless loop.
                if (outputsAssignments.ContainsKey(output))
                {
                    throw new CodeGenException(string.Format(
                        "Output assignment for the output \"{0}\" is already set in the current scope.",
                        output.FullLocationDescription));
                }

                outputsAssignments.Add(output, variable);

                // Reading InplaceMap throws when this scope has no in-place map, and that happens
                // only after the first output has already been added.
                InputPort inplaceSibling = this.InplaceMap.FindInplaceSibling(output);
                if (inplaceSibling == null || !inplaceSibling.IsConnected)
                {
                    break;
                }

                output = inplaceSibling.Connection.SourcePort;
            }
        }

        /// <summary>
        /// Tries to get output assignment for the specified output.
        /// </summary>
        /// <param name="output">Output to find.</param>
        /// <returns> Variable assigned to the output or null if output assignment was not found.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="output"/> is null.</exception>
        public Expression TryGetOutputAssignment(OutputPort output)
        {
            if (output == null)
            {
                throw new ArgumentNullException(nameof(output));
            }

            Expression assignment;
            // Searches outward through the parent scopes just like connection lookup, with the
            // nearest assignment taking precedence.
            if (outputsAssignments != null && outputsAssignments.TryGetValue(output, out assignment))
            {
                return assignment;
            }

            if (parent != null)
            {
                return parent.TryGetOutputAssignment(output);
            }

            return null;
        }

        //Constants
        /// <summary>
        /// Creates a constant variable for the specified data or gets an already instantiated one.
        /// </summary>
        /// <param name="data">Constant data value.</param>
        /// <param name="hash">Special hash string for dynamically allocated data.</param>
        /// <returns>A constant variable holding the specified data.</returns>
        /// <exception cref="System.ArgumentNullException">Value of <paramref name="data"/> is null.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="data"/> object type is unsupported.</exception>
        public Expression CreateConst(Amr.Data data, string hash = null)
        {
            // Constants are pooled per root module, so every scope shares one container and an
            // identical constant is created once.
            return module.ConstsContainer.CreateConst(data, hash);
        }

        //Local variables and temporal values.
        /// <summary>
        /// Creates a helper variable for the generated program state.
        /// </summary>
        /// <param name="type">Variable type.</param>
        /// <param name="baseName">Base name for the variable.</param>
        /// <param name="parent">Scope of the variable.</param>
        /// <returns>A variable object.</returns>
        /// <exception cref="System.ArgumentException">Parameter <paramref name="type"/> contains bad value.</exception>
        /// <exception cref="System.ArgumentNullException">Parameter <paramref name="parent"/> contains bad value.</exception>
        /// <exception cref="CodeGen.CodeGenException">There are problems with <see cref="CachingState"/> and specified scope.</exception>
        public VariableBase CreateHelperVariable(PinDataType type, string baseName, CodeNode parent)
        {
            if (type == null || !type.IsValid || type.IsGeneric)
            {
                throw new ArgumentException("Bad type description for a new helper variable.", nameof(type));
            }

            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            // With persistent dynamic objects enabled, dynamic-memory types become program
            // variables in the caching state rather than locals. The requested scope must then sit
            // inside the caching state's scope.
            if (module.Settings.UsePersistantDynamicObjects && TypesConversion.IsTypeWithDynamicMemory(type))
            {
                // Reading CachingState throws when the scope has no cache container, so this path
                // needs a state created with a non-null cache.
                if (!parent.IsChildOf(CachingState.ParentScope))
                {
                    throw new CodeGenException("Scopes mismatch when creating a new helper variable.");
                }

                return CachingState.AddProgramVariable(type, baseName);
            }
            else
            {
                // The local variable registers its own declaration with the enclosing block when
                // it is constructed.
                return new LocalVariable(type, baseName, parent);
            }
        }

        /// <summary>
        /// Creates a helper variable for the generated program state.
        /// </summary>
        /// <param name="type">Variable type.</param>
        /// <param name="parent">Scope of the variable.</param>
        /// <returns>A variable object.</returns>
        /// <exception cref="System.ArgumentException">Parameter <paramref name="type"/> contains bad value.</exception>
        /// <exception cref="System.ArgumentNullException">Parameter <paramref name="parent"/> contains bad value.</exception>
        /// <exception cref="CodeGen.CodeGenException">There are problems with <see cref="CachingState"/> and specified scope.</exception>
        public VariableBase CreateHelperVariable(PinDataType type, CodeNode parent)
        {
            return CreateHelperVariable(type, null, parent);
        }

        /// <summary>
        /// Gets an in-place processing map for the current scope.
        /// </summary>
        public InplaceMap InplaceMap
        {
            get
            {
                if (inplaceMap == null)
                {
                    throw new InvalidOperationException("Accessing in-place processing map in an invalid context.");
                }

                return inplaceMap;
            }
        }
    }
}
