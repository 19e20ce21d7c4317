// Stand-in for the browser DOM interface mshtml.IHTMLChangeSink: told when a document changes.
namespace mshtml;

public interface IHTMLChangeSink {
    void Notify();
}
