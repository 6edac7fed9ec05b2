// Stand-in for the console framework's data namespaces. The plug-in names them in using directives
// (W2475FormManager.cs) but uses none of their types; a namespace exists only with a type in it.
namespace Talrelor.ACQUITY.Data
{
    // Marker: makes the namespace Talrelor.ACQUITY.Data exist.
    internal static class NamespaceMarker
    {
    }
}

namespace Talrelor.ACQUITY.Data.Methods
{
    // Marker: makes the namespace Talrelor.ACQUITY.Data.Methods exist.
    internal static class NamespaceMarker
    {
    }
}
