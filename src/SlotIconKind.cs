/// <summary>
/// The status icons of the icon library.
/// </summary>
internal enum SlotIconKind
{
    Online,
    Certified,
    Offline,
    Searching,
    Exported,
    Data,
    Deleted,
    Replaced,
    NewMachine,
    Pending
}
