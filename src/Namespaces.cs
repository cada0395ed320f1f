// Namespaces that files import but take nothing from; each needs one type to exist.
namespace Excel4Cytetia.Resources
{
    internal static class NamespaceMarker
    {
    }
}

namespace Excel4Cytetia.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace Excel4Cytetia.Controls.Ribbons
{
    internal static class NamespaceMarker
    {
    }
}
