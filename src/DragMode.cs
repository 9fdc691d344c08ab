/// <summary>
/// What dragging a node does: move it, nothing, or move it (copy with Ctrl).
/// </summary>
internal enum DragMode
{
    Move = 0, Normal = 0, MoveOnly = 0, none = 0,
    Disabled = 1, None = 1, replica = 1,
    MoveOrCopy = 2, AllowCopy = 2, copy = 2
}
