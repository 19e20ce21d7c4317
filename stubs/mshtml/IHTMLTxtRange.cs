// Stand-in for the browser DOM interface mshtml.IHTMLTxtRange: a range of text in a document.
namespace mshtml;

public interface IHTMLTxtRange {
    string text { get; set; }
    string htmlText { get; }
    IHTMLElement parentElement();
    IHTMLTxtRange duplicate();
    void collapse(bool Start);
    int move(string Unit, int Count);
    int moveStart(string Unit, int Count);
    bool findText(string String, int count, int Flags);
    void pasteHTML(string html);
    void select();
    bool execCommand(string cmdID, bool showUI, object value);
    bool queryCommandSupported(string cmdID);
    bool queryCommandEnabled(string cmdID);
    object queryCommandValue(string cmdID);
}
