using System;
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Conditional block node declares nillable variables for filter instance outputs that denote conditional mode, adds connections among instances in network,
	/// wraps conditional inputs with nillable variable get wrapper and generates code.
	/// </summary>
	internal class ConditionalBlockNode : CodeNode, IFunctionalBlockNode
	{
		private readonly BlockNode mainBody;
		private readonly BlockNode nilBody;
		/// <summary>
		/// Outputs whose values decide whether the block runs; connections from them become the
		/// block's condition inputs.
		/// </summary>
		private readonly List<OutputPort> conditionalSources;
		private readonly List<Connection> inputConnections = new List<Connection>();
		private readonly List<Connection> outputWrappedConnections = new List<Connection>();
		private readonly List<Connection> outputNormalConnections = new List<Connection>();
		/// <summary>
		/// Holds the type each connected output of an added instance had at the time it was added;
		/// it is used later to type helper variables.
		/// </summary>
		private readonly Dictionary<OutputPort, PinDataType> outputTypes = new Dictionary<OutputPort, PinDataType>();
		private readonly List<VariableInterception> conditionalInputs = new List<VariableInterception>();

		public ConditionalBlockNode( IEnumerable<OutputPort> conditionalSources, CodeNode parent )
			: base( parent )
		{
			mainBody = new BlockNode( this );
			nilBody = new BlockNode( this );
			this.conditionalSources = new List<OutputPort>( conditionalSources );
		}

		/// <summary>
		/// Handles every analysed instance containing conditional filter and updates node's collections.
		/// </summary>
		/// <param name="instance">The conditional filter to process.</param>
		public void ProcessNextAddedInstance( InstanceAnalyser instance )
		{
			// add new entries for conditional filter outputs in the outputTypes dictionary
			// thanks to this they are wrapped in nobs with nil type instead of their default types
			foreach( FilterInstanceOutput o in instance.Instance.Outputs )
			{
				if( o.IsConnected )
				{
					// Add throws on a duplicate key, so each instance must be processed only once.
					outputTypes.Add( o, instance.GetCurrentOutputType( o ) );
				}
			}

			// if input of instance is connected to a conditional output of one of previously processed instances
			// and thus was already wrapped in a nobg, dont rewrap it, but reset conditional status
			// else if input of instance is connected to a wrapped conditional output of one of the previously processed instances
			// dont rewrap it and reset conditional status
			foreach( Connection c in instance.ConditionalInputs )
			{
				// An input fed straight from a condition source is read inside the block through a
				// Get wrapper, so it no longer counts as conditional.
				if( conditionalSources.Contains( c.SourcePort ) )
				{
					inputConnections.Add( c );
					instance.ResetInputConditionalState( c );
				}
				else if( outputWrappedConnections.Contains( c ) )
				{
					instance.ResetInputConditionalState( c );
				}
			}

			// remove connections to this instance's inputs from two collections of this node's connections
			Predicate<Connection> predicate = con =>
			                                  {
				                                  FilterInstanceInput i = con.DestinationPort as FilterInstanceInput;
				                                  return i != null && i.ParentFilter == instance.Instance;
			                                  };
			// This instance's own inputs become internal to the block, so the earlier instances'
			// connections into it no longer leave the block.
			outputWrappedConnections.RemoveAll( predicate );
			outputNormalConnections.RemoveAll( predicate );

			// if instance is not any longer in conditional mode, add all outputs that were considered conditional to the wrapped output connections collection
			if( !instance.IsConditionalMode )
			{
				// The instance finished in non-conditional mode, so its conditional outputs are
				// handled as values produced inside the block.
				outputWrappedConnections.AddRange( instance.ConditionalOutputConnections );
				instance.ResetOutputsConditionalState();
			}

			// add instance outputs connections to
			// appropriate collections based on whether the connection was simple or conditional
			foreach( FilterInstanceOutput output in instance.Instance.Outputs )
			{
				if( output.IsConnected )
				{
					foreach( Connection c in output.Connections )
					{
						// Each connection is in at most one of the two output lists.
						if( !outputWrappedConnections.Contains( c ) )
						{
							outputNormalConnections.Add( c );
						}
					}
				}
			}
		}

		/// <value>Returns a reference to the main conditional execution branch body node.</value>
		public BlockNode MainBody
		{
			get { return mainBody; }
		}

		/// <value>Returns a reference to the empty conditional execution branch body node.</value>
		public BlockNode NilBody
		{
			get { return nilBody; }
		}

		/// <inheritdoc />
		public override IEnumerable<CodeNode> Children
		{
			get
			{
				yield return mainBody;
				yield return nilBody;
			}
		}

		/// <inheritdoc />
		public override void ProcessConnections( ConnectionsState state )
		{
			// A child state, so connections rebound for the main body stay local to it.
			ConnectionsState nextState = new ConnectionsState( state );

			// each conditional input source must have a wrapper
			Dictionary<InputPort, VariableInterception> inputSourceWrappers = new Dictionary<InputPort, VariableInterception>();

			// each conditional output source must have a variable representing it
			Dictionary<OutputPort, VariableInterception> outputSourceWrappers = new Dictionary<OutputPort, VariableInterception>();

			foreach( Connection con in inputConnections )
			{
				// get variable for connected condition output source and wrap it
				Expression source = state.FinishConnection( con );
				if( !source.Type.IsNillable )
				{
					throw new CodeGenException( string.Format( "Data type error for conditional block functional variable. Variable type of connection \"{0} -> {1}\" is not nillable.",
					                                           con.SourcePort.FullLocationDescription,
					                                           con.DestinationPort.FullLocationDescription ) );
				}
				// Sources are shared: two inputs read from the same variable use one wrapper, and
				// that source appears once in the if condition.
				VariableInterception wrapper = conditionalInputs.Find( item => item.Source == source );
				if( wrapper == null )
				{
					wrapper = new VariableInterception {
					                                   	Source = source,
					                                   	Wrapper = new NillableVariableGet( source, this )
					                                   };
					conditionalInputs.Add( wrapper );
					// Registered once per distinct source, not once per connection.
					source.AddConsumer( this );
				}

				// add wrapper as connection source
				inputSourceWrappers.Add( con.DestinationPort, wrapper );
				nextState.AddConnection( con, wrapper.Wrapper );
			}

			// not optional output source do not need to be wrapped
			// for optional output sources wrapped by conditional block assign simple variable,
			// because it might be needed outside for some wrapped outputs and will have it's
			// value assigned inside main branch of the conditional block
			List<Expression> variablesToBeRemoved = new List<Expression>();
			List<Expression> variablesToBeAssignedNil = new List<Expression>();
			foreach( Connection con in outputWrappedConnections )
			{
				OutputPort source = con.SourcePort;
				if( !outputSourceWrappers.ContainsKey( source ) )
				{
					// find inplace sibling
					VariableInterception wrapper = null;
					{
						// Follows the in-place chain back through connected inputs until it
						// reaches one of this block's wrapped condition inputs; that input's
						// variable then stores the output.
						InputPort source2 = state.InplaceMap.FindInplaceSibling( source );
						while( source2 != null )
						{
							VariableInterception value;
							if( inputSourceWrappers.TryGetValue( source2, out value ) )
							{
								wrapper = value;
								// With several conditions, the reused condition variable is set to
								// nil in the else branch as well.
								if( conditionalInputs.Count > 1 )
								{
									// assign to non nil because multiple input connections are checked
									// for non null state to activate this branch
									variablesToBeRemoved.Add( wrapper.Source );
								}
								break;
							}
							source2 = source2.IsConnected ? state.InplaceMap.FindInplaceSibling( source2.Connection.SourcePort ) : null;
						}
					}

					// no inplace sibling connection, create a variable
					if( wrapper == null )
					{
						Expression src = state.TryGetOutputAssignment( source );
						if( src == null )
						{
							// No predefined variable exists, so a helper of the output's recorded
							// type is created in this node's scope.
							src = state.CreateHelperVariable( outputTypes[source], this );
						}
						wrapper = new VariableInterception {
						                                   	Source = src,
						                                   	Wrapper = new NillableVariableGet( src, mainBody )
						                                   };
						// A new variable must be marked non-nil at the start of the main body and
						// set to nil in the else branch.
						variablesToBeAssignedNil.Add( src );
						variablesToBeRemoved.Add( src );
					}

					// if wrapper variable needs a cast
					// it is generated as cast in connections to wrapper
					if( !TypesConversion.AreTypesSameTypedefs( wrapper.Source.Type, outputTypes[source] ) )
					{
						throw new CodeGenException( string.Format( "Variable type error. Invalid type of predefined variable for data source output \"{0}\".", source.FullLocationDescription ) );
					}

					outputSourceWrappers.Add( source, wrapper );
					nextState.SetOutputAssignment( source, wrapper.Wrapper );
				}
			}

			// Child nodes must be processed before the outputs can be read; until then nextState
			// holds only the wrappers.
			mainBody.ProcessConnections( nextState );

			// remove left-overlap local input sources from state
			foreach( Connection con in inputConnections )
			{
				nextState.RemoveConnection( con );
			}

			// assigns main-block-local outputs to respective condition block outside wrappers
			bool emittedWhitespace = false;
			foreach( Connection con in outputWrappedConnections )
			{
				OutputPort source = con.SourcePort;
				Expression conditionalSourceVariable = nextState.GetConnection( con );
				VariableInterception wrapper = outputSourceWrappers[source];

				// The body bound the output to a different expression, so that value is copied
				// into the outer variable at the end of the body; its separate AssignNonNil is
				// then unneeded.
				if( conditionalSourceVariable != wrapper.Wrapper && wrapper.Wrapper != null )
				{
					// assign conditional expression to helper variable following wrapper assignment in the conditional branch
					wrapper.Wrapper = null;
					variablesToBeAssignedNil.Remove( wrapper.Source );
					if( !emittedWhitespace )
					{
						emittedWhitespace = true;
						mainBody.AppendNode( new StructuringWhitespaceNode( mainBody ) );
					}
					mainBody.AppendNode( new VariableAssignmentNode( conditionalSourceVariable, wrapper.Source, mainBody ) );
				}

				// set the output variable as inplace sibling
				nextState.RemoveConnection( con );
				// Rebinds the connection in the enclosing state, so code after the block reads the
				// nillable outer variable instead of the body-local value.
				state.AddConnection( con, wrapper.Source );
			}

			// if output is optional, prepend assignment of nil - even if a source or destination port is not connected
			foreach( Connection con in outputNormalConnections )
			{
				Expression src = nextState.GetConnection( con );
				// A value that cannot be assigned to, such as a literal, cannot be set to nil in
				// the else branch, so it is copied into a variable first.
				if( !src.IsAssignable )
				{
					OutputPort so = con.SourcePort;
					VariableInterception wrapper;
					if( outputSourceWrappers.TryGetValue( so, out wrapper ) )
					{
						src = wrapper.Source;
					}
					else
					{
						// try to find a predefined variable
						Expression source = state.TryGetOutputAssignment( so );

						// no predefined variable, create a helper variable
						if( source == null )
						{
							source = state.CreateHelperVariable( outputTypes[so], this );
						}
						outputSourceWrappers.Add( so, new VariableInterception {
						                                                       	Source = source,
						                                                       	Wrapper = null
						                                                       } );
						if( !emittedWhitespace )
						{
							emittedWhitespace = true;
							mainBody.AppendNode( new StructuringWhitespaceNode( mainBody ) );
						}
						mainBody.AppendNode( new VariableAssignmentNode( src, source, mainBody ) );
						src = source;
					}
				}
				state.AddConnection( con, src );
				if( !variablesToBeRemoved.Contains( src ) )
				{
					variablesToBeRemoved.Add( src );
				}
			}

			// Whitespace is added first because the prepends below put the assignments in front of
			// it.
			if( variablesToBeAssignedNil.Count > 0 )
			{
				mainBody.PrependNode( new StructuringWhitespaceNode( mainBody ) );
			}
			// Walks backwards while prepending, so the assignments end up in their original list
			// order.
			for( int i = variablesToBeAssignedNil.Count - 1; i >= 0; --i )
			{
				mainBody.PrependNode( new NillableAssignNonNilNode( variablesToBeAssignedNil[i], mainBody ) );
			}

			// assigns outside wrapper variables of conditional block in the not executed branch (set nil)
			foreach( Expression s in variablesToBeRemoved )
			{
				// Every variable visible outside the block gets nil when the condition fails, so
				// later code never reads a stale value.
				nilBody.AppendNode( new VariableAssignmentNode( LiteralConstData.Nil, s, nilBody ) );
			}
		}

		/// <inheritdoc />
		public override void Emit( CodeBuilder code )
		{
			// Throws when no condition sources exist, which would leave an empty if condition;
			// ProcessConnections must run before Emit.
			if( conditionalInputs.Count == 0 )
			{
				throw new CodeGenException( "Unable to emit conditional block statement, condition data sources not generated." );
			}

			code.AppendStructuringPause();

			// write debug line
			if( Settings.EmitDebugComments )
			{
				code.AppendCommentLines( "Conditional block" );
				foreach( Connection c in inputConnections )
				{
					code.AppendCommentLines( "  # input:  " + c.SourcePort.ShortLocationDescription + " -> " + c.DestinationPort.ShortLocationDescription );
				}
				foreach( Connection c in outputWrappedConnections )
				{
					code.AppendCommentLines( "  # output:  " + c.SourcePort.ShortLocationDescription + " -> " + c.DestinationPort.ShortLocationDescription );
				}
			}

			// write indent and condition
			code.AppendIndent( CodeClass.Structuring ).Append( "if (" );
			for( int i = 0; i < conditionalInputs.Count; ++i )
			{
				if( i > 0 )
				{
					code.Append( " && " );
				}
				// The block runs only when every condition source is non-nil (ANDed).
				code.Append( "{0} != atl::NIL", conditionalInputs[i].Source.EmitExpression() );
			}
			code.AppendLine( ")" );

			// emit main and nil bodies
			mainBody.Emit( code );
			// The else branch is left out when no variable needs to be set to nil.
			if( !nilBody.IsEmpty )
			{
				code.AppendCodeLine( CodeClass.Structuring, "else" );
				nilBody.Emit( code );
			}
		}

		/// <summary>
		/// Helper class used to wrap variables get in conditional blocks when necessary.
		/// </summary>
		private class VariableInterception
		{
			/// <summary>
			/// Variable to get accessed.
			/// </summary>
			public Expression Source;

			/// <summary>
			/// Variable get object accessing the source variable.
			/// </summary>
			public Expression Wrapper;
		}
	}
}
