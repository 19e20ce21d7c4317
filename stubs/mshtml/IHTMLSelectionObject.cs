// Stand-in for the browser DOM interface mshtml.IHTMLSelectionObject: the selection of a document.
namespace mshtml;

public interface IHTMLSelectionObject {
    string type { get; }
    object createRange();
    void empty();
}
