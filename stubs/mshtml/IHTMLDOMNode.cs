// Stand-in for the browser DOM interface mshtml.IHTMLDOMNode: a node that holds other nodes.
namespace mshtml;

public interface IHTMLDOMNode {
    IHTMLDOMNode removeChild(object oldChild);
}
