using System;
using System.Collections.Generic;
using System.Linq;

using WelreVio.Repository;
using WelreVio.Program;

using Amr;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Dummy item representing type converion filter.
    /// </summary>
    class TypeConversionItem : DummyRepoItem
    {
        private TypeConversionInput input;
        private TypeConversionOutput output;
        
        private NativeFilterRepoItem converter;
        
        private IList<IRepoInput> inputs;
        private IList<IRepoOutput> outputs;

        /// <summary>
        /// Pseudo-filter descriptor that represents a conversion, with one input and one output.
        /// </summary>
        public TypeConversionItem( PinDataType inputType, PinDataType outputType, NativeFilterRepoItem converterFilter )
        {
            input = new TypeConversionInput( inputType );
            output = new TypeConversionOutput( outputType );
            converter = converterFilter;

            inputs = Array.AsReadOnly( new IRepoInput[] { input } );
            outputs = Array.AsReadOnly( new IRepoOutput[] { output } );
        }

        /// <summary>
        /// Gets the input type.
        /// </summary>
        public PinDataType InputType
        {
            get { return input.Type; }
        }
        /// <summary>
        /// Gets the output type.
        /// </summary>
        public PinDataType OutputType
        {
            get { return output.Type; }
        }
        /// <summary>
        /// Gets the converter function.
        /// </summary>
        public NativeFilterRepoItem Converter
        {
            get { return converter; }
        }

        public override IList<IRepoInput> Inputs
        {
            get { return inputs; }
        }
        public override IList<IRepoOutput> Outputs
        {
            get { return outputs; }
        }
        public override string Name
        {
            get { return "TypeConversion"; }
        }

        public override CodeNode GenerateInstance( FilterInstance instance, StructureNode parent )
        {
            if( instance == null )
                throw new ArgumentNullException( "instance" );
            // Reference comparison checks that the instance was created from this exact
            // descriptor, so any user-defined equality is bypassed.
            if( instance.FilterType != this )
                throw new InvalidOperationException( "Conversion filter instance and descriptor mismatch." );

            return new TypeConversionNode( instance, parent );
        }

        private class TypeConversionInput : DummyRepoInput
        {
            private PinDataType dataType;

            public TypeConversionInput( PinDataType type )
            {
                dataType = type;
            }

            public override string Name
            {
                get { return "inValue"; }
            }
            public override PinDataType Type
            {
                get { return dataType; }
            }
        }

        private class TypeConversionOutput : DummyRepoOutput
        {
            private PinDataType dataType;

            public TypeConversionOutput( PinDataType type )
            {
                dataType = type;
            }

            public override string Name
            {
                get { return "outValue"; }
            }
            public override PinDataType Type
            {
                get { return dataType; }
            }
        }
    }

    /// <summary>
    /// Code node performing run-time type conversion using user defined function.
    /// This node has no scope.
    /// </summary>
    class BasicConversionNode : CodeNode
    {
        private FunctionSignature signature;
        private Expression[] arguments;

        /// <summary>
        /// Maps each argument of the converter's code-generation signature onto either the source
        /// or the destination, using the converter's first input and first output names. Any other
        /// argument is rejected, so converters with extra parameters cannot be generated.
        /// </summary>
        public BasicConversionNode( Expression source, Expression destination, NativeFilterRepoItem converter, CodeNode parent )
            : base( parent )
        {
            if( string.IsNullOrEmpty( converter.CodeGenInfo ) )
                throw new CodeGenException( string.Format( "Conversion filter \"{0}\" does not support code generation.", converter.Name ) );
            signature = FunctionSignature.ParseCodeGenInfo( converter.CodeGenInfo );

            // parse function call arguments
            arguments = new Expression[signature.Arguments.Count];
            for( int i = 0; i < arguments.Length; ++i )
            {
                if( signature.Arguments[i].Type == FunctionSignature.ArgumentType.Input && signature.Arguments[i].InputName == converter.Inputs[0].Name )
                {
                    arguments[i] = source;
                    source.AddConsumer( this );
                }
                else if( signature.Arguments[i].Type == FunctionSignature.ArgumentType.Output && signature.Arguments[i].OutputName == converter.Outputs[0].Name )
                {
                    arguments[i] = destination;
                    destination.AddConsumer( this );
                }
                else
                    throw new CodeGenException( string.Format( "Unknown argument purpose in conversion filter \"{0}\".", converter.Name ) );
            }
        }

        /// <summary>
        /// Emits C++ invoke statement.
        /// </summary>
        /// <param name="code">Code builder to append output to.</param>
        public override void Emit( CodeBuilder code )
        {
            code.AppendIndent( CodeClass.Normal );
            code.Append( signature.GetFunctionName() );
            code.Append( "( " );
            for( int i = 0; i < arguments.Length; ++i )
            {
                if( i > 0 )
                    code.Append( ", " );
                // An argument slot can stay null only if the signature declares no argument for
                // it; an empty slot is reported here rather than emitting an incomplete call.
                if( arguments[i] == null )
                    throw new CodeGenException( "Unable to emit conversion function invoke statement - not all arguments are generated." );
                code.Append( arguments[i].EmitExpression() );
            }
            code.AppendLine( " );" );
        }
    }

    /// <summary>
    /// Code node performing array reisizing operation before singleton conversion.
    /// This node has no scope.
    /// </summary>
    class SingletonArrayResizeNode : CodeNode
    {
        private Expression arrayVariable;

        public SingletonArrayResizeNode( Expression arrayVariable, CodeNode parent )
            : base( parent )
        {
            this.arrayVariable = arrayVariable;
            arrayVariable.AddConsumer( this );
        }

        /// <summary>
        /// Emits a statement that resizes array to a single element.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        public override void Emit( CodeBuilder code )
        {
            // Sizes the destination array to one element, ready for the singleton conversion that
            // follows.
            code.AppendCodeLine( CodeClass.Normal, "{0}.Resize(1);", arrayVariable.EmitExpression() );
        }
    }

    /// <summary>
    /// Special expression representing static cast applied to another expression.
    /// Generated code has the form "static_cast&lt;NewType&gt;(source)", where source is expression expression to which static cast is applied.
    /// This expression belongs to the same scope as its source.
    /// </summary>
    class StaticCastVariableConversion : Expression
    {
        private Expression source;

        /// <summary>
        /// Initializes a new instance of the StaticCastVariableConversion class.
        /// </summary>
        /// <param name="source">A variable (or composition) to apply static cast to.</param>
        /// <param name="castType">Data type of this expression.</param>
        public StaticCastVariableConversion( Expression source, PinDataType castType )
            : base( castType, source.ParentScope )
        {
            this.source = source;
        }

        /// <summary>
        /// Register a code node as a consumer of this expression and of its source.
        /// </summary>
        public override void AddConsumer( StructureNode node )
        {
            // This expression owns no variable of its own, so consumers are registered on the
            // source to keep it alive.
            source.AddConsumer( node );
        }

        /// <summary>
        /// Generates this expression.
        /// </summary>
        public override string EmitExpression()
        {
            return string.Format( "static_cast<{0}>({1})", TypesTranslator.GetCppTypeName( Type ), source.EmitExpression() );
        }
    }

    /// <summary>
    /// Special expression representing parameter conversion that does not incur code change - only type change.
    /// This expression belongs to the same scope as its source.
    /// </summary>
    class ImplicitTypeConversion : Expression
    {
        private Expression source;

        public ImplicitTypeConversion( Expression source, PinDataType newType )
            : base( newType, source.ParentScope )
        {
            this.source = source;
        }

        /// <summary>
        /// Register a code node as a consumer of this expression and of its source.
        /// </summary>
        public override void AddConsumer( StructureNode node )
        {
            source.AddConsumer( node );
        }

        /// <summary>
        /// Generates this expression.
        /// </summary>
        public override string EmitExpression()
        {
            return source.EmitExpression();
        }
    }

    /// <summary>
    /// Special expression representing singleton variable conversion (wrapping a single variable with array).
    /// </summary>
    class SingletonVariableConversion : Expression
    {
        private Expression source;
        private PinDataType itemType;

        /// <summary>
        /// Initializes a new instance of the SingletonVariableConversion class.
        /// </summary>
        /// <param name="source">A variable (or composition) to apply singleton conversion to.</param>
        /// <param name="itemType">An item type of an array to construct from given variable.</param>
        public SingletonVariableConversion( Expression source, PinDataType itemType )
            : base( itemType.MakeArrayType(), source.ParentScope )
        {
            this.source = source;
            this.itemType = itemType;

            // The source must be assignable to the item type. For example, an int source with an
            // array of int item type passes; mismatched types fail when the conversion is built
            // rather than in the generated code.
            if( !TypesConversion.VerifyTypeAssignment( itemType, source.Type ) )
                throw new CodeGenException( string.Format( "Type error. Unable to use source type \"{0}\" in singleton conversion to array with item type \"{1}\".", source.Type.GetFullTypeExpression(), itemType.GetFullTypeExpression() ) );
        }

        /// <summary>
        /// Register a code node as a consumer of this expression and of its source.
        /// </summary>
        public override void AddConsumer( StructureNode node )
        {
            source.AddConsumer( node );
        }

        /// <summary>
        /// Generates this expression.
        /// </summary>
        public override string EmitExpression()
        {
            // Produces something like "atl::ToArray< int >(x)"; the item type is given explicitly,
            // so the source is converted to it.
            return string.Format( "atl::ToArray< {0} >({1})", TypesTranslator.GetCppTypeName( itemType ), source.EmitExpression() );
        }
    }
}
