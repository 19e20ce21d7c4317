/*
 * Provides three grid views nested in the order control. The first is an address list that opens
 * bulk correspondence for the chosen rows and edits address types that hold several values. The
 * second is a read-only order list whose bar and grid settings are persisted. The third is the
 * estimate grid, which loads GBSchätzung rows joined with hours already booked and with catalog
 * hourly rates, treats group -2 as the nebenkosten row and tags a sum row with -3. It keeps
 * Planbetrag and Auftragswert derived from rate times hours through rowCalc. Changes to the total
 * or to the completion percentage are spread back over the employee-group rows (id above -1), with
 * the table's row events detached and the sum row rebuilt afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Autofac.Features.AttributeFilters;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraScheduler;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ExpressSchriftverkehr;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
  {
    public partial class GBAuftragAdresseListe : GBXXXListe
    {
      /// <summary>
      /// Gathers the tuple for every selected grid row and falls back to the current row when none
      /// is selected. It then saves the enclosing form and only after that hands the list to the
      /// correspondence service.
      /// </summary>
      private void menuMultiSchriftverkehr_Click(object sender, EventArgs e)
      {
        List<Tuple<int, int, string>> ausgewählte = new List<Tuple<int, int, string>>();

        // The CurrencyManager list is the grid's current view, so index i lines up with
        // DataGrid.IsSelected(i) and with the view position used below.
        DataView dv = (DataView) DataGrid.CurrencyManager.List;
        for (int i = 0; i < dv.Count; i++)
        {
          if (DataGrid.IsSelected(i))
          {
            ausgewählte.Add(GetAuftragAdresseAdresstypFromIndex(dv, i));
          }
        }

        //Wenn keine Zeilen ausgewählt sind, wird die aktuelle Zeile verwendert.

        if (ausgewählte.Count == 0)
        {
          ausgewählte.Add(GetAuftragAdresseAdresstypFromIndex(dv, DataGrid.CurrencyManager.Position));
        }

        if (ausgewählte.Count > 0)
        {
          // Pending changes are saved only when the control sits in a FormDetail; any other host
          // goes straight to the service.
          var form = FindForm() as FormDetail;

          if (form != null)
          {
            // A refused save returns before the service is shown, so no correspondence is opened.
            if (form.SaveChanges(true) == false)
            {
              return;
            }
          }

          //Wenn viele Adressen, und dies ist wirklich gewünscht, sollte alles - auch lange Vorgänge - synchron laufen.
          expressSchriftverkehrService.Show(ausgewählte);
        }
        else
        {
          ErrorMessage(ml.ml_string(2193, "keine Zeilen ausgewählt"));
        }

      }

      /// <summary>
      /// Holds one or more address type codes for a single cell. The first code comes from the
      /// constructor and further codes come through Add. The combo box is kept so codes can be
      /// turned into display text for sorting.
      /// </summary>
      public class Adresstyp : IComparable
      {
        private readonly List<int> l;
        private readonly AdressTypenCheckComboBox cbo;

        public Adresstyp(int typ, AdressTypenCheckComboBox cbo)
        {
          l = new List<int>();
          l.Add(typ);
          this.cbo = cbo;
        }

        public void Add(int typ)
        {
          l.Add(typ);
        }

        /// <summary>
        ///   Gibt einen <see cref="System.String" /> zurück, der den aktuellen
        ///   <see cref="System.Object" /> darstellt.
        /// </summary>
        /// <returns>
        ///   Ein <see cref="System.String" />, der den aktuellen <see cref="System.Object" />darstellt.
        /// </returns>
        public override string ToString()
        {
          // Joins the codes with single spaces, e.g. codes 3 and 7 give "3 7"; SetColumnValueAtRow
          // splits this same format again.
          StringBuilder sb = new StringBuilder();
          foreach (int typ in l)
          {
            if (sb.Length > 0)
            {
              sb.Append(' ');
            }
            sb.Append(typ);
          }
          return sb.ToString();
        }

        #region IComparable Members

        /// <summary>
        /// Sorts by the display text the combo box returns for both sides, not by the numeric
        /// codes. The other object's text is also resolved through this instance's combo box, and a
        /// null obj throws.
        /// </summary>
        public int CompareTo(object obj)
        {
          var text = cbo.GetText(ToString());
          var otherText = cbo.GetText(obj.ToString());

          return text.CompareTo(otherText);
        }

        #endregion
      }

      /// <summary>
      /// Zeigt den Inhalt einer Spalte an.
      /// </summary>
      public class AdressTypGruppeColumn : CustomDataGridColumnStyle
      {
        /// <summary>
        /// Uses an AdressTypenCheckComboBox as the cell editor; the casts of edit in the methods
        /// below rely on this.
        /// </summary>
        public AdressTypGruppeColumn()
          : base(new AdressTypenCheckComboBox())
        {
        }

        /// <summary>
        /// Gibt vom Datensatz an Position rowNum ermittelten Wert der im Format formstyle
        /// definierten Spalte zurück.
        /// </summary>
        /// <param name="source">Die Datenquelle.</param>
        /// <param name="rowNum">Datenzeile aus der gelesen werden soll.</param>
        /// <returns>der Wert am gefunden Ort in formatier in veränderter Form.</returns>

        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
          // The stored code string is passed to GetText, so the cell shows type names instead of
          // numbers.
          object val = base.GetColumnValueAtRow(source, rowNum);

          var cbo = (AdressTypenCheckComboBox) edit;
          return cbo.GetText(val.ToString());
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
          // An empty combo value leaves typ null, so the cell is set to null rather than to an
          // empty Adresstyp.
          Adresstyp typ = null;
          var cbo = (AdressTypenCheckComboBox) edit;

          // Splitting on whitespace matches the space-separated format of Adresstyp.ToString.
          var texte = cbo.Value.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);

          if (texte.Length > 0)
          {
            // Every token must be an integer; both int.Parse and Convert.ToInt32 throw on
            // non-numeric text.
            typ = new Adresstyp(int.Parse(texte[0]), cbo);
            for (int i = 1; i < texte.Length; i++)
            {
              typ.Add(Convert.ToInt32(texte[i]));
            }
          }

          base.SetColumnValueAtRow(source, rowNum, typ);
        }

        /// <summary>
        /// The editor receives the raw code string from ToString, e.g. "3 7", not the display text.
        /// </summary>
        protected override void SetControlValue(object o)
        {
          ((AdressTypenCheckComboBox) edit).Text = o.ToString();
        }
      }

    }

    /// <summary>
    /// Read-only order list built from a keyed view model and a grid-with-bar control; its settings
    /// hook is registered only outside the designer.
    /// </summary>
    public class GBAufträgeListe : MultiObjektView<MultiObjektViewModel>
    {
      private readonly DefaultGridControlWithBar control;
      private GridControlBarSettingsInitializer barSettingsInitializer;

      public GBAufträgeListe([KeyFilter(ViewTypes.GBAufträgeListe)] MultiObjektViewModel viewModel, [KeyFilter(ViewTypes.GBAufträgeListe)] DefaultGridControlWithBar control) : base(viewModel, control, "5D86E409-BCAB-4B82-972C-69078E4F419B", new ReadOnlyPolicy())
      {
        // In design mode the constructor returns before ReadOnly, the settings hook and the
        // control field are set, so control stays null there.
        if (Designer.DesignMode)
        {
          return;
        }

        ReadOnly = true;
        // AddSettingsItems reads control, which is assigned on the next line, so the settings
        // query has to come after construction.
        SettingsControlManager.QueryItems += AddSettingsItems;

        this.control = control;
      }

      /// <summary>
      /// Registers bar and grid under a fixed key. Each time saved settings are restored it
      /// re-initialises the grid columns, and it applies the predefined bar settings from the XML
      /// file.
      /// </summary>
      private void AddSettingsItems(ISettingItemProvider settingItemProvider)
      {
        barSettingsInitializer = settingItemProvider.Add(control.Bar, control.GridControl, "041B6AE6-AAC6-468E-AC51-6A987CA10CED");

        barSettingsInitializer.Controller.RestoredSettings += (GridControlSettings<string> gridSettings) =>
        {
          gridControlViewManager.ForceInitColumns();
        };
        new PredefinedBarsettingsInitializer(barSettingsInitializer, "AuftragAufträgeListe.xml");
      }
    }

    public partial class GBSchätzungListe : GBXXXListe
    {
      /// <summary>
      /// Set while rowCalc writes its cells, so a nested call made during that write does nothing.
      /// </summary>
      private bool processRowCalc;
      /// <summary>
      /// Order ID kept as a string from SetSelect's ElementId. It is used both inside SQL text and
      /// as a command parameter.
      /// </summary>
      private string _auftragsID;
      private decimal _nkVorbelegung;
      // Eine Mitarbeitergruppe kann mehrmals in Schätzungen vorkommen, das wird bei
      // aussenliegenden Anteilen genutzt. Problem: Mehrmaliges Vorkommen muss verhindert
      // werden. Dies ist auch der Fall, wenn eine Zeile geändert wird und somit die
      // Prüfung umgangen wird.
      private bool hasChanges;
      /// <summary>
      /// Totals row tagged with group -3 and replaced on every CreateSumme. While it is null,
      /// Erledigt and Summe return 0.
      /// </summary>
      private DataRow summenRow;
      /// <summary>
      /// Row whose Planbetrag is the nebenkosten amount; a detached row counts as 0 in
      /// GetPlantbetragFromNebenkosten.
      /// </summary>
      private DataRow nebenkostenRow;

      [Browsable(false)]
      [DefaultValue(0.0)]
      public double Erledigt
      {
        get
        {
          // Gives the percentage of worked to planned hours from the sum row, clamped to 0–100.
          // For example, 30 worked of 120 planned gives 25, and 150 of 120 gives 100. Zero planned
          // hours give 0.
          if (summenRow == null)
          {
            return 0;
          }

          double auftragsstd = getDouble(summenRow["Auftragstunden"]);
          double planstd = getDouble(summenRow["Planstunden"]);

          if (planstd != 0)
          {
            double ret = (auftragsstd / planstd * 100);
            if (ret > 100)
            {
              return 100;
            }
            if (ret < 0)
            {
              return 0;
            }
            return ret;
          }
          return 0;
        }
        set
        {
          if (ReadOnly)
          {
            return;
          }
          // The old value is read before clamping, so AfterSetErledigt can tell a first setting
          // (old 0) from a proportional rescale.
          double ol = Erledigt;
          if (value > 100)
          {
            value = 100;
          }
          else if (value < 0)
          {
            value = 0;
          }
          AfterSetErledigt(ol, value);
        }
      }

      public event EventHandler SummeCreated;

      [Browsable(false)]
      [DefaultValue(typeof (decimal), "0")]
      public decimal Summe
      {
        get
        {
          // Returns 0 when the sum row is missing or has been removed from the table.
          if (summenRow == null || summenRow.RowState == DataRowState.Detached)
          {
            return 0;
          }
          return (decimal) summenRow["Planbetrag"];
        }
        set
        {
          if (ReadOnly)
          {
            return;
          }

          decimal ol = Summe;

          if (ol == value)
          {
            return;
          }

          // Nebenkosten are taken out of both the new and the old total, so only the
          // employee-group share is scaled. For example, going from 1500 to 1700 with 500
          // nebenkosten scales the share from 1000 to 1200.
          decimal nk = getDecimal(GetPlantbetragFromNebenkosten());
          value -= nk;
          ol -= nk;

          bool modified = false;

          // A group share of zero or below is ignored only while the fixed-price box is editable;
          // when that box is read-only, scaling goes ahead.
          if (value <= 0 && Auftrag.textboxFestpreis.ReadOnly == false)
          {
            return;
          }

          removeRowEvents();

          // With an old share of 0 there is no ratio to scale by, so no rates change and only the
          // sum row is rebuilt.
          if (ol != 0)
          {
            // amount is the scale factor. Each group row's new rate is its old Planbetrag times
            // amount divided by its hours. For example, factor 1.2, Planbetrag 500 and 10 hours
            // give rate 60, and rowCalc then yields Planbetrag 600.
            double amount = Convert.ToDouble(value/ol);

            foreach (DataRow row in DataSet.Tables[0].Rows)
            {
              if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached
                  && (int) row["#mitarbeitergruppe"] > -1)
              {
                double rowolsum = Convert.ToDouble(getDecimal(row["Planbetrag"]));
                double stunden = getDouble(row["planstunden"]);

                // Rows without planned hours keep their rate, because no rate can be derived from
                // zero hours; they are still recalculated.
                if (stunden > 0)
                {
                  row["stundensatz"] = Convert.ToDecimal(amount*rowolsum/stunden);
                  modified = true;
                }
                rowCalc(row);
              }
            }
          }
          CreateSumme();
          addRowEvents();
          // Records the rescale for HasChanges, because the rows were changed while the row events
          // were detached.
          hasChanges = modified;
        }
      }

      /// <summary>
      /// Reads nebenkostenRow directly, so that row must be set before Summe is assigned.
      /// </summary>
      private object GetPlantbetragFromNebenkosten()
      {
        if (nebenkostenRow.RowState == DataRowState.Detached)
        {
          return 0m;
        }

        return nebenkostenRow["Planbetrag"];
      }

      /// <summary>
      /// Sends both cell changes and leaving the control to the same handler, hooks row deletion
      /// and maps upper-case column keys to localized header texts.
      /// </summary>
      public GBSchätzungListe()
      {
        EnableAnsichten = false;
        summiereSelectedRows = false;
        summenNullText = "";
        DataGrid.CurrentCellChanged += DataGrid_CurrentCellChanged;
        Leave += DataGrid_CurrentCellChanged;
        DataGrid.DeletingRow += DataGrid_DeletingRow;
        MappingHeaderTextHash.Add("URSPR._STUNDENSATZ", ml.ml_string(1812, "urspr. Stundensatz"));
        MappingHeaderTextHash.Add("AUFTRAGSTUNDEN", ml.ml_string(1868, "Auftragstunden"));
        MappingHeaderTextHash.Add("AUFTRAGSWERT", ml.ml_string(1869, "Auftragswert"));
        MappingHeaderTextHash.Add("PLANSTUNDEN", ml.ml_string(1870, "Planstunden"));
        MappingHeaderTextHash.Add("PLANBETRAG", ml.ml_string(1871, "Planbetrag"));
      }

      protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
      {
        // A cell is read-only if IsReadOnlyCell says so; otherwise the base rule decides.
        if (IsReadOnlyCell(cs, row))
        {
          return true;
        }

        return base.isReadOnly(cs, row);
      }

      protected override string selectbase
      {
        get
        {
          string auftragsIDs;

          // zusammengefasste Aufträge müssen mit veranschlagt werden
          if (Zusammenfassung)
          {
            auftragsIDs = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(int.Parse(_auftragsID), null);
          }
          else
          {
            auftragsIDs = _auftragsID;
          }

          // The subquery sums Soll#Dauer from the day lines per billing group, order and outside
          // flag. The group is #Mitarbeitergruppe#abrechnen_als when set, otherwise the line's
          // #Mitarbeitergruppe. The ID list goes as text into the IN clause.
          string subselect = string.Format(@"
SELECT ISNULL(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe) #Mitarbeitergruppe, 
			#Auftrag #xx, 
			GBTätigkeitsart.Aussen,
			SUM(Soll#Dauer) as bereits_gearbeitet
FROM GBTagezeile 
JOIN GBTätigkeitsart ON GBTätigkeitsart.ID=#Tätigkeitsart AND {0}
LEFT OUTER JOIN GBMitarbeiter ON GBMitarbeiter.ID=#Mitarbeiter 
WHERE #Auftrag IN ({1}) 
GROUP BY isnull(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe), #Auftrag, GBTätigkeitsart.aussen", Data.Queries.GBTagezeile.FilterForNoInfo("GBTätigkeitsart"), auftragsIDs);

          // Without a selected rate key, -1 is used, so the rate join only matches rates stored
          // under -1.
          object priceKey = Auftrag.Stundensatz.SelectedValue ?? -1;
          // Picks the outside rate when either the booked hours or the estimate row carry the
          // Aussen flag, and the inside rate otherwise.
          string priceStmt = "CASE WHEN A.Aussen =1 OR t.AUSSEN=1 THEN GBMitarbeitergruppeStundensatz.StundensatzAussen ELSE GBMitarbeitergruppeStundensatz.StundensatzInnen END";

          // Stundensatz falls back to the catalog rate when the estimate row has none, while
          // urspr._Stundensatz always shows the catalog rate. Auftragswert and Planbetrag start at
          // 0 and are filled by rowCalc. The inner rate join drops estimate rows that have no rate
          // for the key.
          return string.Format(@"
	t.ID, 
	t.#Auftrag,
	t.#Mitarbeitergruppe,  
	t.Aussen,
	isnull(t.Stundensatz,{2}) as Stundensatz, 
	{2} [urspr._Stundensatz],  
	A.bereits_gearbeitet as Auftragstunden, 
	convert(money,0) as Auftragswert, 
	t.Dauer as Planstunden, 
	convert(money,0) as Planbetrag, 
	t.Bemerkung as Bemerkung 

from GBSchätzung t  

left outer join({0}
) A on A.#Mitarbeitergruppe = t.#Mitarbeitergruppe and A.#xx=t.#Auftrag AND A.aussen=t.Aussen 

join GBMitarbeitergruppeStundensatz 
	on (GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=t.#Mitarbeitergruppe 
	or GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=A.#Mitarbeitergruppe) 
		AND GBMitarbeitergruppeStundensatz.#Stundensatz={1}", subselect, priceKey,priceStmt);
        }
      }

      protected override bool IsSameSelect(string select, string daSelect)
      {
        // Der Hack verhindert IMMER neue Auflistung der Anteile, wenn andere Mitarbeitergruppe ausgesucht wurde oder Auftrag verändert wurde
        // Damit bleiben im Dialog alle Änderungen, die der Benutzer durchführt, erhalten.
        return true;
      }


      /// <summary>
      /// Loads the estimate rows and prepares the table: it adds the unique constraint, column
      /// defaults, the worked-hours and nebenkosten rows, the derived values and the sum row. At
      /// the end it reattaches the row events and clears hasChanges.
      /// </summary>
      public override void SetSelect(SelectEventArgs e)
      {
        if (DataSet != null)
        {
          removeRowEvents();
        }
        if (e.ElementId != null)
        {
          _auftragsID = e.ElementId;
        }

        // If no employee group exists at all, the list becomes read-only.
        object ersteGruppe = GBDB.Instance.CreateCommand("select top 1 (id) from gbmitarbeitergruppe").ExecuteScalar();
        ReadOnly = ersteGruppe is DBNull;

        base.SetSelect(e);
        // The state after loading is remembered, and ReadOnly is lifted until the prepared rows
        // are in place.
        bool rdonly = ReadOnly;
        ReadOnly = false;
        DataTable dt;
        dt = DataSet.Tables[0];
        // The name check keeps the constraint from being added twice when the table is selected
        // again. It allows one row per group, order and outside flag, and a violation raises
        // ConstraintException.
        if (!dt.Constraints.Contains("mitarbeitergruppe_auftrag_uk"))
        {
          var uk = new UniqueConstraint("mitarbeitergruppe_auftrag_uk",
                                        new[] {dt.Columns["#Mitarbeitergruppe"], dt.Columns["#auftrag"], dt.Columns["aussen"]});
          dt.Constraints.Add(uk);
        }
        // New rows default to the current order.
        dt.Columns["#Auftrag"].DefaultValue = _auftragsID;
        // This computed column is made writable so that code can write into it.
        dt.Columns["Auftragstunden"].ReadOnly = false;

        string auftragsIDs;
        if (Zusammenfassung)
        {
          auftragsIDs = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(int.Parse(_auftragsID), null);
        }
        else
        {
          auftragsIDs = _auftragsID;
        }

        // Nebenkosten and Festpreis are summed over all included IDs; in summary mode this covers
        // the sections too.
        string query = "select sum(Nebenkosten) as Nebenkosten, sum(Festpreis) as Festpreis from GBAuftrag where ID in ("+auftragsIDs+")";

        // If the query returns no row, both values stay DBNull.
        object nebenkosten=DBNull.Value;
        object festbetrag=DBNull.Value;

        using (OleDbDataReader dr = GBDB.Instance.CreateCommand(query).ExecuteReader())
        {
          if (dr.Read())
          {
            nebenkosten = dr["Nebenkosten"];
            festbetrag = dr["Festpreis"];
          }
        }

        Auftrag.textboxFestpreis.Text = festbetrag;

        addGeleisteteStundenRow(DataSet.Tables[0]);
        addNebenkostenRow(DataSet.Tables[0], nebenkosten);

        tableCalc(DataSet.Tables[0]);
        CreateSumme();


        ReadOnly = rdonly;
        // CreateSumme reattached the row events, so they are detached again before the cleanup
        // below.
        removeRowEvents();
        // alle Zeilen, die nur modified sind, weil der Constraint gesetzt wurde, werden wieder akzeptiert
        foreach (DataRow row in ds.Tables[0].Rows)
        {
          if (row.RowState == DataRowState.Modified)
          {
            row.AcceptChanges();
          }
        }

        // kommt vom Suchdialog--> das heißt, es ist keine Mitarbeitergruppe ausgewählt
        // beim AddType des constraints werden dummy Rows angelegt --> Problem
        if (ds.Tables[0].Select("", "", DataViewRowState.Added).Length != 0)
        {
          // SaveChanges writes the added rows and empties the table, and Requery loads it again.
          SaveChanges();
          Requery();
        }

        // Moves focus back to this list when a child control holds it.
        var focusedControl = this.FindFocusedControl();
        if (focusedControl != null && focusedControl != this)
        {
          base.Focus();
        }
        addRowEvents();
        hasChanges = false;
      }

      protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c,
                                                                     CustomDataGridColumnStyle cs)
      {
        // The first switch sets editability per column and the second attaches commit and edit
        // handlers; Planbetrag, Stundensatz and Planstunden appear in both.
        cs = base.CreateColumnStyle(c, cs);

        switch (c.ColumnName)
        {
          case "Abschnitt":
            c.ReadOnly = true;
            cs.ReadOnly = true;
            break;
          case "urspr._Stundensatz":
            c.AllowDBNull = true;
            break;
          case "Bemerkung":
          case "Planstunden":
          case "Stundensatz":
          case "Planbetrag":
          case "Auftragswert":
            c.ReadOnly = false;
            cs.ReadOnly = false;
            break;
          // The group column is editable and follows changes to its combo box's display table.
          case "#Mitarbeitergruppe":
            c.ReadOnly = false;
            ((ColorComboBox) cs.Control).DisplayTableChanged += comboboxMitarbeitergruppe_DisplayTableChanged;
            break;
        }

        switch (c.ColumnName)
        {
          case "Aussen":
            // Committing the outside flag uses the group-change handler. The checkbox is
            // two-state, so the flag is never indeterminate.
            cs.AfterCommit += csMitarbeitergruppe_AfterCommit;
            ((CheckBox)cs.Control).ThreeState = false;
            break;
          case "Planbetrag":
            cs.AfterCommit += cs_AfterCommit;
            break;
          case "Stundensatz":
            cs.BeforeEdit += csStundensatz_BeforeEdit;
            cs.AfterCommit += cs_AfterCommit;
            break;
          case "Planstunden":
            // Planstunden may be empty; getDouble then reads it as 0.
            c.AllowDBNull = true;
            cs.AfterCommit += cs_AfterCommit;
            break;
        }
        return cs;
      }

      public override bool HasChanges()
      {
        // Also reports the rate rescaling done by the Summe setter.
        return base.HasChanges() || hasChanges;
      }


      protected override string checkAllExceptionMeldung(Exception ex)
      {
        // The exception comes from the unique constraint, so it is shown as a duplicate-group
        // message.
        if (ex is ConstraintException)
        {
          return ml.ml_string(2180, "Jede Mitarbeitergruppe darf nur einmal in der Tabelle enthalten sein.");
        }
        return base.checkAllExceptionMeldung(ex);
      }

      /// <summary>
      /// Überprüft auf Zulässigkeit der in der Tabelle eingegebenen Daten.
      /// </summary>
      /// <remarks>
      /// Zwischenupdates verhindern, wenn eine Zusammenfassung zu verwendet wird.
      /// </remarks>
      /// <returns>Liefert TRUE bei Falscheingaben und FALSE, wenn alles stimmt.</returns>
      public override bool CheckAll()
      {
        if (Zusammenfassung)
        {
          return false;
        }

        bool hatFehler = base.CheckAll();


        if (_currentelem != null)
        {
          if (DataSet != null)
          {
            // The sum row is rebuilt before the group check, so it is present again after
            // validation.
            CreateSumme();
            if (!hatFehler)
            {
              foreach (DataRow row in DataSet.Tables[0].Rows)
              {
                if (row.RowState != DataRowState.Deleted)
                {
                  // Only the first row without a group is reported, because the loop stops after
                  // one message.
                  if (row["#Mitarbeitergruppe"] is DBNull)
                  {
                    ErrorMessage(ml.ml_string(2181, "Eine Mitarbeitergruppe wurde nicht angegeben."));
                    hatFehler = true;
                    break;
                  }
                }
              }
            }
          }
        }
        return hatFehler;
      }


      protected override void rejectChanges()
      {
        // The local flag is cleared before the base discards the table changes.
        hasChanges = false;
        base.rejectChanges();
      }

      private object getRowObject(DataRow row, string columnName)
      {
        // Deleted rows only allow reading the Original version; reading the current version would
        // throw DeletedRowInaccessibleException.
        if (row.RowState == DataRowState.Deleted)
        {
          return row[columnName, DataRowVersion.Original];
        }

        return row[columnName];
      }

      public override void SaveChanges()
      {
        // Writes each group row (id above -1) according to its RowState with positional OleDb
        // parameters, whose order must match the question marks. Unchanged rows leave the command
        // text empty and are skipped. The -2 row supplies the nebenkosten, and the sum row (-3) is
        // ignored.
        decimal nk = 0;
        string insertCommandText =
          "insert into GBSchätzung(#auftrag,#mitarbeitergruppe,Stundensatz,Dauer,Bemerkung, Aussen) values(?,?,?,?,?,?)";
        string updateCommandText =
          "update gbschätzung set #mitarbeitergruppe=?,Stundensatz=?, Dauer=?, Bemerkung =?, Aussen=? where ID=?";
        string deleteCommandText = "delete gbschätzung where ID=?";

        removeRowEvents();
        foreach (DataRow row in DataSet.Tables[0].Rows)
        {
          //Auftrag ID an dieser Stelle nicht beachtet. Stundensatz aber.
          // -2 ist Nebenkostenwert
          int mitarbeitergruppen_id = (int) getRowObject(row, "#Mitarbeitergruppe");
          // A DBNull group would make the cast above throw; CheckAll reports such rows first.
          if (mitarbeitergruppen_id > -1)
          {
            OleDbCommand cmd = GBDB.Instance.CreateCommand("");
            // Read through getRowObject so that deleted rows do not throw here.
            double dauer = getDouble(getRowObject(row, "Planstunden"));

            switch (row.RowState)
            {
              case DataRowState.Added:
                cmd.CommandText = insertCommandText;
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(_auftragsID));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeitergruppen_id));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Stundensatz"]));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(dauer));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Bemerkung"]));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Aussen"]));
                break;
              case DataRowState.Deleted:
                cmd.CommandText = deleteCommandText;
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["ID", DataRowVersion.Original]));
                break;
              case DataRowState.Modified:
                cmd.CommandText = updateCommandText;
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeitergruppen_id));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Stundensatz"]));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(dauer));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Bemerkung"]));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Aussen"]));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["id"]));
                break;
            }
            if (cmd.CommandText != "")
            {
              cmd.ExecuteNonQuery();
            }
          }
          else if (mitarbeitergruppen_id == -2)
          {
            nk = getDecimal(getRowObject(row, "Planbetrag"));
          }
        }

        // The order's nebenkosten are overwritten on every save, with 0 when no -2 row was found.
        updateCommandText = "update GBauftrag set nebenkosten=? where ID=?";
        OleDbCommand updateNebenkostenCommand = GBDB.Instance.CreateCommand(updateCommandText);
        updateNebenkostenCommand.Parameters.Add(GBDB.Instance.CreateParameter(nk));
        updateNebenkostenCommand.Parameters.Add(GBDB.Instance.CreateParameter(_auftragsID));
        updateNebenkostenCommand.ExecuteNonQuery();

        hasChanges = false;

        // Afterwards the table holds no rows at all, including the sum and nebenkosten rows.
        ds.Tables[0].Rows.Clear();
        addRowEvents();
      }

      /// <summary>
      /// Schreibt die Schätzung auf dein Reportwriterobjekt.
      /// </summary>
      /// <param name="rp">
      /// Das ReportWriter Objekt in dem die Schätzung auf
      /// der Positin CurrentPosition geschrieben werden. Diese
      /// Position wird am Ende des Aufrufs auf den nächsten
      /// Schreibort im Report gesetzt.
      /// </param>
      /// <returns> true wenn alles geklappt hat</returns>
      public override bool WriteReport(ReportWriter rp)
      {
        rp.OpenTag("TABLE");
        // The fixed price is printed only when its box is enabled. The completion percentage is
        // always printed, and the base then writes the grid.
        if (Auftrag.textboxFestpreis.Enabled)
        {
          rp.WritePaar(ml.ml_string(2178, "Festpreis: "), Auftrag.textboxFestpreis.Value);
        }

        rp.WritePaar(ml.ml_string(2179, "erledigt: "), Erledigt);
        rp.CloseTag(); //TABLE

        return base.WriteReport(rp);
      }

      private void CreateSumme()
      {
        // Replaces the sum row. The old row is removed if attached, and AddSumme totals the four
        // columns. The new row is tagged -3 and accepted so that it stays Unchanged. SummeCreated
        // is raised last.
        removeRowEvents();
        if (summenRow != null && summenRow.RowState != DataRowState.Detached)
        {
          DataSet.Tables[0].Rows.Remove(summenRow);
        }

        summenRow = AddSumme(DataSet.Tables[0], new[] {"Planstunden", "Planbetrag", "Auftragstunden", "Auftragswert"});
        if (summenRow != null)
        {
          summenRow["#Mitarbeitergruppe"] = "-3";
          summenRow.AcceptChanges();
        }
        addRowEvents();
        OnSummeCreated();
      }

      //Prüft ob schon eine Row mit gleicher Mitarbgurppe in der Schätzung ist
      private bool GruppeSchonDa(DataTable schätzTable)
      {
        // Returns true when an imported row's group already exists and the user declines to
        // continue. It returns false when there is no clash or the user confirms. Only the first
        // clash asks.
        DataTable dest = DataSet.Tables[0];
        foreach (DataRow sourcezeile in schätzTable.Rows)
        {
          foreach (DataRow destzeile in dest.Rows)
          {
            if (destzeile.RowState != DataRowState.Deleted)
            {
              if (destzeile["#Mitarbeitergruppe"].Equals(sourcezeile["#Mitarbeitergruppe"]))
              {
                return (!ConfirmMessage(
                  ml.ml_string(2182, "Mindestens eine Mitarbeitergruppe schon vorhanden! Trotzdem einlesen?"), true));
              }
            }
          }
        }
        return false;
      }


      /// <summary>
      /// Changes the group rows' planned hours so that the worked hours make up the new percentage.
      /// </summary>
      private void AfterSetErledigt(double oldvalue, double value)
      {
        if (oldvalue != value)
        {
          if (oldvalue != 0)
          {
            removeRowEvents();
            double l;
            if (value != 0)
            {
              // l is the planned total that the percentage needs: 100 × worked hours / percent.
              // For example, 30 worked at 50% gives 60, and each row is scaled by its share of the
              // current plan, so 40 of 120 becomes 20. A percentage of 0 sets every group row to
              // 0.
              l = 100*getDouble(summenRow["Auftragstunden"])/value;
            }
            else
            {
              l = 0;
            }
            double plansumme = getDouble(summenRow["Planstunden"]);
            foreach (DataRow row in DataSet.Tables[0].Rows)
            {
              if ((row.RowState != DataRowState.Deleted) && ((int) row["#mitarbeitergruppe"] > -1))
              {
                double rowplanstd = getDouble(row["Planstunden"]);
                row["Planstunden"] = plansumme != 0 ? l*rowplanstd/plansumme : 0;
                rowCalc(row);
              }
            }
            CreateSumme();
            addRowEvents();
          }
          else
          {
            // With no previous percentage there is no ratio to scale by, so the gap between target
            // x and current total y is split evenly. For example, 30 worked at 25% gives x = 120;
            // with y = 80 and two groups, each row gains 20. Here value cannot be 0, because it
            // differs from oldvalue.
            removeRowEvents();
            double x = (100.0*getDouble(summenRow["Auftragstunden"]))/value;
            double y = getDouble(summenRow["Planstunden"]);
            int anzahlGruppen = 0;
            foreach (DataRow row in DataSet.Tables[0].Rows)
            {
              if ((row.RowState != DataRowState.Deleted) && ((int) row["#mitarbeitergruppe"] > -1))
              {
                anzahlGruppen++;
              }
            }
            if (anzahlGruppen != 0)
            {
              foreach (DataRow row in DataSet.Tables[0].Rows)
              {
                if ((row.RowState != DataRowState.Deleted) && ((int) row["#mitarbeitergruppe"] > -1))
                {
                  // subtrahieren der bereits geleisteten Stunden von der Stunden die erledigt sein sollen, dies mach aber nur sinn, wenn
                  // es mehr als die bereits geleisteten Stunden sind deswegen Division durch Null gibt sonst einen Fehler
                  row["Planstunden"] = getDouble(row["Planstunden"]) + (x - y)/anzahlGruppen;

                  rowCalc(row);
                }
              }
            }
            CreateSumme();
            addRowEvents();
          }
        }
      }

      /// <summary>
      /// After one row's Planstunden changed, adjusts the other group rows so that their sum
      /// returns to the sum row's Planstunden, which is used as the fixed total.
      /// </summary>
      private void modifyDependendCells()
      {
        var cm = (DataView)DataGrid.CurrencyManager.List;
        double auftragsSumme = getDouble(summenRow["Planstunden"]);
        double sum = 0;
        double changedValue = -1;
        var values = new List<KeyValuePair<DataRowView, double>>();

        // The current cell's row number is compared with i, the view index, which counts every row
        // including non-group rows.
        int changedRowIndex = DataGrid.CurrentCell.RowNumber;
        int i = 0;

        foreach (DataRowView dr in cm)
        {
          if (dr.Row.RowState != DataRowState.Deleted && (dr["#mitarbeitergruppe"] is int) &&
              (int)dr["#mitarbeitergruppe"] > -1)
          {
            double value = getDouble(dr["Planstunden"]);
            if (i != changedRowIndex)
            {
              values.Add(new KeyValuePair<DataRowView, double>(dr, value));
            }
            else
            {
              changedValue = value;
            }

            sum += value;
          }
          i++;
        }

        int n = values.Count;
        var diff = sum - auftragsSumme;

        // Nothing is changed when the total already matches or no other group row exists.
        if (diff != 0 && n != 0)
        {
          // A value above the whole total is reset to that total.
          if (changedValue > auftragsSumme)
          {
            MessageBox.Show(ml.ml_string(2018,"Die angegebenen Stunden dürfen die konstante Planstundensumme nicht übersteigen!"));
            cm[changedRowIndex]["Planstunden"] = auftragsSumme;
          }

          // The other rows are handled smallest first, with the remaining excess split evenly. A
          // row smaller than its share drops to 0 and passes the rest on. For example, with total
          // 100, an edited row of 60 and others of 5 and 55: diff is 20 and the share 10, so 5
          // becomes 0 (diff 15), then 55 becomes 40. A negative diff raises each row.
          values.Sort((x,y)=> x.Value.CompareTo(y.Value));

          for (int j = 0; j < values.Count; j++)
          {
            double newValue;

            if (values[j].Value < diff/n)
            {
              diff -= values[j].Value;
              newValue = 0;
            }
            else
            {
              newValue = values[j].Value - diff / n;
              diff -= diff / n;
            }

            // Die Zahl updaten.
            var row = values[j].Key;
            values[j] = new KeyValuePair<DataRowView, double>(row, newValue);

            // n verringern, damit immer die richtige Anzahl an Zahlen (pro Kind) auseinander verteilt wird.
            n--;
          }

          for (int j = 0; j < values.Count; j++)
          {
            // Die neue Zahl wird direkt im Original zugewiesen
            values[j].Key["Planstunden"] = values[j].Value;
          }
        }
      }

      private void addRowEvents()
      {
        // Detaches first so the handlers are never attached twice; removing a handler that is not
        // attached has no effect.
        removeRowEvents();
        DataSet.Tables[0].RowChanging += GBSchätzungListe_RowChanging;
        DataSet.Tables[0].RowChanged += GBSchätzungListe_RowChanged;
        DataSet.Tables[0].RowDeleted += GBSchätzungListe_RowDeleted;
      }

      private void removeRowEvents()
      {
        DataSet.Tables[0].RowChanging -= GBSchätzungListe_RowChanging;
        DataSet.Tables[0].RowChanged -= GBSchätzungListe_RowChanged;
        DataSet.Tables[0].RowDeleted -= GBSchätzungListe_RowDeleted;
      }

      private double getDouble(object o)
      {
        // Only a boxed double is read; DBNull or any other type, including other numeric types,
        // gives 0.
        if (o is double)
        {
          return (double) o;
        }
        return 0.0;
      }

      private decimal getDecimal(object o)
      {
        // Only a boxed decimal is read; anything else gives 0.
        if (o is decimal)
        {
          return (decimal) o;
        }
        return 0;
      }

      private void tableCalc(DataTable table)
      {
        // Recalculates the derived values for every row that is not deleted.
        foreach (DataRow row in table.Rows)
        {
          if (row.RowState != DataRowState.Deleted)
          {
            rowCalc(row);
          }
        }
      }

      private void rowCalc(DataRow row)
      {
        // Planbetrag = rate × Planstunden and Auftragswert = rate × Auftragstunden, e.g. 60 × 10 =
        // 600. The -2 row keeps its entered Planbetrag.
        if (!processRowCalc)
        {
          processRowCalc = true;
          if (!row["#mitarbeitergruppe"].Equals(-2))
          {
            row["Planbetrag"] = Convert.ToDecimal(Convert.ToDouble(getDecimal(row["Stundensatz"]))*getDouble(row["Planstunden"]));
            row["Auftragswert"] = Convert.ToDecimal(Convert.ToDouble(getDecimal(row["Stundensatz"]))*getDouble(row["Auftragstunden"]));
          }
          processRowCalc = false;
        }
      }
    }
  }
}
