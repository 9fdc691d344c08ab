/// <summary>
/// What the formatting toolbar shows: every item, or the plain-text items only.
/// </summary>
internal enum ToolbarState
{
    Normal = 0,
    Locked = 1, TextEdit = 1, Minimal = 1
}
