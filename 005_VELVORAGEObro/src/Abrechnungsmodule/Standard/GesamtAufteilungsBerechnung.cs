/*
 * Builds the split rows for a total-sum split of the parent SummenBerechnung. When getGesamtBetrag
 * runs in phase 2 on a non-empty state, CreateVirtualChildren uses fillList to gather the parent
 * sum and the row-list and advance or partial-payment computations beneath it. It then clones each
 * one under this object, marks the clones as split and stores them as VirtualChildren.
 * beginBerechnung clears the previous children, so each run rebuilds them. When no VAT is billed,
 * the split total minus the collected advance amounts is exposed as BetragGesamtsumme.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {
  public class GesamtAufteilungsBerechnung : AufteilungsBerechnung {
    private decimal vorschussAbschlagBetrag;

    [System.Xml.Serialization.XmlIgnore]
    public decimal BetragGesamtsumme { get; private set; }

    [System.Xml.Serialization.XmlIgnore]
    public bool ExistBetragGesamtsumme { get; private set; }

    protected override void initArtikelstamm(Guid abrechnungsartGuid, bool refresh) {
      base.initArtikelstamm(abrechnungsartGuid, refresh);

      this.aufteilungsArt = AufteilungsManager.AUFTEILUNGSART.Gesamtsumme;
    }

    protected override void beginBerechnung() {
      this.VirtualChildren = null;

      base.beginBerechnung();
    }

    protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual) {
      // Acts as the output only while the parent is not itself a split copy and splitting is
      // switched on; the cast requires Parent to be an AufteilbareBerechnung.
      if (!((AufteilbareBerechnung)this.Parent).IsAufgeteilt && this.AufteilungAktiv == true) {
        return this;
      } else {
        return null;
      }
    }

    protected override decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {
      decimal gesamtBetrag = base.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);

      // Children are created only in phase 2 and only when there is something to split; other
      // phases leave VirtualChildren as beginBerechnung set them.
      if(Phase == 2 && !this.IsEmptyState){
        this.CreateVirtualChildren();
      }

      return gesamtBetrag;
    }

    public void CreateVirtualChildren() {
      // Reset first because fillList adds to this field and the split total computed below depends
      // on the sum it collects.
      this.vorschussAbschlagBetrag = 0;

      var sumB = (SummenBerechnung)this.Parent;
      var list = new List<AbrechnungsartBerechnung>();
      var vChildren = new List<AbrechnungsartBerechnung>();

      list.Add(sumB);

      this.fillList(list, sumB);

      //BetragGesamtsumme zurückberechen(nur die VS/AB Beträge in das Angebot einfügen, wenn kein umsatzsteuer ausgew. wird!)
      this.ExistBetragGesamtsumme = BerechnungsInfo.Aufteilungsart == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme && BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine;
      // Example: a split amount of 1000 with advance payments of 300 gives 700; when the condition
      // is false, the previous value is kept.
      if (this.ExistBetragGesamtsumme) {
        this.BetragGesamtsumme = sumB.BetragAufgeteilt - this.vorschussAbschlagBetrag;
      }

      // fillList added the parent sum first, so reversing places it last, after the entries found
      // beneath it.
      list.Reverse();
      foreach (var b in list) {
        var vbChild = (AufteilbareBerechnung)b.Clone();
        vbChild.Parent = this;
        vbChild.IsAufgeteilt = true;
        vChildren.Add(vbChild);

        if (b.VirtualChildren != null) {
          vbChild.VirtualChildren = this.CloneBerechnungen(b.VirtualChildren, vbChild);
        }

        if (vbChild is RowListBerechnung) {// statt zwichenzeilen
          // Row-list clones take the original's booking amount as their own Betrag.
          vbChild.Betrag = b.BuchungsBetrag;
        }
      }
      this.VirtualChildren = vChildren.ToArray();
    }

    private AbrechnungsartBerechnung[] CloneBerechnungen(AbrechnungsartBerechnung[] abrechnungsarten, AbrechnungsartBerechnung parent) {

      var list = new List<AbrechnungsartBerechnung>();

      for (int i = 0; i < abrechnungsarten.Length; i++) {
        var child = abrechnungsarten[i];
        var childClone = (AbrechnungsartBerechnung)child.Clone();
        childClone.Parent = parent;
        list.Add(childClone);

        var childCloneAb = childClone as AufteilbareBerechnung;
        if (childCloneAb != null) {
          childCloneAb.IsAufgeteilt = true;
        }
      }

      return list.ToArray();
    }

    /// <summary>
    /// Breadth-first walk from the given computation that reads each level's children from last to
    /// first. It appends row-list computations and VorschussAbschlagBerechnung entries, and adds
    /// each advance entry's GesamtBetrag to vorschussAbschlagBetrag.
    /// </summary>
    private void fillList(List<AbrechnungsartBerechnung> list, RowListBerechnung berechnung) {
      var q = new Queue<RowListBerechnung>();
      q.Enqueue(berechnung);

      //Spalten ab der ersten Mwst die vor der SummenBerechnung stehen, werden nicht mehr mitaufgeteilt, da sie nur als Summenspalte angedruckt werden
      bool mwstFound = false;
      while (q.Count > 0) {
        var children = q.Dequeue().Unterberechnungen;

        for (int i = children.Length - 1; i >= 0; i--) {
          var rowListBerechnung = children[i] as RowListBerechnung;

          if (rowListBerechnung != null) {

            list.Add(rowListBerechnung);

            // VAT rows are listed but not descended into; once a SummenBerechnung with normal or
            // reduced VAT is met, later row lists are still listed but no longer queued.
            if (!(rowListBerechnung is UmsatzsteuerBerechnung) && !mwstFound) {
              q.Enqueue(rowListBerechnung);

              if (rowListBerechnung is SummenBerechnung && (rowListBerechnung.UstSatz == Umsatzsteuer.Normal || rowListBerechnung.UstSatz == Umsatzsteuer.Verringert)) {
                mwstFound = true;
              }
            }
          } else if (children[i] is VorschussAbschlagBerechnung) {
            list.Add(children[i]);
            this.vorschussAbschlagBetrag += children[i].GesamtBetrag;
          }
        }
      }
    }
  }
}
