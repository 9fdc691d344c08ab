/// <summary>
/// What a path names; the order is that of the path-kind combo box.
/// </summary>
internal enum PathKind
{
    File = 0,
    Directory,
    Special,
    Url,
    Invalid,
    None
}
