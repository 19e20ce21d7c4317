// Stand-in for the browser DOM interface mshtml.IHTMLDocument2: an HTML document.
namespace mshtml;

public interface IHTMLDocument2 {
    string designMode { get; set; }
    IHTMLSelectionObject selection { get; }
    IHTMLElement createElement(string eTag);
    bool execCommand(string cmdID, bool showUI, object value);
    bool queryCommandSupported(string cmdID);
    bool queryCommandEnabled(string cmdID);
}
