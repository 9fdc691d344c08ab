/// <summary>
/// Where a dragged node may be dropped: into a node, into a node or the empty space, or the empty space only.
/// </summary>
internal enum DropPosition
{
    IntoNode = 0, TreeNodeOnly = 0, OnNode = 0, downAllowed = 0,
    Anywhere = 1, Both = 1, allAllowed = 1,
    TopLevelOnly = 2, RootOnly = 2, none = 2
}
