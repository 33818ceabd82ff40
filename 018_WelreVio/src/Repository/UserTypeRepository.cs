using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Expressions;
using WelreVio.Program;
using WelreVio.ProgramAnalysis;
using static ZENLEVIO.Common.Translator;
using Type = Amr.Type;

namespace WelreVio.Repository
{

    /// <summary>
    /// This class provides access to user defined types and their management (add, remove, etc.).
    /// </summary>
    public static class UserTypeRepository
    {
        #region Public accesss to types

        /// <summary>
        /// Checks for type existence.
        /// </summary>
        public static bool HasUserType(UserType type)
        {
            return _types.Contains(type);
        }

        /// <summary>
        /// Checks for type existence.
        /// </summary>
        public static bool HasUserType(string typeName)
        {
            return _types.Any(ut => string.Compare(ut.Name, typeName, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Returns true if there are some user defined types.
        /// </summary>
        public static bool HasUserTypes()
        {
            return _types.Count > 0;
        }

        /// <summary>
        /// Returns true if there are some library user defined types.
        /// </summary>
        public static bool HasLibraryUserTypes()
        {
            return _types.Any(ut => ut is LibraryUserType);
        }

        /// <summary>
        /// Returns true if there are some library user defined types from specified library.
        /// </summary>
        public static bool HasLibraryUserTypes(string libraryPath)
        {
            return _types.Any(ut => ut is LibraryUserType && (ut as LibraryUserType).LibraryPath == libraryPath);
        }

        /// <summary>
        /// Returns true if there are some module user defined types.
        /// </summary>
        public static bool HasModuleUserTypes()
        {
            return _types.Any(ut => ut is ModuleUserType);
        }

        /// <summary>
        /// Returns true if there are some module user defined types from specified program module.
        /// </summary>
        public static bool HasModuleUserTypes(string moduleName)
        {
            return _types.Any(ut => ut is ModuleUserType && (ut as ModuleUserType).ModuleName == moduleName);
        }

        /// <summary>
        /// Gets specified type.
        /// </summary>
        public static UserType GetUserType(string typeName)
        {
            // This returns the first case-insensitive match, or null if there is none.
            return _types.Find(ut => string.Compare(ut.Name, typeName, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        /// <summary>
        /// Gets read-only list of all user defined types.
        /// </summary>
        public static IList<UserType> GetUserTypes()
        {
            // The view is live: it reflects later adds and removes but cannot be modified through
            // it.
            return _types.AsReadOnly();
        }

        /// <summary>
        /// Gets collection of all library user types.
        /// </summary>
        public static IEnumerable<LibraryUserType> GetLibraryUserTypes()
        {
            // The query is lazy and reads _types whenever it is enumerated, so callers that modify
            // the repository while enumerating must copy it first.
            return _types.OfType<LibraryUserType>();
        }

        /// <summary>
        /// Gets collection of library user types from specified library.
        /// </summary>
        public static IEnumerable<LibraryUserType> GetLibraryUserTypes(string libraryPath)
        {
            return _types.OfType<LibraryUserType>().Where(ut => ut.LibraryPath == libraryPath);
        }

        /// <summary>
        /// Gets collection of all module user types.
        /// </summary>
        public static IEnumerable<ModuleUserType> GetModuleUserTypes()
        {
            return _types.OfType<ModuleUserType>();
        }

        /// <summary>
        /// Gets collection of module user types from specified program module.
        /// </summary>
        public static IEnumerable<ModuleUserType> GetModuleUserTypes(string moduleName)
        {
            return _types.OfType<ModuleUserType>().Where(ut => ut.ModuleName == moduleName);
        }

        /// <summary>
        /// Gets collection of all user type names.
        /// </summary>
        public static IEnumerable<string> GetUserTypeNames()
        {
            return _types.Select(ut => ut.Name);
        }

        /// <summary>
        /// Gets collection of all library user type names.
        /// </summary>
        public static IEnumerable<string> GetLibraryUserTypeNames()
        {
            return _types.Where(ut => ut is LibraryUserType).Select(ut => ut.Name);
        }

        /// <summary>
        /// Gets collection of library user type names from specified library.
        /// </summary>
        public static IEnumerable<string> GetLibraryUserTypeNames(string libraryPath)
        {
            return _types.Where(ut => ut is LibraryUserType && (ut as LibraryUserType).LibraryPath == libraryPath).Select(ut => ut.Name);
        }

        /// <summary>
        /// Gets collection of all module user type names.
        /// </summary>
        public static IEnumerable<string> GetModuleUserTypeNames()
        {
            return _types.Where(ut => ut is ModuleUserType).Select(ut => ut.Name);
        }

        /// <summary>
        /// Gets collection of module user type names from specified program module.
        /// </summary>
        public static IEnumerable<string> GetModuleUserTypeNames(string moduleName)
        {
            return _types.Where(ut => ut is ModuleUserType && (ut as ModuleUserType).ModuleName == moduleName).Select(ut => ut.Name);
        }

        #endregion

        #region Removing

        /// <summary>
        /// Removes all user defined types from environment.
        /// </summary>
        public static void RemoveUserTypes()
        {
            // Remove already refreshes the verification context, but the type environment is
            // cleared here as well because Remove only drops the types that are currently listed.
            Remove(GetUserTypes());
            // This instruction has to be here because a user type in expression
            // can be created only if it was defined by "def" instruction.
            Type.Env.RemoveUserTypes();
        }

        /// <summary>
        /// Removes all library user defined types from environment.
        /// </summary>
        public static void RemoveLibraryUserTypes()
        {
            Remove(GetLibraryUserTypes());
        }

        /// <summary>
        /// Removes all library user defined types from specified library from environment.
        /// </summary>
        public static void RemoveLibraryUserTypes(string libraryPath)
        {
            Remove(GetLibraryUserTypes(libraryPath));
        }

        /// <summary>
        /// Removes all module user defined types from environment.
        /// </summary>
        public static void RemoveModuleUserTypes()
        {
            Remove(GetModuleUserTypes());
        }

        //Method without envronment refresh
        private static void InternalRemove(UserType type)
        {
            // Unknown or null types are ignored, so removing the same type twice is harmless.
            if (type == null || !_types.Contains(type))
            {
                return;
            }
            _types.Remove(type);

            // The property source cache and the type environment are keyed by name, so both
            // entries are dropped along with the list entry.
            DataTypePropertySource.ForgetType(new PinDataType(type.Name));
            Type.Env.RemoveUserType(type.Name);
        }

        /// <summary>
        /// Removes collection of user defined types from environment.
        /// </summary>
        public static void Remove(IEnumerable<UserType> types)
        {
            if (types == null)
			{
				return;
			}
            // The snapshot is required because the GetXxxUserTypes queries are lazy over _types,
            // and removing while enumerating them would throw.
            foreach (UserType type in types.ToList())
            {
                InternalRemove(type);
            }
            // Refreshing is called here because user types in expression
            // can be created only if they were defined by "def" instruction.
            RefreshExpressionsEnvironment();
        }

        /// <summary>
        /// Removes user defined type from environment.
        /// </summary>
        public static void Remove(UserType type)
        {
            InternalRemove(type);
            // Refreshing is called here because user types in expression
            // can be created only if they were defined by "def" instruction.
            RefreshExpressionsEnvironment();
        }
        #endregion

        #region Interchanging

        /// <summary>
        /// Changes uses of old type to new type. 
        /// </summary>
        public static void ChangeUserTypeUses(UserType oldType, UserType newType)
        {
            if (oldType == null)
            {
                throw new ArgumentNullException(nameof(oldType));
            }

            if (newType == null)
            {
                throw new ArgumentNullException(nameof(newType));
            }

            // The cached properties for the old name are dropped before the rename so that no
            // stale entry survives under the old name.
            DataTypePropertySource.ForgetType(new PinDataType(oldType.Name));

            Type.Env.ChangeUserTypeUses(oldType.Name, newType.Name);

            // Only union-kind module types are rewritten here. Struct fields and library types are
            // not touched by this loop.
            foreach (UserType type in _types)
            {
                ModuleUserType moduleType = type as ModuleUserType;
                if (moduleType != null && moduleType.Kind == Amr.TypeKind.Union)
                {
                    Amr.List subtypes = moduleType.Base.asUnion().Value.asList();
                    for (int subtypeIndex = 0; subtypeIndex < subtypes.Count; subtypeIndex++)
                    {
                        Amr.String subtypeDef = subtypes[subtypeIndex].asStruct()["Type"].asUnion().Value.asString();
                        if (UserType.IsRelatedTypeName(subtypeDef.Value, oldType.Name))
                        {
                            // Replace swaps every occurrence of the old name within the definition
                            // string. For example, "List[Type=\"Point\"]" with Point→Pt gives
                            // "List[Type=\"Pt\"]".
                            subtypeDef.Value = subtypeDef.Value.Replace(oldType.Name, newType.Name);
                        }
                    }
                }
            }
        }
        #endregion

        #region Adding

        /// <summary>
        /// Adds user to the list of types based on Amr.List stored in project file.
        /// </summary>
        public static void AddModuleUserTypes(Amr.List types, ProgramModule module)
        {
            Add(FromAmrModule(types, module));
        }

        /// <summary>
        /// Adds user to the list of types based on Amr.List stored in project file.
        /// </summary>
        public static void AddLibraryUserTypes(Amr.List types, string libraryPath)
        {
            Add(FromAmrLibrary(types, libraryPath));
        }

        /// <summary>
        /// Adds collection of user defined types. In case of problem (e.g. Type.Name already exists),
        /// the exception is thrown.
        /// </summary>
        public static void Add(IEnumerable<UserType> types)
        {
            if (types == null)
            {
                throw new ArgumentNullException(nameof(types));
            }

            // Validation and the duplicate-name check run over the whole batch before anything is
            // registered, so a rejected batch leaves the repository unchanged.
            List<UserType> sortedTypes = SortUserTypesInUsageOrder(types);
            foreach (UserType type in sortedTypes)
            {
                if (!type.IsValid)
                {
                    throw new ArgumentException("Type '" + type.Name + "' is not valid. " +
                        type.GetTypeInvalidReason());
                }
                // This only compares against types already stored, so two types in the same batch
                // with the same name both pass this check.
                if (HasUserType(type.Name))
                {
                    throw new ArgumentException(
                        string.Format("Type '{0}' already exists", type.Name));
                }
            }
            // Registration follows dependency order so that each struct's field types are already
            // known to the expression environment when it is defined.
            foreach (UserType type in sortedTypes)
            {
                VerificationContext.AddUserType(type.Name, DataHelper.SerializeAmr(Type.WriteTypeToData(type.Type)));
                Type.Env.AddTypeDef(type.Name, type.Type);
            }
            // The stored list keeps the sorted order.
            _types.AddRange(sortedTypes);
        }

        /// <summary>
        /// Adds user defined type. In case of problem (e.g. Type.Name already exists),
        /// the exception is thrown.
        /// </summary>
        public static void Add(UserType type)
        {
            if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}
            // Unlike the batch overload, this does not sort and does not add the invalid reason to
            // the message.
            if (!type.IsValid)
			{
				throw new ArgumentException(
                    string.Format("Type '{0}' is not valid", type.Name));
			}
            // Names are matched case-insensitively, so "Point" and "point" clash.
            if (HasUserType(type.Name))
            {
                throw new ArgumentException(
                    string.Format("Type '{0}' already exists", type.Name));
            }

            VerificationContext.AddUserType(type.Name, DataHelper.SerializeAmr(Type.WriteTypeToData(type.Type)));
            Type.Env.AddTypeDef(type.Name, type.Type);
            _types.Add(type);
        }

        #endregion

        #region Serialize/deserialize

        /// <summary>
        /// Converts collection of user defined types to Amr.List. It can be saved in project file
        /// and reconstructed later using FromAmrModule() or FromAmrLibrary() method.
        /// </summary>
        public static Amr.List ToAmr(IEnumerable<UserType> types)
        {
            // Each element holds only the name and base definition. The module or library owner is
            // not saved and must be supplied again when loading.
            Amr.List serializedTypes = new Amr.List("TypeDef");
            foreach (UserType type in types)
            {
                Amr.Struct subType = new Amr.Struct(Type.Env.GetType("TypeDef"));

                subType["Name"].asString().Value = type.Name;
                subType.SetField("BaseType", type.Base);
                serializedTypes.Add(subType);
            }
            return serializedTypes;
        }

        /// <summary>
        /// Converts Amr.List (loaded from file) to collection of user defined types.
        /// </summary>
        public static IEnumerable<UserType> FromAmrModule(Amr.List serializedTypes, ProgramModule module)
        {
            // A null list yields null rather than an empty collection, and AddModuleUserTypes then
            // throws ArgumentNullException from Add.
            if (serializedTypes == null)
            {
                return null;
            }

            List<UserType> types = new List<UserType>();

            for (int i = 0; i < serializedTypes.Count; ++i)
            {
                Amr.Struct subType = serializedTypes[i].asStruct();
                types.Add(new ModuleUserType(subType["Name"].asString().Value,
                    subType["BaseType"].asUnion(), module));
            }

            return types;
        }

        /// <summary>
        /// Converts Amr.List (loaded from file) to collection of user defined types.
        /// </summary>
        public static IEnumerable<UserType> FromAmrLibrary(Amr.List serializedTypes, string libraryPath)
        {
            if (serializedTypes == null)
            {
                return null;
            }

            List<UserType> types = new List<UserType>();

            for (int i = 0; i < serializedTypes.Count; ++i)
            {
                Amr.Struct subType = serializedTypes[i].asStruct();
                types.Add(new LibraryUserType(subType["Name"].asString().Value,
                    subType["BaseType"].asUnion(), libraryPath));
            }

            return types;
        }

        #endregion

        #region Types sorting and environment refreshing

        // Some user defined types are based on structures defined by other user types.
        // For this reason it is important to sort types so treat fist those, on which
        // other types depend. E.g. so on first place we have type "Polygon2D", which
        // is a structure containing "List[Type="Point2i"]" - a list of points, which are
        // also a user defined structures.
        private static List<UserType> SortUserTypesInUsageOrder( IEnumerable<UserType> types)
        {
            // Types are placed in passes: each pass appends every pending type whose struct fields
            // are already resolvable, and passes repeat until one adds nothing. A field counts as
            // resolved if its core type is already sorted, is a library type, or is a valid
            // non-complex type. Non-struct bases have no field check and are placed in the first
            // pass.
            var typesNotChecked = new List<UserType>(types);
            var sortedTypes = new List<UserType>();

            // Library types are read from the repository as it stands now, so a struct field
            // naming a library type already added does not hold its owner back. Module types
            // already in the repository do not get the same treatment.
            var libTypes = GetLibraryUserTypes().ToList();

            bool typeSortedInLastIteration;
            do
            {
                typeSortedInLastIteration = false;

                //iterate through types not checked yest
                foreach (UserType type in typesNotChecked)
                {
                    Amr.List subtypes = type.Base.Value.asList();

                    bool allFieldsTypesAreSorted = true;

                    if (type.Base.TypeName == "StructType")
                    {
                        //iterate though all subtypes of this type's definition
                        for (int i = 0; i < subtypes.Count && allFieldsTypesAreSorted == true; i++)
                        {
                            string fieldName = subtypes[i].asStruct()["Name"].asString().Value;
                            PinDataType fieldType = new PinDataType(
                                subtypes[i].asStruct()["Type"].asUnion().Value.asString().Value);
                            string fieldCoreTypeName = fieldType.GetCoreTypeName();

                            bool isInSortedTypes = sortedTypes.Any(ut => ut.Name == fieldCoreTypeName);
                            bool isInLibrary = libTypes.Any(ut => ut.Name == fieldCoreTypeName);
                            bool isSimpleValue = fieldType.IsValid && fieldType.ToAmrType().
                                GetSetting(Amr.TypeSettings.ComplexType) == false;

                            //Problem occurs when type is unsorted
                            if (isInSortedTypes == false && isInLibrary == false && isSimpleValue == false)
                            {
                                allFieldsTypesAreSorted = false;
                                break;
                            }
                        }
                    }

                    //adding type to the end of sorted types list                   
                    if (allFieldsTypesAreSorted == true)
                    {
                        sortedTypes.Add(type);
                        typeSortedInLastIteration = true;
                    }
                }

                // Except uses reference equality unless UserType overrides Equals, so only the
                // instances appended in this pass are dropped from the pending list.
                typesNotChecked = typesNotChecked.Except(sortedTypes).ToList();

            } while (typeSortedInLastIteration == true);

            //add all remaining types (which are not valid)
            sortedTypes.AddRange(types.Except(sortedTypes));
            return sortedTypes;
        }

        // Refreshes expressions environment, e.g. to handle structures containing instances
        // of user types.
        private static void RefreshExpressionsEnvironment()
        {
            // The context is rebuilt from scratch in list order. This relies on _types holding
            // dependencies before the types that use them, which Add(IEnumerable) keeps.
            VerificationContext.RemoveUserTypes();
            foreach (UserType type in _types)
            {
                VerificationContext.AddUserType(type.Name, DataHelper.SerializeAmr(Type.WriteTypeToData(type.Type)));
            }
        }

        #endregion

        #region Problems

        public static IEnumerable<IProgramProblem> GetUserTypeIssues(ProblemFiltrationOptions options)
        {
            foreach (var type in _types)
            {
                // A type that fails validity or instantiability is reported once, and its module
                // check is skipped.
                if (!type.IsValid || !type.IsInstantiable)
                {
                    yield return new UserTypeProblem(type, Tr("User defined type \"{0}\" is not valid.", type.Name));
                    continue;
                }

                var moduleUserType = type as ModuleUserType;
                // Structs mixing fields from several program modules get a separate error.
                if (moduleUserType != null && !moduleUserType.IsContainedInSingleModule)
                {
                    yield return new UserTypeProblem(type, Tr("User defined structure type \"{0}\" contains fields based on user types from different program modules.", type.Name));
                }
            }
        }
        #endregion

        #region Private members

        /// <summary>
        /// This single static store is shared by the whole process, and it is not synchronized.
        /// </summary>
        private static readonly List<UserType> _types = new List<UserType>();

        #endregion
    }

    internal class UserTypeProblem: IProgramProblem, ISiblingFinder<IProgramProblem>
    {
        public UserTypeProblem(UserType type, string description)
        {
            // This gives a non-empty location even when the type is null or has no name.
            typeName = type != null && !string.IsNullOrEmpty(type.Name) ? type.Name : "UnknownType";
            this.description = description;
        }
        public string ProblemDescription { get { return description; } }
        public string ProblemLocation { get { return typeName; } }
        public string ToolTip { get { return description; } }
        public ProgramProblemLevel Level { get { return ProgramProblemLevel.Error; } }
        /// <summary>
        /// Every user type problem is an error that blocks running and cannot be ignored.
        /// </summary>
        public bool PreventsProgramExecution { get { return true; } }

        public bool CanBeIgnored { get { return false; } }
        public bool IsIgnored { get { return false; } }
        public MacrofilterVariant ParentMacrofilterVariant { get { return null; } }
        public ProgramModel ParentProgram { get { return null; } }

        public IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            // The problem holds no reference to a program model, so the same instance is valid for
            // any clone.
            return this;
        }

        string typeName;
        string description;
    }
}
