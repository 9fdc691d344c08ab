/// <summary>
/// Reads a record kind back from the number written to a data file.
/// </summary>
internal static class NodeKindParser
{
    internal static NodeKind Parse(string text)
    {
        int value;
        if (int.TryParse(text, out value) && System.Enum.IsDefined(typeof(NodeKind), value))
        {
            return (NodeKind)value;
        }
        return NodeKind.None;
    }
}
