// Stand-in for the browser DOM interface mshtml.IHTMLTextRangeMetrics: where a text range lies.
namespace mshtml;

public interface IHTMLTextRangeMetrics {
    int offsetLeft { get; }
    int offsetTop { get; }
}
