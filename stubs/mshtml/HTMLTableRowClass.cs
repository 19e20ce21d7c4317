// Stand-in for the browser DOM class mshtml.HTMLTableRowClass: a table row element.
namespace mshtml;

public interface HTMLTableRowClass : IHTMLTableRow, IHTMLElement {
}
