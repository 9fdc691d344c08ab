/// <summary>
/// Kind of a record's content. The numbers are written to data files.
/// </summary>
public enum NodeKind
{
    None = 0,
    Text = 1, Document = 1, KindOne = 1, Note = 1,
    Rtf = 2, Report = 2, KindTwo = 2, Artwork = 2,
    Html = 3, Query = 3, KindThree = 3, Comment = 3,
    Image = 4, Table = 4, KindFour = 4,
    Unknown = 5, View = 5, KindFive = 5, Mixed = 5
}
