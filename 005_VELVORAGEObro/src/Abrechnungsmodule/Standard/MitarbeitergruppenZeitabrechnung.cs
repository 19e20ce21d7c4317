/*
 * Bills time per employee group from two tables of rows, one flagged inside and one outside, each
 * with a duration, an hourly rate and a group id. In phase 0 a top-level instance turns the rows
 * into virtual children. Each table yields a text-only header clone followed by one clone per row
 * with a non-zero duration, and the split computation is appended last. Group names come from a
 * dictionary loaded from GBMitarbeitergruppe at init and reloaded when an id is missing. Rows with
 * no or zero duration are removed before saving, and Clone copies both tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Kommandos;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {
  public class MitarbeitergruppenZeitabrechnung : StandardAbrechnungsartBerechnung,
    IStundenBerechnung, IControlBerechnung, IIgnoreAnzahlForERechnung {

    [System.Xml.Serialization.XmlIgnore]
    public bool Innen { get; set; }
    [System.Xml.Serialization.XmlIgnore]
    public float Dauer { get; set; }
    [System.Xml.Serialization.XmlIgnore]
    public decimal Stundensatz { get; set; }

    [DefaultValue(null)]
    [System.ComponentModel.Browsable(false)]
    public DataTable InnenTable { get; set; }

    [DefaultValue(null)]
    [System.ComponentModel.Browsable(false)]
    public DataTable AussenTable { get; set; }

    [DefaultValue(0)]
    [System.ComponentModel.Browsable(false)]
    public int StundensatzId { get; set; }

    private Dictionary<int, string> mitarbeitergruppenNamen = new Dictionary<int, string>();

    public MitarbeitergruppenZeitabrechnung() {
      this.IsHauptLeistung = true;
    }

    protected override void beforeSave() {
      base.beforeSave();

      this.deleteEmptyRows(this.InnenTable);
      this.deleteEmptyRows(this.AussenTable);
    }

    /// <summary>
    /// Deletes rows whose duration is DBNull or zero, then AcceptChanges removes them for good.
    /// Select() returns an array, so deleting while iterating does not alter the enumerated set,
    /// and the cast requires the value to be a double.
    /// </summary>
    private void deleteEmptyRows(DataTable table) {
      if (table != null) {
        foreach (DataRow row in table.Select()) {
          if (row["Dauer"] is System.DBNull || (double)row["Dauer"] == 0) {
            row.Delete();
          }
        }
        table.AcceptChanges();
      }
    }

    private void aktualisiereMitarbeitergruppenNamen() {
      this.mitarbeitergruppenNamen.Clear();

      var sql = "SELECT ID, Name FROM GBMitarbeitergruppe";
      using (OleDbDataReader reader = GBDB.Instance.CreateCommand(sql).ExecuteReader()) {
        while (reader.Read()) {
          // Dictionary.Add throws on a repeated ID.
          this.mitarbeitergruppenNamen.Add((int)reader[0], (string)reader[1]);
        }
      }
    }

    protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh) {

      base.initArtikelstamm(abrechnungsartGuid, refresh);

      // Reloaded after the base init, so names are current whenever the article data is
      // initialised or refreshed.
      this.aktualisiereMitarbeitergruppenNamen();
    }

    protected override void initBerechnungsDefaultWerte() {
      base.initBerechnungsDefaultWerte();

      // Phase 0 resets the duration, price and children before beginBerechnung may rebuild them.
      if (Phase == 0) {
        this.Dauer = 0;
        this.Einzelpreis = 0;
        this.VirtualChildren = null;
        this.Ausgegeben = true; // Position wird auch im PrintPreview und dann in GBl-Anhang ausgegeben
      }
    }

    private bool IsNullOrEmpty(DataTable table) {
      return table is null || table.Rows.Count == 0;
    }

    protected override void beginBerechnung() {
      base.beginBerechnung();

      // Children are built only in phase 0 and only on the top-level object; the clones have a
      // Parent, so they never expand themselves.
      if (Phase == 0 && this.Parent == null) {
        if (!this.IsNullOrEmpty(this.InnenTable) || !this.IsNullOrEmpty(this.AussenTable)) {
          var chList = new List<AbrechnungsartBerechnung>();
          if (!this.IsNullOrEmpty(this.InnenTable)) {
            this.fillList(this.InnenTable, chList, true);
          }
          if (!this.IsNullOrEmpty(this.AussenTable)) {
            this.fillList(this.AussenTable, chList, false);
          }

          // AufteilungsBerechnung hinzufügen damit sie für das Aufteilen als letzte in den virtual children steht.(wichtig für ZeitRechnung)
          chList.Add(AufteilungsBerechnung);

          this.VirtualChildren = chList.ToArray();
          // The parent stops being printed itself and is flagged as both first and last, while the
          // children carry the individual lines.
          this.Ausgegeben = false;
          this.First = true;
          this.Last = true;
        }
      }
    }

    private void fillList(DataTable table, List<AbrechnungsartBerechnung> childList, bool innen) {
      // Remembers where this table's entries start, so its header can be inserted before them.
      int count = childList.Count;

      // Adds a name column when absent, so the resolved name can be stored per row.
      if (!table.Columns.Contains("MitarbeitergruppeName")) {
        table.Columns.Add("MitarbeitergruppeName", typeof(string));
      }

      foreach (DataRow row in table.Rows) {
        if (row.RowState != DataRowState.Deleted) {

          var dauer = row["Dauer"];

          // Only double, non-zero durations produce a line; other values, such as DBNull, are
          // skipped.
          if (dauer is double && (double)dauer != 0) {
            // On a miss the names are reloaded once; an id that is still unknown is labelled
            // "gelöscht".
            if (!this.mitarbeitergruppenNamen.TryGetValue((int)row["#Mitarbeitergruppe"], out var name)) {
              this.aktualisiereMitarbeitergruppenNamen();
              this.mitarbeitergruppenNamen.TryGetValue((int)row["#Mitarbeitergruppe"], out name);
            }

            row["MitarbeitergruppeName"] = string.IsNullOrEmpty(name) ? "gelöscht" : name;

            // A shallow copy: reference fields such as the tables point to the parent's own
            // objects, not copies.
            var clone = (MitarbeitergruppenZeitabrechnung)this.MemberwiseClone();
            clone.Position = ""; //keine Position ausgeben für Zeit. Gruppen.
            clone.Parent = this;
            clone.Dauer = (float)Convert.ToDouble(row["Dauer"]);
            clone.Stundensatz = (decimal)row["Stundensatz"];
            clone.AnzeigeName = row["MitarbeitergruppeName"].ToString();
            clone.Innen = innen;
            clone.First = false;
            clone.Last = false;
            clone.abrechnungsartenListe.Clear();
            childList.Add(clone);
          }
        }
      }
      //we need a hach for zeitabrechnng
      if (childList.Count != count) {
        var clone = (MitarbeitergruppenZeitabrechnung)this.MemberwiseClone();
        clone.Position = ""; //keine Position ausgeben für Zeit. Gruppen.
        clone.Parent = this;
        clone.Innen = innen;
        clone.First = true;
        clone.Last = false;
        clone.BuchungAktiv = false; // Keine Abrechnung, nur Ausgabe Text
        childList.Insert(count, clone);
        childList[childList.Count - 1].Last = true;
      }

      // Commits the name values written above so they are not left as pending changes.
      table.AcceptChanges();
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {
      // Only the duration is rounded, to money precision, before multiplying; for example, 1.5
      // hours at 80 gives 120.
      return Math.Round((decimal)this.Dauer, MoneyNachkommastellenKommandoAttribute.PrecisionForMoney) * this.Stundensatz;
    }

    public override object Clone() {
      // DataTable.Copy copies schema and data, so edits on the clone's tables leave the source's
      // tables untouched.
      var clone = (MitarbeitergruppenZeitabrechnung)base.Clone();
      if (this.InnenTable != null) {
        clone.InnenTable = this.InnenTable.Copy();
      }
      if (this.AussenTable != null) {
        clone.AussenTable = this.AussenTable.Copy();
      }
      return clone;
    }

    [System.Xml.Serialization.XmlIgnore]
    public DataTable StundenTable { get; set; }

    public AbrechnungsartControl CreateControl() {
      var control = new MitarbeitergruppenZeitabrechnungControl();

      return control;
    }
  }
}
