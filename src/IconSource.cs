/// <summary>
/// The state icons of the icon library.
/// </summary>
internal enum IconSource
{
    Deleted,
    Form,
    Error,
    Notebook,
    Script,
    Removed,
    Saved,
    NewScript,
    Edited
}
