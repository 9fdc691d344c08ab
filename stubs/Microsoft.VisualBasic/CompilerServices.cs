// Stand-in for the Microsoft.VisualBasic.CompilerServices namespace, which a file imports and does not use.
namespace Microsoft.VisualBasic.CompilerServices
{
    internal static class NamespaceAnchor
    {
    }
}
