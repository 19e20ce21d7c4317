/*
 * Checks FlurstücksinfoVerifier over a repository whose DataSource holds one deleted, one
 * unchanged and two added rows; a name that repeats another only in case must stop the save and
 * mark the repeating row.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.Flurstücksinfo;
using Xunit;

namespace VELVORA.Tests.GEObuero.Orte
{
    /// <summary>
    /// The catalogue of parcel information: the check before saving that names and short names
    /// stay unique.
    /// </summary>
    public class FlurstücksinfoTests
    {
        [Fact]
        public void Verify_ChecksTheChangedRowsBesideADeletedRow()
        {
            var tabelle = new DataTable();
            tabelle.Columns.Add("ID", typeof(int));
            tabelle.Columns.Add("Name", typeof(string));
            tabelle.Columns.Add("Kurzname", typeof(string));
            tabelle.Rows.Add(1, "Baulast", "BL");
            tabelle.Rows.Add(2, "Altlast", "AL");
            tabelle.AcceptChanges();
            // The deleted row stays in Rows with state Deleted, so the added rows sit at indexes 2
            // and 3.
            tabelle.Rows[0].Delete();
            tabelle.Rows.Add(3, "Grenzstein", "GS");
            DataRow doppelt = tabelle.Rows.Add(4, "altlast", "XX");

            var verifier = new FlurstücksinfoVerifier(Fake<IBaseRepository>.Of(("DataSource", tabelle)));

            Assert.Throws<CancelException>(() => verifier.Verify());
            Assert.Equal(new[] { "", "Speichern nicht möglich, Name oder Kurzname bereits vergeben." },
                new[] { tabelle.Rows[2].RowError, doppelt.RowError });
        }
    }
}
