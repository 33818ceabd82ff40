/*
 * Gathers the module's user types from the repository, checks them, orders them so each type comes
 * after the types its fields use, and emits C++ code for them. Enums become a namespace holding an
 * enum named Type. Structs become a declaration with members, constructors, comparison operators
 * and accessors, plus out-of-line definitions and binary ReadData/WriteData functions. The
 * constructor only collects the types. ProcessTypes must then run before EmitUserTypeDefinitions
 * and EmitUserTypeFunctionDefinitions, because it builds the struct and enum lists that both read;
 * otherwise they throw "User types not generated." ValidateProgramTypes separately checks that
 * every pin type in the program refers only to collected user types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Amr;

using WelreVio.Repository;
using WelreVio.Program;

using Type = Amr.Type;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Translator of custom (global) types in the codegen. This translator 
    /// also generates structures from custom types for use in the codegen and in generated code.
    /// </summary>
    class UserTypes
    {
        /// <summary>
        /// Types in turns is sorted topologically
        /// </summary>
        private IList<Type> userTypes;

        /// <summary>
        /// Filled by ProcessTypes in dependency order and null before that. A null value makes both
        /// emit methods throw unless IsEmpty is true.
        /// </summary>
        private List<StructItem> userStructs;

        /// <summary>
        /// Enums are kept as Amr types rather than converted, because EmitUserEnumDefinition reads
        /// their items and values directly.
        /// </summary>
        private List<Type> userEnums;

        public UserTypes()
        {
            // The list is created only when the first eligible type is found. A module with no
            // eligible user types therefore leaves userTypes null, which IsEmpty treats as empty.
            List<Type> userTypesList = null;
            foreach( string typeName in UserTypeRepository.GetModuleUserTypeNames() )
            {
                Type type = Type.Env.GetType( typeName );

                // Follows the reference chain to the type the name really defines, so the checks
                // below see the name definition itself and not a reference to it.
                while( type.Kind == TypeKind.TYPE_REFERENCE )
                    type = type.asTypeRef().DirectType();

                TypeKind rootKind = type.GetRootType().Kind;
                // Names whose root is a list, optional or conditional are skipped without error.
                // They get no struct or enum of their own, and GetRootUserType reaches their item
                // types when they appear in fields.
                if( rootKind != TypeKind.CONDITIONAL && rootKind != TypeKind.OPTIONAL && rootKind != TypeKind.LIST )
                {
                    // Every remaining name must be a named definition registered under its own
                    // name. The emitted C++ struct or namespace is named after type.Name, so a
                    // mismatch would emit a name the repository does not know.
                    if( type.Kind != TypeKind.TYPE_NAME_DEF )
                        throw new CodeGenException( string.Format( "Invalid user type. Type \"{0}\" has no custom name defined (is not a type name definition).", typeName ) );
                    if( type.Name != typeName )
                        throw new CodeGenException( string.Format( "Inconsistent user types state. Type \"{0}\" is registered under name \"{1}\".", type.Name, typeName ) );
                    if( !type.IsUserType )
                        throw new CodeGenException( string.Format( "Inconsistent user types state. Type \"{0}\" is not a user type.", typeName ) );
                    // A user-type definition that merely aliases a built-in root, such as an int,
                    // is rejected here because no struct or enum could be emitted for it.
                    if( !type.GetRootType().IsUserType )
                        throw new CodeGenException( string.Format( "Inconsistent user types state. Type \"{0}\" is marked as user type but it is an alias of a non user type.", typeName ) );

                    if( userTypesList == null )
                        userTypesList = new List<Type>();
                    userTypesList.Add( type );
                }
            }

            // ProcessTypes later replaces this list with the topologically sorted one, so list
            // order before that call has no meaning.
            userTypes = userTypesList != null ? userTypesList.AsReadOnly() : null;
        }

        /// <summary>
        /// Gets a value indicating whether there are no user types.
        /// </summary>
        public bool IsEmpty
        {
            get { return userTypes == null || userTypes.Count == 0; }
        }

        /// <summary>
        /// Gets a list of user types.
        /// </summary>
        public IList<Type> Types
        {
            get { return userTypes; }
        }

        /// <summary>
        /// Checks if given type is a user type.
        /// </summary>
        /// <param name="type">A (possibly aliased) type.</param>
        /// <returns>True when type is a user type that this translator can handle.</returns>
        public bool HasType( Type type )
        {
            if( type == null )
                throw new ArgumentNullException( "type" );

            // With no collected types, nothing can match. Returning here also avoids calling
            // Contains on a null list.
            if( IsEmpty )
                return false;

            // References are resolved first, so a reference to a registered type matches the name
            // definition stored in userTypes.
            while( type.Kind == TypeKind.TYPE_REFERENCE )
                type = type.asTypeRef().DirectType();

            return userTypes.Contains( type );
        }

        /// <summary>
        /// Invalid and generic pin types are accepted because they name no concrete type to check.
        /// Otherwise the pin's core type is converted to an Amr type. It passes when it is built in
        /// or when HasType finds it among the collected user types.
        /// </summary>
        private bool ValidateProgramDataType( PinDataType type )
        {
            if( !type.IsValid || type.IsGeneric )
                return true;

            Type amrType = type.GetCoreType().ToAmrType();
            return !amrType.IsUserType || HasType( amrType );
        }

        /// <summary>
        /// Validates program to ensure that all data types used in it are avalaible.
        /// </summary>
        /// <param name="program">A program that should be validated for external and user types dependencies.</param>
        public void ValidateProgramTypes( WelreVio.Program.ProgramModel program )
        {
            // With no user types every user type the program uses is unknown.
            foreach( ProgramModule module in program.ModulesWithMain )
            {
                // Excluded modules are not checked at all, so their pins may use uncollected user
                // types without raising an error.
                if( module.ExcludeFromGeneratedCode )
                    continue;

                // Checks run in a fixed order: externals, then for each macrofilter its inputs,
                // registers, outputs and instance pins. Only the first unknown type found is
                // reported.
                foreach( GlobalParameterBase glob in module.Externals )
                    if( !ValidateProgramDataType( glob.DataType ) )
                        throw new CodeGenException( string.Format( "Global parameter \"{0}\" is of unknown user type \"{1}\".", glob.FullLocationDescription, glob.DataType ) );
                foreach( Macrofilter macro in module.Macrofilters )
                {
                    foreach( MacrofilterInput input in macro.Inputs )
                        if( !ValidateProgramDataType( input.DataType ) )
                            throw new CodeGenException( string.Format( "Macrofilter input \"{0}\" is of unknown user type \"{1}\".", input.FullLocationDescription, input.DataType ) );
                    foreach( MacrofilterRegister reg in macro.Registers )
                        if( !ValidateProgramDataType( reg.DataType ) )
                            throw new CodeGenException( string.Format( "Macrofilter register \"{0}::{1}\" is of unknown user type \"{2}\".", macro.Name, reg.Name, reg.DataType ) );
                    foreach( MacrofilterOutput output in macro.Outputs )
                        if( !ValidateProgramDataType( output.DataType ) )
                            throw new CodeGenException( string.Format( "Macrofilter output \"{0}\" is of unknown user type \"{1}\".", output.FullLocationDescription, output.DataType ) );
                    foreach( MacrofilterVariant variant in macro.Variants )
                    {
                        foreach( FilterInstance instance in variant.InstancesWithInitialization )
                        {
                            // Only template filters carry a type parameter worth checking; for
                            // other instances TypeParam is not consulted.
                            if( instance.FilterType.IsTemplate && !ValidateProgramDataType( instance.TypeParam ) )
                                throw new CodeGenException( string.Format( "Filter \"{0}\" is concretized with unknown user type \"{1}\".", instance.FullLocationDescription, instance.TypeParam ) );

                            foreach( FilterInstanceInput input in instance.Inputs )
                                if( !ValidateProgramDataType( input.DataType ) )
                                    throw new CodeGenException( string.Format( "Filter input \"{0}\" is of unknown user type \"{1}\".", input.FullLocationDescription, input.DataType ) );
                            foreach( FilterInstanceOutput output in instance.Outputs )
                                if( !ValidateProgramDataType( output.DataType ) )
                                    throw new CodeGenException( string.Format( "Filter input \"{0}\" is of unknown user type \"{1}\".", output.FullLocationDescription, output.DataType ) );
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Obtains a user type that a type of given type is alias of, at type name definition level.
        /// </summary>
        /// <param name="type">A type.</param>
        /// <returns>User type within given type definition or null when type is not a user type or user-type-based compound type.</returns>
        private Type GetRootUserType( Type type )
        {
            // A null argument returns null, so the recursive calls below stop when a container
            // type has no item type.
            if( type == null )
                return null;

            while( type.Kind == TypeKind.TYPE_REFERENCE )
                type = type.asTypeRef().DirectType();

            // The root kind decides the result. Containers unwrap recursively, so a list of
            // optional of struct S reaches S after two recursive calls; scalar and string roots
            // fall to the default case.
            Type rootType = type.GetRootType();
            switch( rootType.Kind )
            {
                default:
                    return null;

                case TypeKind.LIST:
                    return GetRootUserType( rootType.asListType().ItemsType );
                case TypeKind.CONDITIONAL:
                    return GetRootUserType( rootType.asConditionalType().ItemType );
                case TypeKind.OPTIONAL:
                    return GetRootUserType( rootType.asOptionalType().ItemType );

                case TypeKind.ENUM:
                case TypeKind.STRUCT:
                    {
                        // A struct or enum not marked as a user type is built in, so it is not
                        // treated as a dependency.
                        if( !type.IsUserType )
                            return null;
                        // A user struct or enum that the constructor did not collect would never
                        // be emitted, so its use as a field type is reported as an error.
                        if( !userTypes.Contains( type ) )
                            throw new CodeGenException( string.Format( "Dependant user type \"{0}\" is unknown.", type.Name ) );
                        // Returns the named definition rather than its root, so identity
                        // comparisons against entries of userTypes succeed.
                        return type;
                    }
            }
        }

        /// <summary>
        /// Gets a list of user types that given type depends on.
        /// </summary>
        /// <param name="type">A user type.</param>
        /// <returns>An enumeration of users types that given type depends on.</returns>
        private IEnumerable<Type> GetDependantTypes( Type type )
        {
            // The argument is first normalized to its user type. A non-user type yields no
            // dependencies at all.
            type = GetRootUserType( type );
            if( type == null )
                yield break;
            // The root type is needed to reach the field list.
            type = type.GetRootType();
            // only structures have dependencies

            if( type.Kind == TypeKind.STRUCT )
            {
                StructType structType = type.asStructType();
                // Each field contributes its root user type, so a struct with two fields of type P
                // yields P twice. The sort and the cycle check below only test membership and
                // position, so duplicates do no harm.
                for( int i = 0; i < structType.FieldCount; ++i )
                {
                    // Field types that are lists, optionals or conditionals of a user type still
                    // count, because GetRootUserType unwraps them first.
                    Type fieldType = GetRootUserType( structType.GetFieldType( i ) );
                    if( fieldType != null )
                        yield return fieldType;
                }
            }
        }

        /// <summary>
        /// Verifies a user type definition. This user type is assumed to be a valid user type.
        /// </summary>
        /// <param name="type">A user type.</param>
        private void ValidateUserType( Type type )
        {
            // Dispatches on the root kind because the named definition itself is always a name
            // definition; only its root tells struct from enum.
            Type rootType = type.GetRootType();

            switch( rootType.Kind )
            {
                default:
                    // rootType should be a user type when this method is executed
                    throw new CodeGenException( string.Format( "Invalid user type \"{0}\" of kind \"{1}\".", type.Name, rootType.Kind ) );

                case TypeKind.BOOL:
                case TypeKind.INT8:
                case TypeKind.UINT8:
                case TypeKind.INT32:
                case TypeKind.UINT32:
                case TypeKind.INT64:
                case TypeKind.UINT64:
                case TypeKind.FLOAT32:
                case TypeKind.FLOAT64:
                case TypeKind.STRING:
                case TypeKind.LIST:
                case TypeKind.OPTIONAL:
                case TypeKind.CONDITIONAL:
                    // kind of a basic/built in type
                    throw new CodeGenException( string.Format( "User type \"{0}\" is of build-in kind \"{1}\".", type.Name, rootType.Kind ) );

                // Each field name is checked for three things: being a valid identifier, not being
                // a reserved word, and not matching any user type name. The accessor emitted in
                // EmitUserStructDefinition is a member function named after the original field
                // name, so it would clash with a type of the same name.
                case TypeKind.STRUCT:
                    {
                        StructType structType = rootType.asStructType();

                        for( int i = 0; i < structType.FieldCount; ++i )
                        {
                            string fieldName = structType.GetFieldName( i );
                            if( !NameProcessor.IsValidIdentifier( fieldName ) )
                                throw new CodeGenException( string.Format( "User structure type \"{0}\" contains field with invalid name \"{1}\".", type.Name, fieldName ) );
                            if( NameScope.IsReservedWord( fieldName ) )
                                throw new CodeGenException( string.Format( "User structure type \"{0}\" contains field with reserved name \"{1}\".", type.Name, fieldName ) );

                            // Compares against every collected user type, including the struct
                            // being validated, so a field named like its own struct is also
                            // rejected.
                            if( userTypes.Any( t => t.Name == fieldName ) )
                                throw new CodeGenException( string.Format( "User structure type \"{0}\" contains field with invalid name. Name \"{1}\" is already in use as a name of other type.", type.Name, fieldName ) );
                        }
                    }
                    break;
                // Enum items are emitted verbatim as enumerators inside the enum's own namespace.
                // They are checked only for identifier validity and reserved words, not against
                // type names.
                case TypeKind.ENUM:
                    EnumType enumType = rootType.asEnumType();

                    for( int i = 0; i < enumType.ItemCount; ++i )
                    {
                        string itemName = enumType.GetItemIdent( i );
                        if( !NameProcessor.IsValidIdentifier( itemName ) )
                            throw new CodeGenException( string.Format( "User enum type \"{0}\" contains item with invalid name \"{1}\".", type.Name, itemName ) );
                        if( NameScope.IsReservedWord( itemName ) )
                            throw new CodeGenException( string.Format( "User enum type \"{0}\" contains item with reserved name \"{1}\".", type.Name, itemName ) );
                    }

                    break;
            }

            // The type name itself becomes a C++ struct or namespace name, so it gets the same
            // identifier and reserved-word checks as field names.
            if( !NameProcessor.IsValidIdentifier( type.Name ) )
                throw new CodeGenException( string.Format( "Name of user type \"{0}\" is invalid.", type.Name ) );
            if( NameScope.IsReservedWord( type.Name ) )
                throw new CodeGenException( string.Format( "Name of user type \"{0}\" is reserved.", type.Name ) );
        }

        /// <summary>
        /// Structure field definition.
        /// </summary>
        private struct StructFieldItem
        {
            /// <summary>
            /// Original field name.
            /// </summary>
            public string Name;

            /// <summary>
            /// Generated field name.
            /// </summary>
            public string FieldName;

            /// <summary>
            /// Name of constructor argument that initializes this field. Differs from FieldName.
            /// </summary>
            public string ArgumentName;

            /// <summary>
            /// Data type of this field.
            /// </summary>
            public PinDataType Type;

            /// <summary>
            /// Default value of this field.
            /// </summary>
            public Expression Default;
        }

        /// <summary>
        /// Structure type definition.
        /// </summary>
        private struct StructItem
        {
            /// <summary>
            /// Name of a user type.
            /// </summary>
            public string Name;

            /// <summary>
            /// A value indicating whether structure is a plain-old-data type.
            /// </summary>
            public bool IsPOD;

            /// <summary>
            /// Fields of this structure.
            /// </summary>
            public StructFieldItem[] Fields;
        }

        /// <summary>
        /// Turns one struct type into the data the emit methods need: member names, constructor
        /// argument names, default-value expressions and pin types. Fields are kept in declaration
        /// order.
        /// </summary>
        private StructItem GenerateUserStruct( Type type, ConstsContainer consts )
        {
            StructType structType = type.GetRootType().asStructType();

            // All original field names are reserved first, so no generated member or argument name
            // can equal any field's original name. Those original names are later used as accessor
            // names.
            NameScope structureScope = new NameScope();
            for( int i = 0; i < structType.FieldCount; ++i )
                structureScope.ReserveName( structType.GetFieldName( i ) );

            StructFieldItem[] items = new StructFieldItem[ structType.FieldCount ];
            for( int i = 0; i < structType.FieldCount; ++i )
            {
                string originalName = structType.GetFieldName( i );

                // generate field name and constructor argument name
                string fieldName, argumentName;
                // Naming example: a field "Width" becomes member "width" with argument "_width". A
                // field "width" becomes member "mWidth" with argument "_width".
                if( char.IsUpper( originalName, 0 ) )
                {
                    fieldName = char.ToLowerInvariant( originalName[0] ) + originalName.Substring( 1 );
                    argumentName = "_" + fieldName;
                }
                else
                {
                    fieldName = "m" + char.ToUpperInvariant( originalName[0] ) + originalName.Substring( 1 );
                    argumentName = "_" + originalName;
                }

                // Each generated name is made unique and then reserved, so later fields see it as
                // taken. For fields "Width" and "width", the member name "width" is already
                // reserved as an original name, so GenerateUniqueName must supply a different one.
                fieldName = structureScope.GenerateUniqueName( fieldName, false );
                structureScope.ReserveName( fieldName );
                argumentName = structureScope.GenerateUniqueName( argumentName, false );
                structureScope.ReserveName( argumentName );

                // When the field default equals the type's empty default, Default stays null. That
                // member is then left out of the default constructor's initializer list and gets
                // the member's own default construction.
                Amr.Data fieldDefault = Type.CreateDataFromRValue( structType.GetFieldType( i ), structType.GetFieldDefault( i ) );
                Expression defaultValueExpr;
                if( ConstGenerator.IsDefaultEmptyData( fieldDefault ) )
                    defaultValueExpr = null;
                else
                    defaultValueExpr = consts.CreateConst( fieldDefault, null );

                PinDataType dataType = PinDataType.FromAmr( structType.GetFieldType( i ) );
                // Ranged array fields are stored as non-ranged types. Only scalar ranged fields
                // keep their range and receive the constructor range checks in
                // EmitUserStructFunctionDefinition.
                if( dataType.IsRanged && dataType.IsArray )
                    dataType = dataType.GetNonRangedType();

                items[i] = new StructFieldItem()
                {
                    Name = originalName,
                    FieldName = fieldName,
                    ArgumentName = argumentName,
                    Type = dataType,
                    Default = defaultValueExpr
                };
            }

            // IsPOD later decides whether the default constructor is declared and defined
            // noexcept.
            return new StructItem() { Name = type.Name, IsPOD = TypesTranslator.IsPODType( structType ), Fields = items };
        }

        /// <summary>
        /// Sorts types topologically on their dependencies (in user types only).
        /// Verifies all user types. 
        /// Generates dependencies for structures. 
        /// Reserves user type names in the scope (for macrofilters and filters).
        /// Throws a CodeGenException when process fails for any reason.
        /// </summary>
        /// <param name="nameScope">Scope to register type names in.</param>
        /// <param name="consts">Constant container for generating default field values.</param>
        public void ProcessTypes( NameScope nameScope, ConstsContainer consts )
        {
            // Returning early leaves userStructs and userEnums null. That is harmless because both
            // emit methods also return on IsEmpty before checking them.
            if( IsEmpty )
                return;

            // Toplevel scope for registering type names
            nameScope = nameScope.GetTopLevelScope();

            // All types are validated before sorting, so naming errors surface before any
            // structure data is generated.
            foreach( Type type in userTypes )
                ValidateUserType( type );

            // Sort topologically and verify that there is no dependency cycle
            userTypes = TopologicalSort.TopologicalSorting.TopologicalSort( userTypes, GetDependantTypes ).AsReadOnly();
            for( int i = 0; i < userTypes.Count; ++i )
                foreach( Type depType in GetDependantTypes( userTypes[i] ) )
                    if( userTypes.IndexOf( depType ) >= i )
                        throw new CodeGenException( string.Format( "Invalid user types dependency cycle between types \"{0}\" and \"{1}\".", userTypes[i].Name, depType.Name ) );

            // Both lists are filled in sorted order. Emitted structs therefore follow the structs
            // their fields use.
            userStructs = new List<StructItem>();
            userEnums = new List<Type>();
            foreach( Type type in userTypes )
            {
                try
                {
                    switch( type.GetRootType().Kind )
                    {
                        case TypeKind.STRUCT:
                            userStructs.Add( GenerateUserStruct( type, consts ) );
                            break;
                        case TypeKind.ENUM:
                            userEnums.Add( type );
                            break;
                        default:
                            throw new CodeGenException( string.Format( "Unsupported user type kind: \"{0}\".", type.GetRootType().Kind ) );
                    }

                    // A type name is reserved in the top-level scope only after its structure or
                    // enum entry was built successfully.
                    nameScope.ReserveName( type.Name );
                }
                catch( CodeGenException ex )
                {
                    // Prefixes the failing type's name to the message and keeps the original
                    // exception as the inner exception.
                    throw new CodeGenException( string.Format( "Unable to use user defined type \"{0}\". {1}", type.Name, ex.Message ), ex );
                }
            }
        }

        /// <summary>
        /// Emits definition of a given structure.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        /// <param name="str">Structure item.</param>
        private void EmitUserStructDefinition( CodeBuilder code, StructItem str )
        {
            // Emits only declarations. Constructors, operators and I/O are declared here and
            // defined by EmitUserStructFunctionDefinition, while accessors are defined inline.
            code.AppendStructuringPause();
            code.AppendCodeLine( CodeClass.Structuring, "struct {0}", str.Name );
            code.AppendCodeLine( CodeClass.Structuring, "{" );
            code.AddIndent();

            // A struct without fields gets no member block and no explicit constructor
            // declarations, which matches the definitions skipped for it later.
            if( str.Fields.Length > 0 )
            {
                foreach( StructFieldItem field in str.Fields )
                {
                    code.AppendCodeLine( CodeClass.Structuring,
                        "{0} {1};", TypesTranslator.GetCppTypeName( field.Type ), field.FieldName );
                }
                code.AppendStructuringPause();
            }

            if( str.Fields.Length > 0 )
            {
                // The noexcept choice must match the one made in EmitUserStructFunctionDefinition,
                // or the declaration and definition would disagree.
                string noexceptSpec = str.IsPOD ? " noexcept" : "";
                code.AppendCodeLine( CodeClass.Structuring, "{0}(){1};", str.Name, noexceptSpec );
                code.AppendIndent( CodeClass.Structuring );
                code.Append( "explicit {0}( ", str.Name );
                // The explicit constructor takes one argument per field in field order, using the
                // generated argument names. The definition emits the same list in the same order.
                for( int i = 0; i < str.Fields.Length; ++i )
                {
                    if( i > 0 )
                        code.Append( ", " );
                    code.Append( TypesTranslator.GetCppConstRefTypeName( str.Fields[i].Type, false ) );
                    code.Append( ' ' );
                    code.Append( str.Fields[i].ArgumentName );
                }
                code.AppendLine( " );" );
                code.AppendStructuringPause();
            }

            code.AppendCodeLine( CodeClass.Structuring, "bool operator == ( const {0}& other ) const;", str.Name );
            code.AppendCodeLine( CodeClass.Structuring, "bool operator != ( const {0}& other ) const;", str.Name );
            code.AppendStructuringPause();
            code.AppendCodeLine( CodeClass.Structuring, "friend void ReadData( atl::BinaryReader& reader, {0}& outValue );", str.Name );
            code.AppendCodeLine( CodeClass.Structuring, "friend void WriteData( atl::BinaryWriter& writer, const {0}& inValue );", str.Name );

            // One inline accessor per field, named after the original field name and returning the
            // generated member. Its return type comes from GetCppConstRefTypeName with the flag
            // set to true.
            foreach( StructFieldItem field in str.Fields )
            {
                code.AppendEmptyLine();

                code.AppendCodeLine( CodeClass.Structuring,
                    "{0} {1}( void ) const", TypesTranslator.GetCppConstRefTypeName( field.Type, true ), field.Name );
                code.AppendCodeLine( CodeClass.Structuring, "{" );
                code.AddIndent();
                code.AppendCodeLine( CodeClass.Normal, "return {0};", field.FieldName );
                code.RemoveIndent();
                code.AppendCodeLine( CodeClass.Structuring, "}" );
            }

            code.RemoveIndent();
            code.AppendCodeLine( CodeClass.Structuring, "};" ); // struct
        }

        /// <summary>
        /// Emits function that performs structure comparison.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        /// <param name="str">Structure item.</param>
        /// <param name="inequality">A value indicating whether generate inequality or equality comparison function.</param>
        private void EmitStructEqualityOperatorDefinition( CodeBuilder code, StructItem str, bool inequality )
        {
            code.AppendEmptyLine();
            code.AppendIndent( CodeClass.Structuring );
            code.Append( "bool {0}::operator {1} ( const {0}&", str.Name, inequality ? "!=" : "==" );
            // For a struct without fields the parameter is left unnamed, since the emitted body
            // never reads it.
            if( str.Fields.Length > 0 )
                code.Append( " other" );
            code.AppendLine( " ) const" );

            code.AppendCodeLine( CodeClass.Structuring, "{" );
            code.AddIndent();
            code.AppendIndent( CodeClass.Normal );
            code.Append( "return " );
            // For members mX and mY, equality emits "return mX == other.mX && mY == other.mY;" and
            // inequality joins with " || " using "!=".
            for( int i = 0; i < str.Fields.Length; ++i )
            {
                if( i > 0 )
                    code.Append( inequality ? " || " : " && " );
                code.Append( "{0} {1} other.{0}", str.Fields[i].FieldName, inequality ? "!=" : "==" );
            }

            // With no fields, every pair of values compares equal, so equality returns true and
            // inequality returns false.
            if( str.Fields.Length == 0 )
                code.Append( inequality ? "false" : "true" );

            code.AppendLine( ";" );
            code.RemoveIndent();
            code.AppendCodeLine( CodeClass.Structuring, "}" ); // operator
        }

        /// <summary>
        /// Emits definitions of structure functions: default constructor, explicit constructor, comparison operator, I/O.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        /// <param name="str">Structure item.</param>
        private void EmitUserStructFunctionDefinition( CodeBuilder code, StructItem str )
        {
            // Constructor definitions are emitted only for structs with fields, mirroring the
            // declarations.
            if( str.Fields.Length > 0 )
            {
                string noexceptSpec = str.IsPOD ? " noexcept" : "";
                code.AppendStructuringPause();
                code.AppendCodeLine( CodeClass.Structuring, "{0}::{0}(){1}", str.Name, noexceptSpec );
                bool first = true;
                // Only fields with a non-null Default enter the initializer list. The first entry
                // starts with ':' and later ones with ','. If no field has a default, the
                // constructor has no initializer list at all.
                foreach( StructFieldItem field in str.Fields )
                {
                    if( field.Default != null )
                    {
                        code.AppendCodeLine( CodeClass.Structuring, "{0} {1}({2})", first ? ':' : ',', field.FieldName, field.Default.EmitExpression() );
                        first = false;
                    }
                }
                code.AppendCodeLine( CodeClass.Structuring, "{" );
                code.AppendCodeLine( CodeClass.Structuring, "}" );

                code.AppendStructuringPause();
                code.AppendIndent( CodeClass.Structuring );
                code.Append( "{0}::{0}( ", str.Name );
                for( int i = 0; i < str.Fields.Length; ++i )
                {
                    if( i > 0 )
                        code.Append( ", " );
                    code.Append( TypesTranslator.GetCppConstRefTypeName( str.Fields[i].Type, false ) );
                    code.Append( ' ' );
                    code.Append( str.Fields[i].ArgumentName );
                }
                code.AppendLine( " )" );
                // Non-ranged fields are initialized from their arguments in the initializer list.
                // Ranged fields are collected so they can be checked and assigned in the body
                // instead.
                bool hasRangedField = false;
                first = true;
                foreach( StructFieldItem field in str.Fields )
                {
                    if( !field.Type.IsRanged )
                    {
                        code.AppendCodeLine( CodeClass.Structuring, "{0} {1}({2})", first ? ':' : ',', field.FieldName, field.ArgumentName );
                        first = false;
                    }
                    else
                    {
                        hasRangedField = true;
                    }
                }

                code.AppendCodeLine( CodeClass.Structuring, "{" );
                // Every range check is emitted before any ranged member is assigned. A failing
                // check therefore happens before any ranged field takes an argument value.
                if( hasRangedField ) // Emit range checks and assignments of ranged fields.
                {
                    code.AddIndent();
                    foreach( StructFieldItem field in str.Fields )
                    {
                        if( field.Type.IsRanged )
                        {
                            // The quotes are escaped with a backslash because this message is
                            // placed inside a C++ string literal.
                            string failMessage = string.Format( "An input value for argument \\\"{0}\\\" of structure \\\"{1}\\\" is out of range.", field.Name, str.Name );
                            FunctionInputRangeCheck.EmitRangeCheck( code, field.ArgumentName, field.Type, failMessage );
                        }
                    }
                    foreach( StructFieldItem field in str.Fields )
                    {
                        if( field.Type.IsRanged )
                        {
                            code.AppendCodeLine( CodeClass.Normal, "{0} = {1};", field.FieldName, field.ArgumentName );
                        }
                    }
                    code.RemoveIndent();
                }
                code.AppendCodeLine( CodeClass.Structuring, "}" ); // constructor
            }

            EmitStructEqualityOperatorDefinition( code, str, false );
            EmitStructEqualityOperatorDefinition( code, str, true );

            code.AppendStructuringPause();
            code.AppendCodeLine( CodeClass.Structuring, "void ReadData( atl::BinaryReader& reader, {0}& outValue )", str.Name );
            code.AppendCodeLine( CodeClass.Structuring, "{" );
            // ReadData and WriteData visit fields in the same declaration order; serialized data
            // round-trips only while both orders match.
            if( str.Fields.Length > 0 )
            {
                code.AddIndent();
                // The using declaration lets the unqualified calls reach the avs overloads, while
                // argument-dependent lookup still finds the friend overloads of nested user
                // structs.
                code.AppendCodeLine( CodeClass.Normal, "using avs::ReadData;" );
                code.AppendStructuringPause();
                foreach( StructFieldItem field in str.Fields )
                    code.AppendCodeLine( CodeClass.Normal, "ReadData(reader, outValue.{0});", field.FieldName );
                code.RemoveIndent();
            }
            code.AppendCodeLine( CodeClass.Structuring, "}" ); // ReadData

            code.AppendStructuringPause();
            code.AppendCodeLine( CodeClass.Structuring, "void WriteData( atl::BinaryWriter& writer, const {0}& inValue )", str.Name );
            code.AppendCodeLine( CodeClass.Structuring, "{" );
            if( str.Fields.Length > 0 )
            {
                code.AddIndent();
                code.AppendCodeLine( CodeClass.Normal, "using avs::WriteData;" );
                code.AppendStructuringPause();
                foreach( StructFieldItem field in str.Fields )
                    code.AppendCodeLine( CodeClass.Normal, "WriteData(writer, inValue.{0});", field.FieldName );
                code.RemoveIndent();
            }
            code.AppendCodeLine( CodeClass.Structuring, "}" ); // WriteData
        }

        /// <summary>
        /// Emits definition of given enumeration type.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        /// <param name="type">An enumeration type.</param>
        private void EmitUserEnumDefinition( CodeBuilder code, Type type )
        {
            // Each enum becomes namespace EnumName holding enum Type, so generated code refers to
            // values as EnumName::Item and to the type as EnumName::Type.
            string enumName = type.Name;
            EnumType enumType = type.GetRootType().asEnumType();

            code.AppendStructuringPause();
            code.AppendCodeLine( CodeClass.Structuring, "namespace {0}", enumName );
            code.AppendCodeLine( CodeClass.Structuring, "{" );
            code.AddIndent();

            code.AppendCodeLine( CodeClass.Structuring, "enum Type" );
            code.AppendCodeLine( CodeClass.Structuring, "{" );
            code.AddIndent();
            for( int i = 0; i < enumType.ItemCount; ++i )
            {
                string itemIdent = enumType.GetItemIdent( i );
                int itemValue = enumType.GetItemValue( i );
                // Item values are written explicitly and formatted with the invariant culture, so
                // the emitted number does not depend on the machine's locale.
                code.AppendCodeLine( CodeClass.Normal, "{0} = {1},", itemIdent, itemValue.ToString( CultureInfo.InvariantCulture ) );
            }
            code.RemoveIndent();
            code.AppendCodeLine( CodeClass.Structuring, "};" ); // enum

            code.RemoveIndent();
            code.AppendCodeLine( CodeClass.Structuring, "}" ); // namespace
        }

        /// <summary>
        /// Emits definitions of structures and enumerations types that user types are mapped to.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        public void EmitUserTypeDefinitions( CodeBuilder code )
        {
            if( IsEmpty )
                return;

            if( userStructs == null || userEnums == null )
                throw new CodeGenException( "User types not generated." );

            // Enums are emitted before all structs, so struct fields of enum type refer to enums
            // that are already defined. Structs follow in the sorted order.
            foreach( Type type in userEnums )
                EmitUserEnumDefinition( code, type );
            foreach( StructItem str in userStructs )
                EmitUserStructDefinition( code, str );
        }

        /// <summary>
        /// Emits bodies of functions operating on structures of generated code.
        /// </summary>
        /// <param name="code">Code builder to use.</param>
        public void EmitUserTypeFunctionDefinitions( CodeBuilder code )
        {
            if( IsEmpty )
                return;

            if( userStructs == null )
                throw new CodeGenException( "User types not generated." );

            // Function bodies are emitted separately from the declarations, and only structs have
            // any; enums need no functions.
            foreach( StructItem str in userStructs )
                EmitUserStructFunctionDefinition( code, str );
        }
    }
}
