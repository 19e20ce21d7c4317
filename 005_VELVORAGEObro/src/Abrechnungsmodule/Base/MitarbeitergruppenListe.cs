/*
 * Shows the employee groups of a billing configuration as grid rows, each with a duration and an
 * hourly rate, and converts those rows to and from a list of ZeitabrechnungsPosition.
 * SetBerechnung picks the group collection and RefreshTable rebuilds the rows, keeping only those
 * that pass a view filter built from the Trupp, Aussen and Innen flags, so these flags must be set
 * before groups are assigned. The Value and BindValue getters read the visible rows into
 * positions, and the setters write positions back as durations. AddStunden passes source rows
 * through the rounding engine and adds the resulting durations to the matching rows. Any column
 * change in the table raises BindValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using NLog;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base;


public partial class MitarbeitergruppenListe : GBBasisListe, IBerechnungControl, IAutoBindControl
{
	#region private
	static readonly Logger logger = LogManager.GetCurrentClassLogger();
	/// <summary>
	/// Backing table for the grid; each row keeps its group object in the hidden
	/// "_Mitarbeitergruppe" column, which every lookup in this class matches on.
	/// </summary>
	readonly DataTable table = new();
	/// <summary>
	/// Shared by all AddStunden calls; its item list is cleared at the start of each call, and its
	/// Konfiguration is set only when SetBerechnung finds groups.
	/// </summary>
	readonly StundenRundungsEngine rundungsManager = new();
	readonly GBComboboxMitarbeitergruppe combobox = new();
	readonly RundungsItemFactory rundungsItemFactory = new();
	AbrechnungsartBerechnung? berechnung;
	#endregion



	#region public
	/// <summary>
	/// Zeigt die Mitarbeitergruppen an, die nicht als Messgehilfen angesetzt werden.
	/// </summary>
	[DefaultValue(false)]
	public bool OhneMessgehilfe { get; set; } = false;

	public DataTable MitarbeitergruppenTable
	{
		get
		{
			return table;
		}
	}

	/// <summary>
	/// Zeigt AUSSEN angesetzte Grupppen an.
	/// InnenMitarbeitergruppen sind dann ausgeblendet.
	/// </summary>
	[DefaultValue(false)]
	public bool Aussen { get; set; } = false;

	/// <summary>
	/// Zeigt INNEN angesetzte Grupppen an.
	/// AußenMitarbeitergruppen sind dann ausgeblendet.
	/// </summary>
	[DefaultValue(false)]
	public bool Innen { get; set; } = false;

	[DefaultValue(null)]
	public MitarbeitergruppeCollection? Gruppen { get; set; }

	/// <summary>
	/// Setzt, ob die Abrechnungsart-spezifischen
	/// Mitarbeitergruppen verwendet werden sollen.
	/// (Default: false)
	/// </summary>
	[DefaultValue(false)]
	public bool UseKoStatMitarbietergruppen { get; set; } = false;

	/// <summary>
	/// Runden der Stunden, wenn AddStunden benutzt wird.
	/// </summary>
	[DefaultValue(true)]
	public bool RundeStunden { get; set; }

	[DefaultValue(false)]
	public bool Trupp { get; set; } = false;

	[DefaultValue(null)]
	[Browsable(false)]
	public List<ZeitabrechnungsPosition>? Value
	{
		get
		{
			// Built fresh on each read from the rows visible in the grid's view, so rows hidden by
			// the filter are not returned.
			return Designer.DesignMode ? null
				: CreateZeitabrechnungsListe();
		}
		set
		{
			if (Designer.DesignMode)
			{
				return;
			}

			var dv = DataGrid.CurrencyManager.List as DataView;
			// Matching rows are zeroed first because SetDauer adds to the current cell value; a
			// null value zeroes every visible row.
			ClearDauerInRows(value, dv);
			if (value is not null)
			{
				SetDauerIntoTable(value);
			}
		}
	}
	#endregion



	#region Constructors
	public MitarbeitergruppenListe()
	{
		InitializeComponent();

		if (Designer.DesignMode)
		{
			return;
		}

		RundeStunden = true;
		InitGrid();

		if (!Designer.DesignMode)
		{
			// Columns must exist before the table is bound, and the table is then placed in a
			// DataSet that RefreshTable later calls AcceptChanges on.
			PrepareTable();
			AddHandCursorColumn("Mitarbeitergruppe");
			EnableAnsichten = false;
		}
	}
	#endregion



	#region Private
	void PrepareTable()
	{
		CreateColumns();
		setDataSource(table);
		InitTable();
	}



	void InitGrid()
	{
		Grid.AllowDelete = false;
		Grid.AllowNew = false;
		Grid.AllowSorting = false;
	}



	void SetDauerIntoTable(List<ZeitabrechnungsPosition> value)
	{
		foreach (ZeitabrechnungsPosition position in value)
		{
			SetDauer(position);
		}
	}



	void ClearDauerInRows(List<ZeitabrechnungsPosition>? value, DataView dv)
	{
		foreach (DataRowView row in dv)
		{
			// Direct cast: unlike the other loops, this one does not skip rows that lack a group
			// object.
			var mg = (AbrechnungsmodulKonfiguration.Mitarbeitergruppe) row["_Mitarbeitergruppe"];
			if (ShouldResetDauer(value, mg))
			{
				row["Dauer"] = 0f;
			}
		}
	}



	bool ShouldResetDauer(List<ZeitabrechnungsPosition>? value, AbrechnungsmodulKonfiguration.Mitarbeitergruppe mg)
	{
		// Example: a position with 2 employees, type Trupp and Innen false matches a group with
		// Anzahl 2, Typ Trupp and InnenAbgerechnet false.
		return value is null || value.FindAll(zeitabrechnungsPosition =>
			zeitabrechnungsPosition.AnzahlMitarbeiter == mg.Anzahl
			&& zeitabrechnungsPosition.GruppenTyp == mg.Typ
			&& zeitabrechnungsPosition.Innen == mg.InnenAbgerechnet).Count > 0;
	}



	List<ZeitabrechnungsPosition> CreateZeitabrechnungsListe()
	{
		var result = new List<ZeitabrechnungsPosition>();
		foreach (DataRowView row in (DataView) DataGrid.CurrencyManager.List)
		{
			if (row["_Mitarbeitergruppe"] is AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe)
			{
				result.Add(CreateZeitabrechnungsPosition(row, gruppe));
			}
		}

		return result;
	}



	ZeitabrechnungsPosition CreateZeitabrechnungsPosition(DataRowView row, AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe)
	{
		// A missing or DBNull duration reads as 0.
		float dauer = row["Dauer"] as float? ?? 0;
		return new ZeitabrechnungsPosition
		{
			GruppenTyp = gruppe.Typ,
			Dauer = dauer,
			Innen = gruppe.InnenAbgerechnet,
			AnzahlMitarbeiter = gruppe.Anzahl,
			Stundensatz = gruppe.DynStundensatz ? GetStundensatz(row) : 0,
			Ident = gruppe.Ident
		};
	}



	decimal GetStundensatz(DataRowView row)
	{
		return row["Stundensatz"] as decimal? ?? 0;
	}



	void InitTable()
	{
		ds = new DataSet();
		// A DataTable can belong to only one DataSet, so this setup may run only once per table.
		ds.Tables.Add(table);
		// Fires for edits made in code as well, such as resets and added hours.
		table.ColumnChanged += table_ColumnChanged;
	}



	void CreateColumns()
	{
		table.Columns.Add("Position", typeof(string));
		table.Columns.Add("Mitarbeitergruppe", typeof(string));
		table.Columns.Add("Dauer", typeof(float));
		table.Columns.Add("Stundensatz", typeof(decimal));
		table.Columns.Add("_Mitarbeitergruppe", typeof(AbrechnungsmodulKonfiguration.Mitarbeitergruppe));
		table.Columns.Add(SummenSpaltenName, typeof(bool)).DefaultValue = false;
	}



	public void HideStundensatz()
	{
		// Rebinding is what makes the hidden column list take effect.
		HiddenColumns = ["Stundensatz"];
		setDataSource(table);
	}



	/// <summary>
	/// Returns the first visible row whose group contains the ID; the employee count must match
	/// only for Trupp groups.
	/// </summary>
	DataRowView? FindRowByGruppenID(DataView dv, int gruppenID, int mitarbeiterAnzahl, bool aussen)
	{
		DataRowView? result = null;
		foreach (DataRowView row in dv)
		{
			var mg = row["_Mitarbeitergruppe"] as AbrechnungsmodulKonfiguration.Mitarbeitergruppe;
			if (mg is null || mg.MitarbeitergruppenIDs is null)
			{
				continue;
			}

			if (!mg.MitarbeitergruppenIDs.Contains(gruppenID))
			{
				continue;
			}

			if (mg.Typ == AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Trupp
				&& mitarbeiterAnzahl != mg.Anzahl)
			{
				continue;
			}

			// Skips only when both flags disagree, e.g. for aussen true a group billed only inside
			// is skipped, while a group billed neither inside nor outside passes.
			if (!aussen.Equals(mg.AußenAbgerechnet) && !mg.InnenAbgerechnet.Equals(!aussen))
			{
				continue;
			}

			result = row;
			break;
		}

		return result;
	}
	#endregion



	#region Event handler
	void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
	{
		OnBindValueChanged();
	}
	#endregion



	#region Public
	/// <summary>
	/// Initialisiert das Control. Sets the abrechnungsart.
	/// </summary>
	public void SetBerechnung(AbrechnungsartBerechnung berechnung)
	{
		this.berechnung = berechnung;
		MitarbeitergruppeCollection? gruppen = GetMitarbeitergruppen(berechnung);
		if (gruppen is not null)
		{
			SetMitarbeitergruppen(gruppen);
			rundungsManager.Konfiguration = berechnung.Abrechnungsmodul.Konfiguration;
		}
	}



	MitarbeitergruppeCollection? GetMitarbeitergruppen(AbrechnungsartBerechnung berechnung)
	{
		MitarbeitergruppeCollection? gruppen = null;
		if (UseKoStatMitarbietergruppen)
		{
			gruppen = Aussen
				? GEObüroMain.GBEinstellungen.KoStatMitarbeitergruppenAußen.GetCollection()
				: GEObüroMain.GBEinstellungen.KoStatMitarbeitergruppenInnen.GetCollection();
		}
		else if (berechnung.Abrechnungsmodul.Konfiguration is not null)
		{
			gruppen = berechnung.Abrechnungsmodul.Konfiguration.Mitarbeitergruppen;
		}

		return gruppen;
	}



	public void SetMitarbeitergruppen(MitarbeitergruppeCollection gruppen)
	{
		this.Gruppen = gruppen;
		RefreshTable();
	}



	private void SetFilter()
	{
		if (DataGrid.CurrencyManager.List is DataView dv)
		{
			dv.RowFilter = "";
			// The filter is cleared before the new one is set, and it applies to the view the grid
			// is bound to.
			dv.RowFilter = CreateFilter();
		}
	}



	string CreateFilter()
	{
		var sb = new StringBuilder();
		if (Gruppen is not null)
		{
			foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe in Gruppen)
			{
				// With Trupp set only Trupp groups qualify, otherwise only non-Trupp groups; a
				// qualifying group is kept if Aussen matches its outside flag or Innen matches its
				// inside flag.
				bool filter = (Trupp && gruppe.Typ == AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Trupp)
					|| (!Trupp && gruppe.Typ != AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Trupp);
				if (!filter)
				{
					continue;
				}

				if ((Aussen && gruppe.AußenAbgerechnet)
					|| (Innen && gruppe.InnenAbgerechnet))
				{
					AddKurzname(sb, gruppe.Kurzname);
				}
			}
		}

		if (sb.Length == 0)
		{
			// With no qualifying group, this filter hides every row that holds a group object,
			// which is every row RefreshTable adds.
			sb.Append("_Mitarbeitergruppe IS NULL");
		}

		return sb.ToString();
	}



	void AddKurzname(StringBuilder filter, string kurzname)
	{
		if (filter.Length > 0)
		{
			filter.Append(" OR ");
		}

		filter.Append("Mitarbeitergruppe='");
		// Single quotes are doubled for DataView filter syntax, so X'Y becomes X''Y.
		filter.Append(kurzname?.Replace("'", "''"));
		filter.Append("'");
	}



	static bool IsEqual(ZeitabrechnungsPosition position, AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe)
	{
		// Matches by Ident; a position whose Ident is Guid.Empty falls back to comparing type,
		// employee count and inside flag.
		return (gruppe.Ident == position.Ident)
			|| (position.Ident == Guid.Empty
				&& gruppe.Typ == position.GruppenTyp
				&& position.AnzahlMitarbeiter == gruppe.Anzahl
				&& position.Innen == gruppe.InnenAbgerechnet);
	}



	void SetDauer(ZeitabrechnungsPosition position)
	{
		foreach (DataRowView row in (DataView) DataGrid.CurrencyManager.List)
		{
			if (row["_Mitarbeitergruppe"] is not AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe)
			{
				continue;
			}

			if (!IsEqual(position, gruppe))
			{
				continue;
			}

			// Adds the position's duration to the cell; only the first matching visible row is
			// updated.
			row["Dauer"] = GetDauerOrDefault(position.Dauer, row["Dauer"]);
			if (!gruppe.DynStundensatz)
			{
				break;
			}

			row["Stundensatz"] = position.Stundensatz;
			break;
		}
	}



	DataRow CreateMitarbeitergruppenRow(AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe)
	{
		DataRow row = table.NewRow();
		row["Position"] = gruppe.Position;
		row["Mitarbeitergruppe"] = gruppe.Kurzname;
		// Duration and rate start from the group's configured defaults.
		row["Dauer"] = gruppe.Dauer;
		row["Stundensatz"] = gruppe.StundenSatz;
		row["_Mitarbeitergruppe"] = gruppe;

		return row;
	}



	void RefreshTable()
	{
		// The filter is set before the rows are rebuilt, so the new rows are filtered as soon as
		// they are added.
		SetFilter();
		table.Rows.Clear();
		combobox.Items.Clear();

		if (Gruppen is not null)
		{
			combobox.SetGruppen(Gruppen);
			foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe in Gruppen)
			{
				if (OhneMessgehilfe && gruppe.Typ == AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP.Messgehilfe)
				{
					continue;
				}

				try
				{
					DataRow row = CreateMitarbeitergruppenRow(gruppe);
					table.Rows.Add(row);
				}
				catch (Exception ex)
				{
					LogWriter.Trace(logger, this, (string)null, ex, "RefreshTable");
				}
			}

			var rowList = new List<DataRow>();
			foreach (DataRowView item in table.DefaultView)
			{
				rowList.Add(item.Row);
			}

			// Rows not visible in the table's default view are deleted, walking backwards so that
			// RemoveAt does not shift rows still to be checked.
			for (int i = table.Rows.Count - 1; i >= 0; i--)
			{
				if (!rowList.Contains(table.Rows[i]))
				{
					table.Rows.RemoveAt(i);
				}
			}
		}

		// Marks the rebuilt rows as unchanged.
		ds.AcceptChanges();
	}



	protected override CustomDataGridColumnStyle? CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle? cs)
	{
		cs = base.CreateColumnStyle(c, cs);

		switch (cs?.MappingName)
		{
			case "Dauer":
				cs.AfterCommit += cs_AfterCommitDauer;
				break;
		}

		return cs;
	}



	void cs_AfterCommitDauer(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
	{
		var rv = (DataRowView) e.Row;
		// An emptied Dauer cell is stored as 0 so that later reads and additions see a float.
		if (rv["Dauer"] == DBNull.Value)
		{
			rv["Dauer"] = 0f;
		}
	}



	protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
	{
		var gruppe = row["_Mitarbeitergruppe"] as AbrechnungsmodulKonfiguration.Mitarbeitergruppe;
		switch (cs.MappingName)
		{
			case "Position":
			case "Mitarbeitergruppe":
				return true;
			// Rate is editable only for groups with a dynamic rate; every other case goes to the
			// base class.
			case "Stundensatz" when gruppe is not null:
				return !gruppe.DynStundensatz;
		}

		return base.isReadOnly(cs, row);
	}



	protected override void Addnew()
	{

	}



	public override void SetSelect(SelectEventArgs e)
	{
	}



	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components is not null)
			{
				components.Dispose();
			}
			// The table is owned by this control and disposed with it.
			table.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion


	#region IAutoBindControl Members
	public event EventHandler? BindValueChanged;

	[DefaultValue(null)]
	public object? BindValue
	{
		get
		{
			return Designer.DesignMode ? null : Value;
		}
		set
		{
			if (Designer.DesignMode)
			{
				return;
			}

			// Assignments made before the window handle exists are dropped.
			if (!IsHandleCreated)
			{
				return;
			}

			SetZeitabrechnungsPositionen(value);
			activateCurrentAnsicht();
			OnBindValueChanged();
		}
	}



	/// <summary>
	/// Thread unsafe! Muss am UI-Thread aufgerufen werden!
	/// </summary>
	public void SetZeitabrechnungsPositionen(object? value)
	{
		// Held true while rows are written, then cleared before a single height adjustment.
		blockHeightUpdate = true;
		if (value is null || value is DBNull)
		{
			// An empty list matches no row, so unlike a direct null assigned to Value it leaves
			// the existing durations in place.
			value = new List<ZeitabrechnungsPosition>();
		}

		// A value of any other type makes this cast throw.
		Value = (List<ZeitabrechnungsPosition>?) value;
		blockHeightUpdate = false;
		autoAdjustHeight();
	}



	public void OnBindValueChanged()
	{
		if (BindValueChanged is not null)
		{
			BindValueChanged(this, EventArgs.Empty);
		}
	}
	#endregion



	#region Stundenmanagement
	public void ClearDauer()
	{
		try
		{
			SuspendDrawing();
			// Only rows visible through the filter are cleared.
			foreach (DataRowView row in (DataView) DataGrid.CurrencyManager.List)
			{
				row["Dauer"] = 0f;
			}
		}
		finally
		{
			ResumeDrawing();
		}
	}



	/// <summary>
	/// Fügt den aktuellen rowList Stunden hinzu.
	/// </summary>
	public void AddStunden(DataRow[] rowList)
	{
		// Order hours are included by default.
		AddStunden(rowList, true);
	}



	/// <summary>
	/// Fügt den aktuellen rowList Stunden hinzu.
	/// </summary>
	/// <param name="addAutragsstunden">Wenn true, dann werden die Autragsstunden mit aufaddiert.</param>
	public void AddStunden(DataRow[] rowList, bool addAutragsstunden)
	{
		try
		{
			SuspendDrawing();

			var dv = DataGrid.CurrencyManager.List as DataView;

			rundungsManager.ItemCollection.Clear();
			AddRundungsItems(dv, rowList, addAutragsstunden);

			if (RundeStunden)
			{
				// Without rounding, items keep the durations the factory gave them.
				rundungsManager.Process();
			}

			AddDauerToRows(dv);
		}
		finally
		{
			ResumeDrawing();
		}
	}



	void AddRundungsItems(DataView? dv, DataRow[] rowList, bool addAutragsstunden)
	{
		foreach (DataRow row in rowList)
		{
			if (ShouldAddRundungsItem(row))
			{
				AddRundungsItem(dv, addAutragsstunden, row);
			}
		}
	}



	bool ShouldAddRundungsItem(DataRow row)
	{
		// The source row's Aussen value picks it: true is taken when Aussen is set, false when
		// Innen is set, and DBNull or any other value is not taken.
		if (row["Aussen"] is var aussen)
		{
			if (Aussen && true.Equals(aussen))
			{
				return true;
			}
			return Innen && false.Equals(aussen);
		}
		return false;
	}



	void AddRundungsItem(DataView? dv, bool addAutragsstunden, DataRow row)
	{
		RundungsItem item = GetRundungsItem(dv, addAutragsstunden, row);
		rundungsManager.ItemCollection.Add(item);
	}



	RundungsItem GetRundungsItem(DataView? dv, bool addAutragsstunden, DataRow row)
	{
		// The rounding mode comes from the billing configuration unless KoStat groups are used,
		// and the target group's own rounding mode, if set, overrides it.
		RundungsItem item = rundungsItemFactory.CreateRundungsItem(row, addAutragsstunden, Trupp);
		if (!UseKoStatMitarbietergruppen)
		{
			item.Rundungsart = rundungsManager.Konfiguration.Rundungsart;
		}

		DataRowView? rv = FindRowByGruppenID(dv, item.MitarbeitergruppenID, item.MitarbeiterAnzahl, item.Aussen);
		if (rv is not null)
		{
			if (rv["_Mitarbeitergruppe"] is AbrechnungsmodulKonfiguration.Mitarbeitergruppe mg &&
				mg.Rundungsart is not null)
			{
				item.Rundungsart = mg.Rundungsart.Value;
			}
		}

		return item;
	}



	void AddDauerToRows(DataView? dv)
	{
		// Items with no matching row are dropped, and several items for the same row add up.
		foreach (RundungsItem item in rundungsManager.ItemCollection)
		{
			DataRowView? rv = FindRowByGruppenID(dv, item.MitarbeitergruppenID, item.MitarbeiterAnzahl, item.Aussen);
			if (rv is not null)
			{
				object addTo = rv["Dauer"];
				rv["Dauer"] = GetDauerOrDefault(item.Dauer, addTo);
			}
		}

		// Commits the pending edit so the grid shows the added durations.
		DataGrid.CurrencyManager.EndCurrentEdit();
	}



	static float GetDauerOrDefault(float dauer, object? addTo)
	{
		// Example: a current value of 1.5f plus a duration of 2 gives 3.5; DBNull or any other
		// type gives 0 and drops the duration as well.
		if (addTo is float addtoAsSingle)
		{
			return addtoAsSingle + dauer;
		}

		if (addTo is double addtoAsDouble)
		{
			return (float) addtoAsDouble + dauer;
		}

		return 0;
	}
	#endregion
}
