namespace csscript.Properties
{
    /// <summary>
    /// The process watcher's strings: the help shown over its lists and the prefix of its caption.
    /// </summary>
    internal static class Resources
    {
        internal static readonly string HELP_View_A1 = "Double-click or Enter: copy the entry and return to the last window.\r\n";
        internal static readonly string HELP_View_A2 = "Ctrl+C: copy only. F5: refresh the list.";
        internal static readonly string TitlePrefix = "Target: ";
    }
}
