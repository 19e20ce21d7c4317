// Stand-in for the browser DOM interface mshtml.IHTMLElementCollection: the elements of a table, a row, ...
using System.Collections;

namespace mshtml;

public interface IHTMLElementCollection : IEnumerable {
    int length { get; }
}
