/// <summary>
/// Tag of a record node: its name (id), title, description, author, location, url and kind.
/// </summary>
public sealed class RecordData
{
    private string name = string.Empty;
    private string title = string.Empty;
    private string description = string.Empty;
    private string author = string.Empty;
    private string location = string.Empty;
    private string url = string.Empty;
    private NodeKind kind = NodeKind.None;

    internal string GetName() { return this.name; }
    internal void SetName(string value) { this.name = value; }
    internal string GetTitle() { return this.title; }
    internal void SetTitle(string value) { this.title = value; }
    internal string GetDescription() { return this.description; }
    internal void SetDescription(string value) { this.description = value; }
    internal string GetAuthor() { return this.author; }
    internal void SetAuthor(string value) { this.author = value; }
    internal string GetLocation() { return this.location; }
    internal void SetLocation(string value) { this.location = value; }
    internal string GetUrl() { return this.url; }
    internal void SetUrl(string value) { this.url = value; }
    internal NodeKind GetKind() { return this.kind; }
    internal void SetKind(NodeKind value) { this.kind = value; }
}
