/// <summary>
/// Reads the fields of a node's <see cref="RecordData"/> tag.
/// </summary>
internal static class RecordHelper
{
    internal static string GetRecordName(object tag)
    {
        RecordData record = tag as RecordData;
        return record == null ? string.Empty : record.GetName();
    }

    internal static void ReadRecord(object tag, out string name, out string description, out string author, out string location, out string url, out NodeKind kind)
    {
        RecordData record = tag as RecordData ?? new RecordData();
        name = record.GetName();
        description = record.GetDescription();
        author = record.GetAuthor();
        location = record.GetLocation();
        url = record.GetUrl();
        kind = record.GetKind();
    }
}
