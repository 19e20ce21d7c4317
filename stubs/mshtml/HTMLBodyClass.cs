// Stand-in for the browser DOM class mshtml.HTMLBodyClass: the body element.
namespace mshtml;

public interface HTMLBodyClass : IHTMLElement, IHTMLDOMNode {
}
