using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using VELVORA.GEObüro.Adresse.Data;
using VELVORA.GEObüro.Adresse.Kontaktdaten;
using VELVORA.GEObüro.Contracts.Data;
using Xunit;

namespace VELVORA.Tests.GEObuero.Adresse
{
    /// <summary>
    /// A changed base number of an address is carried over to its other numbers: each keeps its
    /// own extension, however it is written. A changed e-mail reaches only the sub-address entries
    /// that hold a part of its old value.
    /// </summary>
    public class KontaktdatenTests
    {
        [Fact]
        public void PhoneNumberChanges_KeepsTheExtensionOfANumberWrittenWithoutSpaces()
        {
            var changes = new PhoneNumberChanges("0711 1234-10", "0711 5678-10");

            Assert.Equal("0711 5678-25", changes.ApplyChangesTo("07111234-25"));
            Assert.Equal("0711 5678-25", changes.ApplyChangesTo("0711 1234-25"));
        }

        [Fact]
        public void SubAdressen_AnEmailThatSharesNoPartWithTheOldValueStaysUnchanged()
        {
            var tabelle = new DataTable();
            foreach (var (name, typ) in new[] { ("#Adresse", typeof(int)), ("Typ", typeof(int)), ("Wert", typeof(string)),
                         ("_Wert", typeof(string)), ("Name", typeof(string)) })
                tabelle.Columns.Add(name, typ);
            DataRow eintrag = tabelle.Rows.Add(1, (int)Kommunikationstyp.Email, "info@berg.de", DBNull.Value, "Büro");
            var ziel = tabelle.Clone();
            DataRow unterAdresse = ziel.Rows.Add(2, (int)Kommunikationstyp.Email, "mueller@firma.de", DBNull.Value, "Büro");
            tabelle.AcceptChanges();
            ziel.AcceptChanges();
            eintrag["Wert"] = "info@berg-vermessung.de";
            var geänderteAdressen = new List<int>();
            // Copying to the sub-addresses uses neither the repository nor the address helper,
            // whose setup reads the database.
            var controller = FormatterServices.GetUninitializedObject(typeof(KontaktdatenController));

            typeof(KontaktdatenController).GetMethod("ModifyRows", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, new object[] { ziel, geänderteAdressen, eintrag });

            Assert.Equal(DataRowState.Unchanged, unterAdresse.RowState);
            Assert.Empty(geänderteAdressen);
        }
    }
}
