// Stand-in for the MSHTML COM interop (Microsoft.mshtml: HTMLDocument and its selection), which this platform lacks:
// only the members the program calls. A browser engine's DOM document that implements it can be cast to it.
namespace mshtml
{
    public interface HTMLDocument
    {
        IHTMLSelectionObject selection { get; }
    }

    public interface IHTMLSelectionObject
    {
        string type { get; }
    }
}
