// Stand-ins for namespaces of bought assets that the scripts import and use nothing from: one empty class each, so
// that the using lines compile.
namespace SImpleCarShow { public static class NamespaceStandIn { } }
namespace EasyBuildSystem.Features.Famous.Car { public static class NamespaceStandIn { } }
namespace Sound { public static class NamespaceStandIn { } }
namespace Entities.Vehicles { public static class NamespaceStandIn { } }
