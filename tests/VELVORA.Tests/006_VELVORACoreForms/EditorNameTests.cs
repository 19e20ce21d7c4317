using VELVORA.Core.Forms.Editors;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A field name "Table#Column" names its lookup table by the part before the last "#".
    /// </summary>
    public class EditorNameTests
    {
        [Fact]
        public void TheTableNameIsThePartBeforeTheHash()
        {
            Assert.Equal("Kunde", EditorName.CreateTableNameFrom("Kunde#1", "", null));
        }
    }
}
