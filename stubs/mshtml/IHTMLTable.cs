// Stand-in for the browser DOM interface mshtml.IHTMLTable: a table element.
namespace mshtml;

public interface IHTMLTable {
    IHTMLElementCollection rows { get; }
    object insertRow(int index);
    void deleteRow(int index);
}
