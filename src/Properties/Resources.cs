namespace Properties
{
    /// <summary>
    /// The program's own resource strings.
    /// </summary>
    internal static class Resources
    {
        /// <summary>A blank HTML page.</summary>
        internal static string element_void
        {
            get { return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"></head><body></body></html>"; }
        }

        /// <summary>The message for a tab length out of range ({0}: the length given).</summary>
        internal static string InvalidTabLength
        {
            get { return "タブ文字のスペース文字数 {0} は範囲外です。"; }
        }
    }
}
