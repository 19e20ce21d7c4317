using System.Reflection;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// A new grid row that the user left as it came (only defaults) counts as unchanged, so the
    /// grid removes it again.
    /// </summary>
    public class GridViewAuftragDataProviderTests
    {
        public class Position
        {
            public int Menge { get; set; }
            public bool Erledigt { get; set; }
            public string Text { get; set; }
        }

        [Fact]
        public void ANewObjectRowHoldingOnlyTheDefaultsOfItsNumberAndFlagIsUnchanged()
        {
            var isChangedObject = typeof(GridViewAuftragDataProvider).GetMethod("IsChangedObject", BindingFlags.Instance | BindingFlags.NonPublic);
            using (var provider = new GridViewAuftragDataProvider())
            {
                Assert.False((bool)isChangedObject.Invoke(provider, new object[] { new Position() }));
                Assert.True((bool)isChangedObject.Invoke(provider, new object[] { new Position { Menge = 3 } }));
            }
        }
    }
}
