// Stand-in for the browser DOM interface mshtml.IHTMLTableRow: a row of a table.
namespace mshtml;

public interface IHTMLTableRow {
    int sectionRowIndex { get; }
    IHTMLElementCollection cells { get; }
    object insertCell(int index = -1);
    void deleteCell(int index);
}
