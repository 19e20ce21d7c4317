// Part of the stand-in for VELVORA.GEOgraf: the data set of a parcel import from GEOgraf as plain typed tables (parcels,
// owner addresses and the links between them, with the columns that GEObüro reads).
using System;
using System.Data;

namespace VELVORA.GEOgraf.Data
{
    public class FlurstücksDataSet : DataSet
    {
        public FlurstücksDataSet()
        {
            DataSetName = nameof(FlurstücksDataSet);
            Adressen = new AdressenDataTable();
            Flurstück = new FlurstückDataTable();
            AdressenFlurstück = new AdressenFlurstückDataTable();
            Tables.Add(Adressen);
            Tables.Add(Flurstück);
            Tables.Add(AdressenFlurstück);
            Relations.Add("Adressen_AdressenFlurstück", Adressen.Columns["ID"], AdressenFlurstück.Columns["AdresseId"]);
            Relations.Add("Flurstück_AdressenFlurstück", Flurstück.Columns["ID"], AdressenFlurstück.Columns["FlurstückId"]);
        }

        public AdressenDataTable Adressen { get; }

        public FlurstückDataTable Flurstück { get; }

        public AdressenFlurstückDataTable AdressenFlurstück { get; }

        private static void Spalten(DataTable table, Type typ, params string[] namen)
        {
            foreach (string name in namen)
                table.Columns.Add(name, typ);
        }

        /// <summary>
        /// Owner addresses; __Adresse is the id of the address in GEObüro (negative while it is new).
        /// </summary>
        public class AdressenDataTable : TypedTableBase<AdressenRow>
        {
            public AdressenDataTable()
            {
                TableName = "Adressen";
                Spalten(this, typeof(int), "ID", "__Adresse");
                Spalten(this, typeof(string), "Anrede", "AkademischerGrad", "Nachname_Firma", "Vorname", "Strasse", "Nr", "Plz", "Ort");
                PrimaryKey = new[] { Columns["ID"] };
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new AdressenRow(builder);

            protected override Type GetRowType() => typeof(AdressenRow);
        }

        public class AdressenRow : DataRow
        {
            internal AdressenRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int __Adresse
            {
                get => (int)this["__Adresse"];
                set => this["__Adresse"] = value;
            }

            public AdressenFlurstückRow[] GetAdressenFlurstückRows() => Array.ConvertAll(GetChildRows("Adressen_AdressenFlurstück"), r => (AdressenFlurstückRow)r);
        }

        /// <summary>
        /// Parcels; __Gemarkung is the id of the district in GEObüro (negative while it is new), Schlüssel its key.
        /// </summary>
        public class FlurstückDataTable : TypedTableBase<FlurstückRow>
        {
            public FlurstückDataTable()
            {
                TableName = "Flurstück";
                Spalten(this, typeof(int), "ID", "__Gemarkung");
                Spalten(this, typeof(string), "Schlüssel", "Flur", "Flurstück", "Flurstückslage", "Buchungsblattkennzeichen", "BaulastNr", "Nutzungsart");
                Spalten(this, typeof(double), "Buchfläche", "Rechtswert", "Hochwert");
                PrimaryKey = new[] { Columns["ID"] };
            }

            public FlurstückRow FindByID(int id) => (FlurstückRow)Rows.Find(id);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new FlurstückRow(builder);

            protected override Type GetRowType() => typeof(FlurstückRow);
        }

        public class FlurstückRow : DataRow
        {
            internal FlurstückRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int __Gemarkung
            {
                get => (int)this["__Gemarkung"];
                set => this["__Gemarkung"] = value;
            }

            public string Schlüssel => Text("Schlüssel");

            public string Flur
            {
                get => Text("Flur");
                set => this["Flur"] = value;
            }

            public string Flurstück
            {
                get => Text("Flurstück");
                set => this["Flurstück"] = value;
            }

            public string Flurstückslage => Text("Flurstückslage");

            public string Buchungsblattkennzeichen => Text("Buchungsblattkennzeichen");

            public string BaulastNr => Text("BaulastNr");

            public string Nutzungsart => Text("Nutzungsart");

            public AdressenFlurstückRow[] GetAdressenFlurstückRows() => Array.ConvertAll(GetChildRows("Flurstück_AdressenFlurstück"), r => (AdressenFlurstückRow)r);

            private string Text(string spalte) => IsNull(spalte) ? "" : (string)this[spalte];
        }

        /// <summary>
        /// Which address owns which parcel, with the GEObüro address types as a list of ids ("1,3").
        /// </summary>
        public class AdressenFlurstückDataTable : TypedTableBase<AdressenFlurstückRow>
        {
            public AdressenFlurstückDataTable()
            {
                TableName = "AdressenFlurstück";
                Spalten(this, typeof(int), "AdresseId", "FlurstückId");
                Spalten(this, typeof(string), "Adresstypen");
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new AdressenFlurstückRow(builder);

            protected override Type GetRowType() => typeof(AdressenFlurstückRow);
        }

        public class AdressenFlurstückRow : DataRow
        {
            internal AdressenFlurstückRow(DataRowBuilder builder) : base(builder)
            {
            }

            public AdressenRow AdressenRow => (AdressenRow)GetParentRow("Adressen_AdressenFlurstück");

            public int FlurstückId => (int)this["FlurstückId"];

            public string Adresstypen => IsNull("Adresstypen") ? "" : (string)this["Adresstypen"];
        }
    }
}
