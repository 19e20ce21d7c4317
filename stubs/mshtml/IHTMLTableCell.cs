// Stand-in for the browser DOM interface mshtml.IHTMLTableCell: a cell of a table row.
namespace mshtml;

public interface IHTMLTableCell {
    int cellIndex { get; }
}
