// Stand-in for the browser DOM interface mshtml.IHTMLStyle: the inline style of an element.
namespace mshtml;

public interface IHTMLStyle {
    object fontSize { get; set; }
}
