// Stand-in for the browser DOM interface mshtml.IHTMLElement: an element of an HTML document.
namespace mshtml;

public interface IHTMLElement {
    string tagName { get; }
    string innerText { get; set; }
    string outerHTML { get; set; }
    string className { get; set; }
    IHTMLStyle style { get; }
    IHTMLElement parentElement { get; }
    IHTMLElement offsetParent { get; }
    void setAttribute(string strAttributeName, object attributeValue, int lFlags);
    bool removeAttribute(string strAttributeName, int lFlags);
}
