/// <summary>
/// What the user's close does to a borderless form: close it, or hide it.
/// </summary>
public enum CloseAction
{
    Close = 0,
    ShowIcon
}
