/// <summary>
/// Which named colours a list shows.
/// </summary>
internal enum ColorListFilter
{
    All = 0,
    NonSystem,
    SystemOnly
}
