/*
 * Adds a summary block when several group sums exist. A top-level instance with more than one
 * GruppenSumme builds virtual children in beginBerechnung. It makes one clone per group, each
 * pointing at its GruppenSumme, and then one clone without a group for the overall line. The
 * Gruppen* properties read from GruppenSumme and give 0 or an empty string when it is unset, as on
 * the overall line. getBetrag adds up the Betrag of every group sum.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {
  public class GruppenZusammenfassung : AbrechnungsartBerechnung, IDynamicBerechnung {
    [System.Xml.Serialization.XmlIgnore]
    public decimal GruppenBetrag {
      get {
        if (this.GruppenSumme != null)
          return this.GruppenSumme.Betrag;
        return 0;
      }
    }
    [System.Xml.Serialization.XmlIgnore]
    public string GruppenPosition {
      get {
        if (this.GruppenSumme != null)
          return this.GruppenSumme.GruppenPosition;
        return "";
      }
    }
    [System.Xml.Serialization.XmlIgnore]
    public string GruppenKurzname {
      get {
        if (this.GruppenSumme != null)
          return this.GruppenSumme.GruppenKurzname;
        return "";
      }
    }
    [System.Xml.Serialization.XmlIgnore]
    public string GruppenName {
      get {
        if (this.GruppenSumme != null)
          return this.GruppenSumme.GruppenName;
        return "";
      }
    }
    public string GruppenParagraph {
      get {
        if (this.GruppenSumme != null)
          return this.GruppenSumme.GruppenParagraph;
        return "";
      }
    }

    public override Postentyp Posten {
      get { return Postentyp.Normal; }
      set { }
    }

    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
    public GruppenSummenBerechnung GruppenSumme { get; set; }
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
    public GruppenSummenBerechnung[] GruppenSummen { get; set; }

    public GruppenZusammenfassung() {
      this.BuchungAktiv = false;
    }

    protected override void beginBerechnung() {
      base.beginBerechnung();

      //GruppenSummenBerechnung können mehrfach aufgeteilt werden.
      this.VirtualChildren = null;

      // Uses clones rather than new instances, so each child keeps this object's settings; for
      // example, two groups yield three children.
      if (this.Parent == null && this.GruppenSummen != null && this.GruppenSummen.Length > 1) { //only multiple gruppen get a zusammenfassung
        var chList = new List<AbrechnungsartBerechnung>();
        foreach (var sumB in this.GruppenSummen) {
          var b = (GruppenZusammenfassung)this.Clone();
          b.Parent = this;
          b.GruppenSumme = sumB;
          chList.Add(b);
        }
        var ganzB = (GruppenZusammenfassung)this.Clone();
        ganzB.Parent = this;
        chList.Add(ganzB);

        // The overall row, last in the list, is marked last; the parent, not a child, is marked first.
        setFirstLast(chList, setFirst: false, setLast: true);
        this.First = true;
        this.VirtualChildren = chList.ToArray();
      }
    }

    /// <summary>
    /// Fewer than two group sums, or none set, counts as empty, matching the condition for building
    /// children.
    /// </summary>
    protected override bool isEmpty() {
      return !(this.GruppenSummen != null && this.GruppenSummen.Length > 1);
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {
      //use own calculate method
      betrag = 0;
      // Ignores the incoming amount; for example, group sums of 100 and 250 give 350. A null
      // GruppenSummen throws here.
      foreach (var berAb in this.GruppenSummen) {
        betrag += berAb.Betrag;
      }
      return betrag;
    }
  }
}
