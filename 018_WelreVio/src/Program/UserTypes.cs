using System.Linq;

namespace WelreVio.Program
{
    /// <summary>
    /// A user type defined in a module of the program.
    /// </summary>
    public class ModuleUserType : UserType
    {
        public ModuleUserType(string name, Amr.Union @base, ProgramModule module) : base(name, @base)
        {
            Module = module;
            ModuleName = module?.Name;
        }

        public ProgramModule Module { get; private set; }

        /// <summary>
        /// The module that holds the type; it follows the type when the type is moved.
        /// </summary>
        public string ModuleName { get; internal set; }

        /// <summary>
        /// Whether the type uses only types of its own module (or no user types), so it can live in that module alone.
        /// </summary>
        public bool IsContainedInSingleModule =>
            Amr.Type.Env.UserTypes.Where(t => Type != null && t.Name != Name && ContainsType(Type, t.Name)).Select(t => Repository.UserTypeRepository.GetUserType(t.Name))
                .All(t => !(t is ModuleUserType other) || other.ModuleName == ModuleName);

        private static bool ContainsType(Amr.Type type, string name)
        {
            if (type.GetRootType().Kind != Amr.TypeKind.Struct) return false;
            var structType = type.asStructType();
            return Enumerable.Range(0, structType.FieldCount).Any(i => new PinDataType(structType.GetFieldType(i).Name).GetCoreTypeName() == name);
        }
    }

    /// <summary>
    /// A user type that a library file of types brings.
    /// </summary>
    public class LibraryUserType : UserType
    {
        public LibraryUserType(string name, Amr.Union @base, string libraryPath) : base(name, @base) { LibraryPath = libraryPath; }

        public string LibraryPath { get; }
    }
}
