// Stand-in for the browser DOM interface mshtml.IHTMLChangeLog: the changes of a document.
namespace mshtml;

public interface IHTMLChangeLog {
}
