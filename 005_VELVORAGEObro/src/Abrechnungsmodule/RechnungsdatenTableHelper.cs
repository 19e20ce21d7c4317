using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
	/// <summary>
	/// Abstrakte Klasse, von der alle anderen <see cref="DataTable"/>-Ladefunktionen
	/// für die Rechnungsdaten-Ansätze erben müssen. Ist für das Laden der Daten verantwortlich.
	/// </summary>
	public abstract class RechnungsdatenTableHelper : IEventDetachable, IDisposable
	{
		#region Konstruktor/Destruktor

		protected RechnungsdatenTableHelper()
		{
		}

		#endregion Konstruktor/Destruktor

		/// <summary>
		/// Feuert, wenn sich Daten in <see cref="DataTable"/> geändert haben.
		/// </summary>
		public event DataColumnChangeEventHandler DatenChanged;

		/// <summary>
		/// Wird aufgerufen, wenn die Daten in <see cref="DataTable"/> aktualisiert wurden.
		/// </summary>
		public event EventHandler TableRefreshed;

		#region Delegates

		/// <summary>
		/// Definiert die Methode, die aufgerufen wird, wenn eine Zeile der Auswahl zugewiesen wird.
		/// </summary>
		public delegate AbrechnungsartBerechnung ZuweisungsBerechnungsCallback(DataRow row);

		#endregion Delegates

		#region Properties

		/// <summary>
		/// Aktueller Rechnungsdaten-Ansatz, zu dem die Daten geladen sind.
		/// </summary>
		public int RechnungsdatenID { get; private set; }
		/// <summary>
		/// ID of the order whose own rows and whose section orders are loaded; see ReloadTable.
		/// </summary>
		public int AuftragsID { get; private set; }

		/// <summary>
		/// Die geladenen Daten.
		/// </summary>
		public DataTable DataTable { get; protected set; }

		private RechnungsdatenDataViewFilter filter;

		/// <summary>
		/// Datenansicht für <see cref="DataTable" /> filtert anhand der übergebenen Filter.
		/// </summary>
		public RechnungsdatenDataViewFilter Filter
		{
			get { return this.filter; }
			set
			{
				// The handler moves from the old filter to the new one, so only the current filter
				// triggers SetFilter. Assigning the same instance again does nothing.
				if (this.filter != value)
				{
					this.RemoveFilterEvent(this.filter);
					this.filter = value;
					this.AddFilterEvent(this.filter);
				}
			}
		}

		private RechnungsdatenDataViewFilter unterFilter;

		public RechnungsdatenDataViewFilter UnterFilter
		{
			get { return this.unterFilter; }
			set
			{
				if (this.unterFilter != value)
				{
					this.RemoveFilterEvent(this.unterFilter);
					this.unterFilter = value;
					this.AddFilterEvent(this.unterFilter);
				}
			}
		}

		private void AddFilterEvent(RechnungsdatenDataViewFilter filter)
		{
			if (filter != null)
			{
				filter.ParameterChanged += new EventHandler(this.filter_ParameterChanged);
			}
		}

		private void RemoveFilterEvent(RechnungsdatenDataViewFilter filter)
		{
			if (filter != null)
			{
				filter.ParameterChanged -= new EventHandler(filter_ParameterChanged);
			}
		}

		private void filter_ParameterChanged(object sender, EventArgs e)
		{
			this.SetFilter();
		}

		/// <summary>
		/// Requires DataTable, so call this only after Init.
		/// </summary>
		public void SetFilter()
		{
			//set the filter in the dataView
			this.DataTable.DefaultView.RowFilter = this.GetFilter();
		}

		private string GetFilter()
		{
			//Dataview-Filter wird durch die darin vorkommenden Filter bestimmt
			ConditionBuilder builder = new ConditionBuilder(null);

			if (this.Filter != null)
			{
				builder.AddBedingung(this.Filter.GetWhere());
			}

			if (this.UnterFilter != null)
			{
				builder.AddBedingung(this.UnterFilter.GetWhere());
			}

			// Filter and UnterFilter are combined with AND.
			return builder.ToConditionWithAND();
		}

		#endregion Properties

		private void AddEvents()
		{
			// Requires DataTable to be set.
			this.DataTable.ColumnChanged += new DataColumnChangeEventHandler(this.DataTable_ColumnChanged);
		}

		private void RemoveEvents()
		{
			if (this.DataTable != null)
			{
				this.DataTable.ColumnChanged -= new DataColumnChangeEventHandler(DataTable_ColumnChanged);
			}
		}

		#region Instanzmethoden

		/// <summary>
		/// Lädt Daten neu, falls sich Rechnungsdaten-Ansatz geändert hat.
		/// </summary>
		public void Init(int rechnungsdatenID, int auftragsID, ZuweisungsBerechnungsCallback zuweisungsBerechnung)
		{
			this.zuweisungsBerechnung = zuweisungsBerechnung;

			this.RechnungsdatenID = rechnungsdatenID;
			this.AuftragsID = auftragsID;

			//Events vorübergehen entfernen, um sie anschliessend  wieder hinzuzufügen
			this.RemoveEvents();

			if (this.DataTable == null)
			{
				this.DataTable = new DataTable();
			}
			else
			{
				// The table is reused, so its columns and DefaultView filter stay and only the
				// rows are replaced.
				this.DataTable.Rows.Clear();
			}

			this.LoadTable(this.DataTable, rechnungsdatenID, auftragsID);

			this.AddEvents();
		}

		private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (e.Column.ColumnName == "Auswahl")
			{
				this.OnDatenChanged(e);
			}
		}

		/// <summary>
		/// With Auswahl true the row receives the item IDs and the calculation. Otherwise the link
		/// is cleared and abgerechnet is set to false.
		/// </summary>
		public void ZuweisenBerechnung(DataRow row)
		{
			// true.Equals matches only a boxed true. False, DBNull, or a missing callback all take
			// the else branch.
			if (true.Equals(row["Auswahl"]) && this.zuweisungsBerechnung != null)
			{
				AbrechnungsartBerechnung ab = this.zuweisungsBerechnung(row);

				if (ab != null)
				{
					row["__RechnungsdatenArtikelstamm"] = ab.RechnungsdatenArtikelstammID;
					row["#Artikelstamm"] = ab.ArtikelstammID;

					// Needs the _Berechnung column with the type added in ReloadTable.
					row["_Berechnung"] = ab;
				}
				else
				{
					row["__RechnungsdatenArtikelstamm"] = row["#Artikelstamm"] =
						row["_Berechnung"] = DBNull.Value;
				}
			}
			else
			{
				row["__RechnungsdatenArtikelstamm"] = row["#Artikelstamm"] =
					row["_Berechnung"] = DBNull.Value;

				row["abgerechnet"] = false;
			}
		}

		/// <summary>
		/// Übernimmt Änderungen aus der DataTable, die sich aus der Änderung von
		/// <see cref="DataColumnChangeEventArgs"/> ergeben.
		/// </summary>
		public void RefreshTable(DataTable sourceTable)
		{
			// Existing rows keep their selection columns. Rows missing from sourceTable are
			// deleted.
			RefreshTable(sourceTable, this.DataTable, false);
		}

		/// <summary>
		/// Übernimmt alle Spalten aus dem <paramref name="sourceTable"/>
		/// </summary>
		public void ÜbernehmeDaten(DataTable sourceTable)
		{
			// Existing rows take over only the selection columns. Missing rows are added, and no
			// row is deleted.
			RefreshTable(sourceTable, this.DataTable, true);
		}

		private void OnDatenChanged(DataColumnChangeEventArgs e)
		{
			if (DatenChanged != null)
			{
				this.DatenChanged(this, e);
			}
		}

		private void OnTableRefreshed()
		{
			if (TableRefreshed != null)
			{
				this.TableRefreshed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Befüllt die Table <paramref name="table"/>.
		/// </summary>
		public void LoadTable(DataTable table)
		{
			this.LoadTable(table, this.RechnungsdatenID, this.AuftragsID);
		}

		protected void ReloadTable(DataTable table, int rechnungsdatenID, string tabellenName, string spalten, string join, int auftragsID)
		{
			// A non-empty list gets a leading comma so it appends to the fixed select list; for
			// example, "a, b" becomes ", a, b".
			if (spalten == null)
			{
				spalten = "";
			}
			else if (spalten.Length > 0)
			{
				spalten = "," + spalten;
			}

			if (join == null)
			{
				join = "";
			}

			// Yields the order plus its sections, meaning orders with this main order and an
			// Abschnitt. For example, 10 with sections 11 and 12 gives 10, 11 and 12.
			string abschnitteFilter = @"
(
	SELECT GBAuftrag.ID 
	FROM GBAuftrag 
	INNER JOIN (
		SELECT ID,#Auftrag#hauptauftrag 
		FROM GBAuftrag 
		WHERE ID={0} OR (#Auftrag#hauptauftrag={0} AND Abschnitt is not null)
	) abschnitte ON abschnitte.ID=gbauftrag.id
)
";
			abschnitteFilter = string.Format(abschnitteFilter, auftragsID);

			// Auswahl is NULL for rows billed without an item link, 1 for rows linked in the
			// loaded Ansatz, and 0 otherwise.
			string select = @"
SELECT 
	CAST( 
		CASE 
		WHEN abgerechnet=1 and {0}._RechnungsdatenArtikelstamm is null THEN NULL 
		ELSE (
			CASE WHEN gbrechnungsdaten.ID = {2} AND {0}._RechnungsdatenArtikelstamm IS NOT NULL THEN 1 ELSE 0 END	) 
		END as bit
	) AS Auswahl, 
	CASE
	/* Leistung nur anzeigen, wenn es aus dem geladenen Ansatz stammt */
	WHEN gbrechnungsdaten.ID = {2} THEN gbrechnungsdatenartikelstamm.#Artikelstamm
	ELSE NULL
	END AS #Artikelstamm, 
	{0}.*, 
	gbrechnungsdaten.ID as #Rechnungsdaten,
	CASE
	/* Artikelstammverknüpfung nur hinterlagen, wenn es aus dem geladenen Ansatz stammt */
	WHEN gbrechnungsdaten.ID = {2} THEN _RechnungsdatenArtikelstamm 
	ELSE NULL
	END AS __RechnungsdatenArtikelstamm " + spalten;

			// A row is kept if it is linked to the loaded Ansatz, or unlinked and not billed, or
			// linked to an Ansatz that has no invoice yet.
			string from = @" 
FROM {0}
LEFT JOIN gbrechnungsdatenartikelstamm ON gbrechnungsdatenartikelstamm.ID = [_RechnungsdatenArtikelstamm] 
LEFT JOIN gbrechnungsdaten ON gbrechnungsdaten.ID=gbrechnungsdatenartikelstamm.#rechnungsdaten
{3}
WHERE {0}.#auftrag in {1} AND (
	/* Wenn die Zeile dem Ansatz zugewiesen ist */
	gbrechnungsdaten.ID = {2} 
OR 
	/* Wenn diese Zeile noch keinem Ansatz zugewiesen wurde und auch nicht über die Native-Kostenordnung abgerechnet wurde */
	gbrechnungsdaten.ID IS NULL AND (abgerechnet = 0 OR abgerechnet IS NULL)
OR
	/* Wenn keine Rechnung zu dieser Zeile geschrieben wurde */
	NOT EXISTS (SELECT ID FROM GBRechnung WHERE #Rechnungsdaten=gbrechnungsdaten.ID)
)
";

			// {0} is the table name, {1} the order subquery, {2} rechnungsdatenID and {3} the
			// joins. spalten is already part of the format string, so any braces in it would be
			// read as placeholders.
			string sql = string.Format(select + from, tabellenName, abschnitteFilter, rechnungsdatenID, join);

			using (OleDbDataAdapter nebenDataAdapter = GBDB.Instance.CreateDataAdapter(sql, (OleDbDataAdapter x) =>
			{
				new CommandBuilder(x, true, false);
			}))
			{
				nebenDataAdapter.Fill(table);

				nebenDataAdapter.SelectCommand.CommandText = string.Format("Select * FROM {0};", tabellenName);
			}

			//Fill() scheint den Fehler zu verursachen, dass _Berechnung ein anderer Typ wird (string), deswegen hier noch mal erzwingen!
			if (!table.Columns.Contains("_Berechnung"))
			{
				table.Columns.Add("_Berechnung", typeof(AbrechnungsartBerechnung));
			}
		}

		protected void RefreshTable(DataTable srcTable, DataTable destTable, bool auswahlÜbernehmen)
		{
			List<int> idsInSrcTable = new List<int>();

			// Skipped on a full refresh so the current assignment survives the reload.
			List<string> spaltenAusnahmen = new List<string>{ "Auswahl",
				"_RechnungsdatenArtikelstamm",
				"__RechnungsdatenArtikelstamm",
				"#Artikelstamm",
				"_Berechnung",
				"abgerechnet",
				"_AbrechnungsartGUID" };

			// Only these columns are copied when a selection is taken over. abgerechnet and
			// _RechnungsdatenArtikelstamm are not among them.
			List<string> spaltenAktualisieren = new List<string> { "Auswahl",
				  "__RechnungsdatenArtikelstamm",
				  "#Artikelstamm",
				  "_Berechnung",
				  "_AbrechnungsartGUID" };

			foreach (DataRow srcRow in srcTable.Rows)
			{
				// ID must be a non-null int, or the cast throws.
				idsInSrcTable.Add(((int)srcRow["ID"]));

				//Existiert die Zeile (bzw. die ID) in der Ursprungstabelle?
				var x = destTable.Select("ID=" + srcRow["ID"]?.ToString());

				//wenn nicht
				if (x.Length == 0)
				{
					//fügen wir neue Zeile
					DataRow newRow = destTable.NewRow();

					//Daten von Original-Zeile übernehmen
					transferData(srcRow, newRow, null, null);

					// New rows get every source column, including the selection.
					destTable.Rows.Add(newRow);
				}
				//Zeilen-ID ist in der Ursprungstabelle vorhanden
				else
				{
					//aktualisieren wir die vorhandene Zeile
					DataRow destRow = x[0];

					//wenn Auswahl übernommen werden soll
					if (auswahlÜbernehmen)
					{
						//dann für die Spalten, werden die Daten übernommen
						transferData(srcRow, destRow, null, spaltenAktualisieren);
					}
					//wenn Auswahl nicht übernommen werden soll
					else
					{
						//werden die Spalten einfach alle aktualisiert
						transferData(srcRow, destRow, spaltenAusnahmen, null);
					}
				}
			}

			// Rows missing from the source are deleted only on a full refresh.
			if (!auswahlÜbernehmen)
			{
				foreach (DataRow destRow in destTable.Rows)
				{
					if (!idsInSrcTable.Contains(((int)destRow["ID"])))
					{
						destRow.Delete();
					}
				}
			}

			// Leaves every row unchanged and removes the rows marked as deleted.
			destTable.AcceptChanges();

			this.OnTableRefreshed();
		}

		/// <summary>
		/// With a column list, the listed columns that are not exceptions are copied. Otherwise
		/// every source column except the exceptions is copied. Columns absent from the destination
		/// are skipped.
		/// </summary>
		private void transferData(DataRow srcRow, DataRow destRow, List<string> spaltenAusnahmen, List<string> spaltenAktualisieren)
		{
			//wenn eine Liste der aktualisieren Spalten angegeben ist
			if (spaltenAktualisieren != null)
			{
				//wird diese zum aktualisieren genutzt
				foreach (string spalte in spaltenAktualisieren)
				{
					//bzw. die Ausnahmeliste, falls vorhanden verwendet
					if ((spaltenAusnahmen == null || !spaltenAusnahmen.Contains(spalte)))
					{
						if (destRow.Table.Columns.Contains(spalte))
						{
							destRow[spalte] = srcRow[spalte];
						}
					}
				}
			}
			else
			{
				//wenn nicht, dann alle Spalten außer die Ausnahmeliste
				for (int i = 0; i < srcRow.Table.Columns.Count; i++)
				{
					string spaltenname = srcRow.Table.Columns[i].ColumnName;

					if ((spaltenAusnahmen == null || !spaltenAusnahmen.Contains(srcRow.Table.Columns[i].ColumnName)))
					{
						if (destRow.Table.Columns.Contains(spaltenname))
						{
							destRow[spaltenname] = srcRow[i];
						}
					}
				}
			}
		}

		public RechnungsdatenTableHelper Copy()
		{
			return this.Copy(this.zuweisungsBerechnung);
		}

		public RechnungsdatenTableHelper Copy(ZuweisungsBerechnungsCallback zuweisungsBerechnung)
		{
			// MemberwiseClone is shallow, so the copy shares the filters and the event subscribers
			// of the original.
			RechnungsdatenTableHelper copy = (RechnungsdatenTableHelper)this.MemberwiseClone();
			copy.zuweisungsBerechnung = zuweisungsBerechnung;
			copy.RemoveEvents();

			// The copy gets its own table, so edits to it do not reach the original.
			copy.DataTable = this.DataTable.Copy();

			copy.AddEvents();

			// The filters are shared, so a filter change refreshes the view of both tables.
			copy.AddFilterEvent(this.Filter);
			copy.AddFilterEvent(this.UnterFilter);

			return copy;
		}

		#endregion Instanzmethoden

		#region Instanzvariablen

		private bool disposed = false;
		private ZuweisungsBerechnungsCallback zuweisungsBerechnung;

		/// <summary>
		/// Gibt den Betrag als Summe der Zeilen der <paramref name="rows"/> an.
		/// </summary>
		public abstract decimal GetBetragFrom(IEnumerable<DataRow> rows);

		protected abstract void LoadTable(DataTable table, int rechnungsdatenID, int auftragsID);

		#endregion Instanzvariablen

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the filter handlers, the table and the callback are released, and only when disposing is true.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing)
				{
					// Dispose managed resources.
					this.DetachEvents();

					if (DataTable != null)
					{
						DataTable.Dispose();
						DataTable = null;
					}

					this.zuweisungsBerechnung = null;
				}
			}
			disposed = true;
		}

		~RechnungsdatenTableHelper()
		{
			Dispose(false);
		}

		#region IEventDetachable Member

		/// <summary>
		/// Detaches only the filter handlers. The table's ColumnChanged handler stays attached.
		/// </summary>
		public void DetachEvents()
		{
			RemoveFilterEvent(Filter);
			RemoveFilterEvent(UnterFilter);
		}

		#endregion IEventDetachable Member
	}
}
