// Stand-in for the browser DOM interface mshtml.IMarkupContainer2: a document that can log its changes.
namespace mshtml;

public interface IMarkupContainer2 {
    void CreateChangeLog(IHTMLChangeSink pChangeSink, out IHTMLChangeLog ppChangeLog, int fForward, int fBackward);
}
