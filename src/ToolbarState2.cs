/// <summary>
/// What is selected in a tree editor, which decides its enabled buttons.
/// </summary>
internal enum ToolbarState2
{
    Root,
    Group,
    Item, Table = Item
}
