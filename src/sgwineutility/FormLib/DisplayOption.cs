public enum DisplayOption
{
    RawQuery
}
