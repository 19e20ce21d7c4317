/*
 * Checks that the body content and the style block are cut out of a page whose tags carry no
 * attributes. GetStyle returns the style block with a type="text/css" attribute added.
 */
using VELVORA.Core.IO;
using Xunit;

namespace VELVORA.Tests.CoreIO
{
    public class HtmlDocumentTests
    {
        [Fact]
        public void GetBodyInsideAndGetStyle_ReadTagsWithoutAttributes()
        {
            const string html = "<html><head><style>td { color: red; }</style></head><body><p>Auftrag</p></body></html>";

            Assert.Equal("<p>Auftrag</p>", HtmlDocument.GetBodyInside(html, false));
            Assert.Equal("<style type=\"text/css\">td { color: red; }</style>", HtmlDocument.GetStyle(html));
        }
    }
}
