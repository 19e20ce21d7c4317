/*
 * Sums the amount column of a group's data rows and carries the group's identifying texts for
 * output. Assigning GruppenBerechnung copies the VAT rate, booking type and display fields from
 * that group. Booking is off, and the item type is fixed at Normal with the setter ignored.
 */
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {
  public class GruppenSummenBerechnung : AbrechnungsartBerechnung, IDynamicBerechnung {
    private AbrechnungsartBerechnung gruppenBerechnung;

    [XmlIgnore]
    [System.ComponentModel.Browsable(false)]
    public AbrechnungsartBerechnung GruppenBerechnung {
      get {
        return this.gruppenBerechnung;
      }
      set {
        this.gruppenBerechnung = value;
        if (value != null) {
          this.UstSatz = value.UstSatz;
          this.Buchungsart = value.Buchungsart;
          this.GruppenGuid = value.GruppenGuid;
          this.GruppenParagraph = value.Paragraph;
          // Falls back to Name when the display name is null or empty.
          this.GruppenName = string.IsNullOrEmpty(value.AnzeigeName) ? value.Name : value.AnzeigeName;
          this.GruppenKurzname = value.Kurzname;
          this.GruppenPosition = value.Position;
        }
      }
    }

    [XmlIgnore]
    public string GruppenParagraph { get; set; }

    [XmlIgnore]
    public string GruppenPosition { get; set; }

    [XmlIgnore]
    public string GruppenKurzname { get; set; }

    [XmlIgnore]
    public string GruppenName { get; set; }

    [XmlIgnore]
    [System.ComponentModel.Browsable(false)]
    public System.Data.DataRow[] Rows { get; set; }

    public override Postentyp Posten {
      get { return Postentyp.Normal; }
      set { }
    }

    public GruppenSummenBerechnung() {
      this.BuchungAktiv = false;
    }

    /// <summary>
    /// A missing row array or zero rows counts as empty.
    /// </summary>
    protected override bool isEmpty() {
      return this.Rows is null || (this.Rows.Length == 0);
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {
      //use own calculate method
      betrag = 0;

      // The incoming amount is ignored; each row's value is unboxed as decimal, so a column value
      // of any other type, including DBNull, throws.
      foreach (var row in this.Rows) {
        betrag += (decimal)row[BetragSpaltenName];
      }

      return betrag;
    }
  }
}
