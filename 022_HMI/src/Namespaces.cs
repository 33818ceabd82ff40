// Namespaces of the HMI library that its users import without using a name of theirs; a
// namespace exists only where a type is declared.
namespace HMI.Serialization { internal static class Namespace { } }
namespace HMI.UI.Base { internal static class Namespace { } }
namespace HMI.Design { internal static class Namespace { } }
