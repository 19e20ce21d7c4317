// Stand-in for the browser DOM class mshtml.HTMLTableCellClass: a table cell element.
namespace mshtml;

public interface HTMLTableCellClass : IHTMLTableCell, IHTMLElement {
}
