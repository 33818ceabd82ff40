// Stand-in for the maker's typed data library AmrLibrary.dll (see README): namespaces the callers
// import without using a name of theirs; a namespace exists only where a type is declared.
namespace Amr.Base { internal static class Namespace { } }
namespace Amr.Adk { internal static class Namespace { } }
namespace Amr.Sdk { internal static class Namespace { } }
namespace Amr.Generic { internal static class Namespace { } }
namespace Amr.Expression { internal static class Namespace { } }
namespace Amr.Lexemes { internal static class Namespace { } }
namespace Amr.AsLibrary { internal static class Namespace { } }
namespace Amr.EDO { internal static class Namespace { } }
namespace AmrLibrary { internal static class Namespace { } }
namespace AmrLibrary.Base { internal static class Namespace { } }
namespace AmrLibrary.Editors { internal static class Namespace { } }
