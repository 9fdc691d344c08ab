using System.Data;

/// <summary>
/// A content data set as a new user starts with it.
/// </summary>
internal static class SampleDataFactory
{
    internal static DataSet Create()
    {
        return ColumnNames.CreateDefaultData();
    }
}
