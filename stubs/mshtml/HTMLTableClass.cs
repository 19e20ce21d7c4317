// Stand-in for the browser DOM class mshtml.HTMLTableClass: a table element.
namespace mshtml;

public interface HTMLTableClass : IHTMLTable, IHTMLElement {
}
