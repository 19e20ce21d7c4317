/*
 * Checks three lookup configurators on real DevExpress and DataTable objects: the rows the
 * order-type filter leaves and the columns it hides, the storage-location editor's null handling,
 * and the colouring of locked users.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms.Editors.Configurators;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// The configurators set up the lookups of their tables: which columns stay hidden, which
    /// rows the pick list offers and how it shows them.
    /// </summary>
    public class ConfiguratorTests
    {
        [Fact]
        public void OrderTypesAreOfferedForTheSelectedCompanyAndUnlockedWithTheirFilterColumnsHidden()
        {
            // The company selection reports company 2. Of the rows (1, company 1, open), (2,
            // company 2, locked) and (3, company 2, open), only row 3 remains.
            var configurator = new GBAuftragsartConfigurator(Fake<IFirmaSelection>.Of(("FirmaId", (int?)2)));
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("#Firma", typeof(int));
            table.Columns.Add("gesperrt", typeof(int));
            table.Rows.Add(1, 1, 0);
            table.Rows.Add(2, 2, 1);
            table.Rows.Add(3, 2, 0);

            configurator.FindFilter.BeginFiltering(table.DefaultView);

            Assert.Equal(new[] { 3 }, table.DefaultView.Cast<DataRowView>().Select(r => (int)r["ID"]));
            // The hidden field names are held in upper case.
            Assert.Contains("#FIRMA", configurator.HiddenFields);
            Assert.Contains("GESPERRT", configurator.HiddenFields);
        }

        [Fact]
        public void AStorageLocationMayStayEmptyAndThenShowsUndefined()
        {
            var edit = new RepositoryItemSearchLookUpEdit();

            new GBLagerortConfigurator().Configure(edit);

            // A null value is allowed and is shown as the prompt text instead of an empty box.
            Assert.Equal(DefaultBoolean.True, edit.AllowNullInput);
            Assert.Equal("<undefiniert>", edit.NullText);
            Assert.True(edit.NullValuePromptShowForEmptyValue);
        }

        [Fact]
        public void LockedUsersAreShownInBlue()
        {
            var configurator = new GBBenutzerLookUpEditConfigurator();
            // The unlocked entry starts out blue, so the check shows that SetTextColor with 0
            // changes the colour rather than leaving it as it was.
            var gesperrt = new AppearanceObject { ForeColor = Color.Black };
            var normal = new AppearanceObject { ForeColor = Color.Blue };

            configurator.SetTextColor(gesperrt, 1);
            configurator.SetTextColor(normal, 0);

            Assert.Equal(Color.Blue, gesperrt.ForeColor);
            Assert.NotEqual(Color.Blue, normal.ForeColor);
        }
    }
}
