public enum DisplayScale
{
    DataTable
}
