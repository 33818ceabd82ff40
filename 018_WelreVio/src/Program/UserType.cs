/*
 * Models an enum or struct type declared in the program, built from an Amr.Union description that
 * is parsed into an Amr.Type. Static checks on kind, base, name and field names combine in
 * IsValid, and GetTypeInvalidReason re-runs most of them to explain a failure. Contains walks
 * struct fields by core type name, following nested user types through UserTypeRepository with a
 * visited set that stops cycles. UserTypeHelper.ComputeUsages counts references to every
 * repository type from macrofilter instances, pins, registers, other user types, global parameters
 * and queues.
 */
using WelreVio.Expressions;
using WelreVio.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.Program
{
    /// <summary>
    /// Class representing "enum" or "struct" type declared in program
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class UserType
    {
        /// <summary>
        /// Does not include "struct" or "enum", since these cannot be instantiated.
        /// Maybe in the wel the engine will change in a way, that these should be added.
        /// </summary>
        private static readonly string[] reservedFieldNames = new string[] {
             // Not valid data identifier
             "nil", "true", "false", "union", "link", "emptyblob",
             WelreVio.ProgramAnalysis.OutputProperty.Status.Name,
             WelreVio.ProgramAnalysis.OutputProperty.StatusStats.Name,
             WelreVio.ProgramAnalysis.OutputProperty.ElementStatus.Name,
             WelreVio.ProgramAnalysis.OutputProperty.IsConditionalNil.Name,
             "Count", // valid identifier but when a struct has Count field, type description stops working (and causes access violation).
             WelreVio.ProgramAnalysis.OutputProperty.IsArrayEmpty.Name,
             WelreVio.ProgramAnalysis.OutputProperty.IsNestedArrayEmpty.Name,
             WelreVio.ProgramAnalysis.OutputProperty.IsArrayConditionalNil.Name,
             WelreVio.ProgramAnalysis.OutputProperty.IsArrayElementConditionalNil.Name
         };

        /// <summary>
        /// Because IsValidFieldName matches these without regard to case, a field named "count" or
        /// "NIL" is refused just like "Count" or "nil".
        /// </summary>
        public static IEnumerable<string> ReservedFieldNames
        {
            get { return reservedFieldNames; }
        }

        /// <summary>
        /// Kind, Type, Base and Name are set together by the constructor that takes a base
        /// description; Type is the parsed form of Base with extra settings enabled.
        /// </summary>
        public Amr.TypeKind Kind { get; }
        public Amr.Type Type { get; }
        public Amr.Union Base { get; }
        public string Name { get; }

        /// <summary>
        /// Whether type is stored in module.
        /// </summary>
        public bool IsAdded => UserTypeRepository.HasUserType(this);

        /// <summary>
        /// Whether the type can be instantiated in the engine.
        /// Due to Edit -> Discard Changes invalid types can be placed to the program. (also it might be a type that should be in program)
        /// </summary>
        public bool IsInstantiable => IsInstantiableType(Type);

        /// <summary>
        /// Determines if this type can be added to program (but does not check if it is already added).
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                // Type is checked for null before HasValidFieldNames, which dereferences Type for
                // structs; the && chain stops at the first failed check.
                return IsValidKind(Kind) &&
                        IsValidName(Name) &&
                        IsValidBase(Base) &&
                        Type != null &&
                        HasValidFieldNames();
            }
        }

        /// <summary>
        /// Shown like: struct "Point"   Valid=True, Instantiable=True, Added=False. Each display
        /// evaluates IsValid, IsInstantiable (which creates a data value) and IsAdded (a repository
        /// lookup).
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected virtual string DebuggerDisplay => $"{Kind.ToString().ToLower()} \"{Name ?? "-"}\"   Valid={IsValid}, Instantiable={IsInstantiable}, Added={IsAdded}";

        /// <summary>
        /// The base is checked before its kind is read, so a null or unreadable base fails with
        /// ArgumentException before any property is set.
        /// </summary>
        public UserType(string name, Amr.Union @base)
        {
            if (!IsValidBase(@base)) { throw new ArgumentException("User type base description is invalid"); }

            Amr.TypeKind kind = Amr.Type.ReadKind(@base.TypeName);
            if (!IsValidKind(kind)) { throw new ArgumentException("User type kind is not ENUM or STRUCT"); }

            Kind = kind;
            Type = BaseToType(@base);
            Base = @base;
            Name = name;
        }

        /// <summary>
        /// Leaves all properties at their defaults; a null Base makes IsValidBase return false,
        /// because the dereference throws inside its try block.
        /// </summary>
        public UserType()
        {
        }

        /// <summary>
        /// Compares current object with another one.
        /// </summary>
        /// <returns><c>true</c> if objects are the same; otherwise, <c>false</c>.</returns>
        public virtual bool IsSame(UserType other)
        {
            // Base is not compared, so two types with equal Kind, Type and Name count as the same.
            if (other == null) { return false; }

            if (!(Kind == other.Kind)) { return false; }
            if (!(Type.Equals(other.Type))) { return false; }
            if (!(Name == other.Name)) { return false; }

            return true;
        }

        /// <summary>
        /// Whether this type contains other type
        /// </summary>
        public bool Contains(UserType other, bool recursive = true)
        {
            // A type without a parsed Type never counts as contained; otherwise the search goes by
            // name.
            if (other == null) 
                return false;
            if (other.Type == null)
                return false;
            return Contains(other.Name, recursive);
        }

        /// <summary>
        /// Whether this type contains other type
        /// </summary>
        public bool Contains(Amr.Type other, bool recursive = true)
        {
            if (other == null) { return false; }
            return Contains(other.Name, recursive);
        }

        /// <summary>
        /// Whether this type contains other type
        /// </summary>
        public bool Contains(string typeName, bool recursive = true)
        {
            // Each public call starts with a fresh visited set, which all nested calls of that
            // search share.
            return Contains(typeName, recursive, new HashSet<string>());
        }

        /// <summary>
        /// Enums have no fields, so only structs can contain anything. Names in visited mark
        /// structs already searched, which ends cycles. If A has a field of type B and B one of
        /// type A, a search of A for C visits A and then B, and B's field A is not searched again.
        /// </summary>
        private bool Contains(string typeName, bool recursive, HashSet<string> visited)
        {
            if (string.IsNullOrWhiteSpace(typeName)) { return false; }
            if (!(Kind == Amr.TypeKind.Struct)) { return false; }
            if (!visited.Add(Name)) { return false; }
            Amr.StructType t = Type.GetRootType().asStructType();
            if (t.FieldCount == 0) { return false; }
            for (int i = 0; i < t.FieldCount; i++)
            {
                try
                {
                    // Field types are compared by core type name, ordinally. A field whose type
                    // can't be read or looked up is skipped by the empty catch and counts as no
                    // match.
                    string core = new PinDataType(t.GetFieldType(i).Name).GetCoreTypeName();
                    if (core.Equals(typeName, StringComparison.Ordinal)) { return true; }
                    if (recursive)
                    {
                        // Recursion follows only field types found in UserTypeRepository, and it
                        // passes on the same visited set.
                        UserType nested = UserTypeRepository.GetUserType(core);
                        if (nested != null && nested.Contains(typeName, true, visited)) { return true; }
                    }
                }
                catch { }
            }
            return false;
        }
        /// <summary>
        /// True when a field has this type, directly or through nested user types. With A holding B
        /// and B holding A, the search of A reaches B, finds B's field A, and returns true.
        /// </summary>
        public bool IsSelfRecursive()
        {
            return Contains(Name);
        }

        /// <summary>
        /// Convert base to type.
        /// </summary>
        private static Amr.Type BaseToType(Amr.Union @base)
        {
            if (@base == null)
            {
                return null;
            }

            // The parsed type has three type settings switched on before it is kept as Type, so
            // IsInstantiable and field reads work on that configured type.
            Amr.Type type = Amr.Type.ReadTypeFromData(@base);
            type.SetSetting(Amr.TypeSettings.TypeCanUseStructMemberNames, true);
            type.SetSetting(Amr.TypeSettings.TypeCanUseArrays, true);
            type.SetSetting(Amr.TypeSettings.TypeCanUseNestedReferences, true);

            return type;
        }
        private static bool IsValidKind(Amr.TypeKind kind)
        {
            return kind == Amr.TypeKind.Enum || kind == Amr.TypeKind.Struct;
        }
        private static bool IsValidBase(Amr.Union @base)
        {
            // Any exception while parsing the base or reading its kind makes the base invalid. A
            // struct needs at least one field and an enum at least one item; other kinds pass here
            // and are refused by IsValidKind.
            try
            {
                Amr.Type type = Amr.Type.ReadTypeFromData(@base);
                Amr.TypeKind kind = Amr.Type.ReadKind(@base.TypeName);

                if (kind == Amr.TypeKind.Struct && type.GetRootType().asStructType().FieldCount < 1)
                {
                    return false;
                }
                else if (kind == Amr.TypeKind.Enum && type.GetRootType().asEnumType().ItemCount < 1)
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        protected bool HasValidFieldNames()
        {
            // Only struct field names are checked, so an enum always passes. For a struct, Type
            // must not be null here.
            if (Kind == Amr.TypeKind.Struct)
            {
                Amr.StructType t = Type.GetRootType().asStructType();
                for (int i = 0; i < t.FieldCount; i++)
                {
                    if (!IsValidFieldName(t.GetFieldName(i)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool IsValidName(string name)
        {
            // A name is refused if it is not an identifier, if it ends with "Array"
            // (case-sensitive, so "PointArray" fails but "Pointarray" is not caught by this rule),
            // or if it equals an existing non-internal Amr type name.
            if (!DataHelper.IsValidIdentifier(name, out _))
            {
                return false;
            }
            if (name.EndsWith("Array"))
            {
                // "Array" is reserved suffix
                return false;
            }
            if (PinDataTypesHelper.GetNonInternalAmrTypeNames(false).Contains(name))
            {
                // Already existing PinSet DataType is defined in AmrLibrary.dll
                return false;
            }

            return true;
        }

        public static bool IsValidFieldName(string name)
        {
            if (ReservedFieldNames.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                // reserved names are compared case insensitively
                return false;
            }
            if (!DataHelper.IsValidIdentifier(name, out _))
            {
                return false;
            }

            return true;
        }

        public static bool IsInstantiableType(Amr.Type type)
        {
            try
            {
                // Any exception while creating a data value counts as not instantiable, including
                // the one thrown for a null type.
                type.NewData();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static bool IsRelatedTypeName(string typeName, string coreTypeName)
        {
            string t = typeName;
            // Trailing "Array", "*" and "?" are stripped in any order until none is left.
            // "Point?Array*" becomes "Point?Array", then "Point?", then "Point", which matches
            // core name "Point".
            while (true)
            {
                if (t.EndsWith("Array", StringComparison.Ordinal))
                {
                    t = t.Substring(0, t.Length - "Array".Length);
                }
                else if (t.EndsWith("*", StringComparison.Ordinal) ||
                    t.EndsWith("?", StringComparison.Ordinal))
                {
                    t = t.Substring(0, t.Length - 1);
                }
                else
                {
                    break;
                }
            }

            return coreTypeName.Equals(t, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Does not explain why the type is valid if is indeed valid.
        /// </summary>
        public string GetTypeInvalidReason()
        {
            // Throws when the type is valid. Checks run in the order kind, name, field names, and
            // only the first failure is reported.
            if (this.IsValid)
            {
                throw new InvalidOperationException();
            }

            if (!IsValidKind(Kind))
            {
                return $"Type has invalid kind {Kind}.";
            }
            else if (!IsValidName(Name))
            {
                return $"Type has invalid name {Name}. Type name must be unique and cannot contain 'Array' string.";
            }
            else if (!HasValidFieldNames())
            {
                string msg = "Type contains invalid field names: ";
                if (Kind == Amr.TypeKind.Struct)
                {
                    // i counts the invalid names already written, so a separator goes before every
                    // name but the first. Invalid fields "nil" and "Count" give "...field names:
                    // nil, Count. Names like...".
                    int i = 0;
                    Amr.StructType t = Type.GetRootType().asStructType();
                    for (int j = 0; j < t.FieldCount; j++)
                    {
                        if (!IsValidFieldName(t.GetFieldName(j)))
                        {
                            if (i != 0) { msg += ", "; }
                            msg += t.GetFieldName(j);
                            i++;
                        }
                    }
                }
                return msg + ". Names like nil, Status, IsArrayEmpty etc. are forbidden. Please rename these fields.";
            }

            // Reached when kind, name and field names all pass, as when IsValid failed on the base
            // description alone.
            return "";
        }
    }

    /// <summary>
    /// ComputeUsages returns one entry per type in UserTypeRepository, in that order, with the
    /// number of references found in the program; a type that is never used gets 0.
    /// </summary>
    public static class UserTypeHelper
    {

        /// <summary>
        /// Compute user type usage count - non recursive.
        /// </summary>
        public static List<Tuple<UserType, int>> ComputeUsages(ProgramModel program)
        {
            // Each user type is paired with one PinDataType built from its name; these instances
            // serve as dictionary keys and as the values that core types are compared to.
            var programUserTypes = UserTypeRepository.GetUserTypes().Select(type => new
            {
                type,
                pinType = new PinDataType(type.Name) // one instance per name for faster HashMap
            })
            .ToList();

            // With no user types there is nothing to count, so the program isn't walked.
            if (programUserTypes.Count == 0)
            {
                return new List<Tuple<UserType, int>>();
            }

            // The count is the list's length at the end. Each test call adds one entry, so a Point
            // used by two inputs of one expression instance adds two.
            var typesDict = programUserTypes.Select(ut => ut.pinType).ToDictionary(k => k, v => new List<object>()); // list for usage count,
            // Core types found not to be user types are remembered here, so later hits skip the
            // linear scan over programUserTypes.
            var normalTypes = new HashSet<PinDataType>(); // user types can be accepted, this not

            void test(PinDataType type, object reference)
            {
                if (normalTypes.Contains(type)) // speed up
                {
                    return;
                }

                if (!programUserTypes.Any(ut => ut.pinType == type))
                {
                    normalTypes.Add(type);
                }
                else
                {
                    typesDict[type].Add(reference);
                }
            }

            // enumerate macrofilters
            foreach (Macrofilter macro in program.AllMacrofilters)
            {
                if (macro.ParentModule.IsLocked && macro.Access == WelreVio.Repository.MacroAccess.Private)
                {
                    continue; // skip macrofilters from locked module which are not accessible anywhere else
                }

                // type params
                foreach (FilterInstance inst in MacrofilterHelper.EnumerateInstances(macro, false))
                {
                    // An expression block contributes the core type of every input and output, and
                    // another template instance contributes its type parameter; any other instance
                    // adds nothing.
                    if (inst.FilterType is ExpressionRepoItem exprInst)
                    {
                        foreach (ExpressionInput input in exprInst.Inputs)
                        {
                            PinDataType type = input.Type.GetCoreType();
                            test(type, input);
                        }
                        foreach (ExpressionOutput output in exprInst.Outputs)
                        {
                            PinDataType type = output.Type.GetCoreType();
                            test(type, output);
                        }
                    }
                    else if (inst.FilterType.IsTemplate)
                    {
                        PinDataType type = inst.TypeParam.GetCoreType();
                        test(type, inst);
                    }
                }

                // IO pins
                foreach (MacrofilterInput input in macro.Inputs)
                {
                    PinDataType type = input.DataType.GetCoreType();
                    test(type, input);
                }
                foreach (MacrofilterOutput output in macro.Outputs)
                {
                    PinDataType type = output.DataType.GetCoreType(); ;
                    test(type, output);
                }
                // registers
                foreach (MacrofilterRegister reg in macro.Registers)
                {
                    PinDataType type = reg.DataType.GetCoreType(); ;
                    test(type, reg);
                }
            }
            // pass three - finalize
            // non recursive
            foreach (var ut in programUserTypes)
            {
                // Each other user type that directly contains this one adds itself once, however
                // many fields match, so a struct Line with two Point fields adds 1 to Point. A
                // type is never counted as using itself.
                foreach (var other in programUserTypes)
                {
                    if (other != ut && other.type.Contains(ut.type, false))
                    {
                        typesDict[ut.pinType].Add(other);
                    }
                }
            }
            foreach (GlobalParameterPort param in program.AllGlobalParameters)
            {
                // A parameter without a parent module is treated as unlocked and is always
                // counted; queues below follow the same rule.
                if ((param.ParentModule?.IsLocked ?? false) && param.Access == GlobalParameterAccess.Private)
                {
                    continue; // skip parameters from locked module which are not accessible anywhere else
                }

                PinDataType type = param.DataType.GetCoreType();
                test(type, param);
            }
            foreach (QueuePort queue in program.AllQueues)
            {
                if ((queue.ParentModule?.IsLocked ?? false) && queue.Access == GlobalParameterAccess.Private)
                {
                    continue; // skip queues from locked module which are not accessible anywhere else
                }

                PinDataType type = queue.DataType.GetCoreType();
                test(type, queue);
            }

            // Counts are read back through the shared PinDataType keys, keeping the repository
            // order.
            return programUserTypes.Select(ut => Tuple.Create(ut.type, typesDict[ut.pinType].Count)).ToList();
        }
    }
}
