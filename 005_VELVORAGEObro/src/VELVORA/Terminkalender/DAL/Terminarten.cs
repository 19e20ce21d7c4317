/*
 * Loads appointment types from the GBTerminart table through the DataTableRepository base and
 * turns its rows into Terminart objects. After each load, OnLoaded keeps a private copy of the
 * loaded table, and GetTerminarten maps that copy, so the result reflects the last completed load.
 * CreateDictionary works separately: it runs its own query for the types that are not blocked and
 * returns their names by ID.
 */
namespace VELVORA.Terminkalender.DAL
{
	using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Linq;

    using Core.Data;
    using VELVORA.Core.Contracts.Data;
    using Contracts;
    using TerminartTyp = VELVORA.GEObüro.Data.Terminart.TerminartTyp;

	/// <summary>
	/// Liest alle Terminarten aus der Datenbank
	/// </summary>
	public class Terminarten : DataTableRepository, ITerminarten
	{
		#region SourceSpaltenNamen
        /// <summary>
        /// Passed to the base as the load query. Ordering by name gives GetTerminarten its order.
        /// </summary>
        const string terminartSelect = "Select * from GBTerminart order by name";

        const string IdSpaltenName = "ID";
        const string KurzNameSpaltenName = "Kurzname";
		const string NameSpaltenName = "Name";
        const string FarbeSpaltenName = "Farbe";
        const string PrivatSpaltenName = "Privat";
        const string GesperrtSpaltenName = "gesperrt";
        const string TerminarttypSpaltenName = "#Terminarttyp";
        const string VerstecktSpaltenName = @"Versteckt";
        const string KeinKonfliktSpaltenName = @"Kein_Konflikt";
        const string TätigkeitsartSpaltenName = @"#Tätigkeitsart";
        const string StatusIdSpaltenName = @"#AppointmentStatus#Anzeigen_als";
		#endregion

		#region Constructors / Destructor
		private System.Data.DataTable cachedTable;

		public Terminarten(IDbConnector connector)
            : base(connector, terminartSelect)
        {
        }

        /// <summary>
        /// Copies the freshly loaded table and disposes the previous copy, so GetTerminarten reads
        /// a snapshot that later changes to the base DataTable do not touch.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            if (cachedTable != null)
                cachedTable.Dispose();

            cachedTable = DataTable.Copy();
        }

        public IEnumerable<ITerminart> GetTerminarten()
		{
            return CreateTerminartenFrom(cachedTable);
        }
		#endregion

        private IEnumerable<ITerminart> CreateTerminartenFrom(System.Data.DataTable table)
        {
            // The Select is deferred, so each enumeration of the result builds new Terminart
            // objects from the rows of the cached table at that moment.
            return table.Rows.Cast<DataRow>().Select(row => CreateTerminart(row));
        }

        private Terminart CreateTerminart(DataRow r)
        {
            // Every column except ID falls back when its value is not of the expected type, as
            // with DBNull: empty strings, false, white, TerminartTyp.Normal or null. Farbe is read
            // as a 32-bit ARGB integer, so 0xFF0000FF gives opaque blue. An int in #Terminarttyp
            // is cast directly to TerminartTyp.
            var result = new Terminart
            {
                ID = (int) r[IdSpaltenName],
                Kurzname = r[KurzNameSpaltenName] is string ? (string) r[KurzNameSpaltenName] : string.Empty,
                Name = r[NameSpaltenName] is string ? (string) r[NameSpaltenName] : string.Empty,
                Privat = r[PrivatSpaltenName] is bool ? (bool) r[PrivatSpaltenName] : false, // if privat value is DBNull
                Gesperrt = r[GesperrtSpaltenName] is bool ? (bool) r[GesperrtSpaltenName] : false, // if gesperrt value is DBNull
                Color = r[FarbeSpaltenName] is int ? Color.FromArgb((int) r[FarbeSpaltenName]) : Color.White,
                Typ = r[TerminarttypSpaltenName] is int ? (TerminartTyp) r[TerminarttypSpaltenName] : TerminartTyp.Normal,
                Versteckt = r[VerstecktSpaltenName] is bool ? (bool) r[VerstecktSpaltenName] : false,
                KeinKonflikt = r[KeinKonfliktSpaltenName] is bool ? (bool) r[KeinKonfliktSpaltenName] : false,
                Tätigkeitsart = r[TätigkeitsartSpaltenName] is int ? (int?) r[TätigkeitsartSpaltenName] : null,
                StatusId = r[StatusIdSpaltenName] is int ? (int?) r[StatusIdSpaltenName] : null
            };

            return result;
        }

        public Dictionary<int, string> CreateDictionary()
        {
            var table = new DataTable();
            using (var da = connector.CreateDataAdapter("SELECT ID,Name FROM GBTerminart where gesperrt=0 ORDER BY NAME;"))
            {
                da.Fill(table);
            }

            var namenNachId = new Dictionary<int, string>();
            foreach (DataRow r in table.Rows)
            {
                // Add throws if the query returns the same ID twice, and the casts expect every ID
                // and Name to be a non-null int and string.
                namenNachId.Add((int)r[IdSpaltenName], (string)r[NameSpaltenName]);
            }
            return namenNachId;
        }
    }
}
