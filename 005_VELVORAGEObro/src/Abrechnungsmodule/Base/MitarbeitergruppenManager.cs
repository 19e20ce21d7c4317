/*
 * Turns lists of internal (innen) and external (außen) time positions into a tree of priced child
 * calculations under an AbrechnungsartBerechnung. FillAusgabeTable builds one child per billable
 * position from the copy calculation. It hangs one group directly under the main calculation and
 * the other under the copy, then sets the Innen/Aussen flags and the optional tax exemption. When
 * a position has no hourly rate, SetStundensatzFor takes one from Konfiguration's staff groups and
 * writes it into the position. GetBetrag totals a list without building children, and Clone copies
 * lists element by element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class MitarbeitergruppenManager
    {
        public AbrechnungsmodulKonfiguration Konfiguration { get; set; }

        public MitarbeitergruppenManager() { }
        public MitarbeitergruppenManager(AbrechnungsmodulKonfiguration konfiguration){
            Konfiguration = konfiguration;
        }

        /// <summary>
        /// True for a null list, an empty one, or one whose positions all have Dauer 0; a single
        /// negative duration makes it false.
        /// </summary>
        public bool IsEmptyZeitabrechnungsListe(List<ZeitabrechnungsPosition> liste)
        {
            bool isEmpty = true;
            if (liste != null)
            {
                foreach (ZeitabrechnungsPosition pos in liste)
                {
                    if (pos.Dauer != 0)
                    {
                        isEmpty = false;
                        break;
                    }
                }
            }
            return isEmpty;
        }

        /// <summary>
        /// Both calculation arguments must be AbrechnungsartBerechnung instances, since they are
        /// cast to that type; berechnungCopy is the clone source for every child and the node that
        /// carries the second group.
        /// </summary>
        public void FillAusgabeTable(List<ZeitabrechnungsPosition> listeInnen, List<ZeitabrechnungsPosition> listeAussen,
                              IZeitBerechnung berechnung, IZeitBerechnung berechnungCopy, bool innenStundenUstfrei, bool startWithInnen = false, bool allowNegativeStunden = false)
        {
            if (listeInnen != null || listeAussen != null)
            {
                AbrechnungsartBerechnung abrechnungsart = (AbrechnungsartBerechnung)berechnung;
                AbrechnungsartBerechnung abrechnungsartCopy = (AbrechnungsartBerechnung)berechnungCopy;
                List<AbrechnungsartBerechnung> lastChildrenInnen = CreateAusgabeTable(listeInnen, abrechnungsartCopy, true, allowNegativeStunden);
                List<AbrechnungsartBerechnung> lastChildrenAussen = CreateAusgabeTable(listeAussen, abrechnungsartCopy, false, allowNegativeStunden);

                List<AbrechnungsartBerechnung> firstChildren = null;
                List<AbrechnungsartBerechnung> lastChildren = null;

                // Picks which group sits directly under berechnung: if both groups are filled,
                // startWithInnen decides, and if only one is filled, that one wins. Example: Innen
                // [I1, I2], Aussen [A1], startWithInnen false gives lastChildren [A1],
                // firstChildren [I1, I2] and berechnung.Innen false.
                if (lastChildrenInnen.Count > 0 && (startWithInnen || lastChildrenAussen.Count == 0))
                {
                    if (lastChildrenAussen.Count > 0)
                    {
                        firstChildren = lastChildrenAussen;
                    }
                    lastChildren = lastChildrenInnen;
                    berechnung.Innen = true;
                }
                else if (lastChildrenAussen.Count > 0 && (!startWithInnen || lastChildrenInnen.Count == 0))
                {
                    if (lastChildrenInnen.Count > 0)
                    {
                        firstChildren = lastChildrenInnen;
                    }
                    lastChildren = lastChildrenAussen;
                    berechnung.Innen = false;
                }
                // The copy is appended as an extra child of berechnung and takes the other group
                // as its own virtual children, giving berechnung → [A1, copy] and copy → [I1, I2]
                // in the example.
                if (firstChildren != null)
                {
                    lastChildren.Add(abrechnungsartCopy);
                    abrechnungsartCopy.Parent = abrechnungsart;
                    SetParentInChildren(abrechnungsartCopy, firstChildren);
                }
                if (lastChildren != null)
                {
                    SetParentInChildren(abrechnungsart, lastChildren);
                }
                // The copy always gets the opposite side of berechnung; if both groups were empty,
                // berechnung.Innen keeps whatever value it had before the call.
                berechnungCopy.Innen = !berechnung.Innen;
                berechnung.Aussen = !berechnung.Innen;
                berechnungCopy.Aussen = !berechnungCopy.Innen;

                // The exemption goes to whichever of the two calculations stands for the internal
                // hours.
                if (innenStundenUstfrei)
                {
                    if (berechnung.Innen)
                    {
                        abrechnungsart.UstSatz = Umsatzsteuer.Frei;
                    }
                    else if (berechnungCopy.Innen)
                    {
                        abrechnungsartCopy.UstSatz = Umsatzsteuer.Frei;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites each child's Parent, which CreateInstance had set to the copy, and replaces
        /// the node's VirtualChildren with a snapshot array.
        /// </summary>
        private void SetParentInChildren(AbrechnungsartBerechnung abrechnungsartCopy, List<AbrechnungsartBerechnung> lastChildren)
        {
            lastChildren.ForEach(x => x.Parent = abrechnungsartCopy);
            abrechnungsartCopy.VirtualChildren = lastChildren.ToArray();
        }

        private List<AbrechnungsartBerechnung> CreateAusgabeTable(List<ZeitabrechnungsPosition> liste, AbrechnungsartBerechnung berechnung, bool innen, bool allowNegativeStunden)
        {
            List<AbrechnungsartBerechnung> children = new List<AbrechnungsartBerechnung>();
            if (liste != null)
            {
                foreach (ZeitabrechnungsPosition position in liste)
                {
                    // Runs for every position, including ones skipped below, so rates are written
                    // into the caller's list as a side effect.
                    SetStundensatzFor(position, innen);
                    // Skips zero durations, negative ones unless allowNegativeStunden is set, and
                    // positions still without a positive rate, such as those in groups with a
                    // dynamic rate.
                    if (position.Dauer != 0 && (position.Dauer > 0 || allowNegativeStunden) && position.Stundensatz > 0)
                    {
                        AbrechnungsartBerechnung a = CreateInstance(position, berechnung, innen);
                        if (a != null)
                        {
                            children.Add(a);
                        }
                    }
                }
            }
            return children;
        }

        /// <summary>
        /// Needs Konfiguration to be set. Returns null only when the rate is 0; the clone has no
        /// children of its own and hangs under berechnung until SetParentInChildren reassigns it.
        /// </summary>
        private AbrechnungsartBerechnung CreateInstance(ZeitabrechnungsPosition position, AbrechnungsartBerechnung berechnung, bool innen)
        {
            decimal stundensatz = position.Stundensatz;
            AbrechnungsartBerechnung newPosition = null;

            if (stundensatz != 0)
            {
                newPosition = ((IZeitBerechnung)berechnung).CloneBerechnungMemberwise();
                newPosition.VirtualChildren = null;
                newPosition.Parent = berechnung;

                AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe = Konfiguration.GetGruppe(position.GruppenTyp, innen, !innen, position.Ident);
                position.Ident = gruppe.Ident;

                newPosition.AnzeigeName = gruppe.Name;
                IZeitBerechnung zeitBerechnung = (IZeitBerechnung)newPosition;
                zeitBerechnung.Stundensatz = stundensatz;
                zeitBerechnung.Innen = innen;
                zeitBerechnung.Aussen = !innen;
                zeitBerechnung.PositionsName = gruppe.Position.Replace('_', ' ');
                zeitBerechnung.GruppenTyp = position.GruppenTyp;
                zeitBerechnung.Dauer = position.Dauer;
                // The amount is duration times rate, e.g. 2.5 h × 80 = 200.
                newPosition.Betrag = GetBetrag(position, zeitBerechnung.Stundensatz);

                newPosition.Last = false;
                newPosition.First = false;
            }
            return newPosition;
        }

        /// <summary>
        /// Fills a missing rate only: a non-zero Stundensatz, a null Konfiguration or a group
        /// marked DynStundensatz all leave the position unchanged.
        /// </summary>
        public void SetStundensatzFor(ZeitabrechnungsPosition position, bool innen)
        {
            if (position.Stundensatz == 0 && Konfiguration != null)
            {
                AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe = Konfiguration.GetGruppe(position.GruppenTyp, innen, !innen, position.Ident);
                if (!gruppe.DynStundensatz)
                {
                    position.Stundensatz = gruppe.StundenSatz;
                }
            }
        }

        private decimal GetBetrag(ZeitabrechnungsPosition position, decimal stundensatz)
        {
            return (decimal)position.Dauer * stundensatz;
        }

        /// <summary>
        /// Sums Dauer × rate over the whole list after filling missing rates; unlike
        /// CreateAusgabeTable it keeps negative and zero-rate positions, and a null list gives 0.
        /// </summary>
        public decimal GetBetrag(List<ZeitabrechnungsPosition> liste, bool innen)
        {
            decimal betrag = 0;
            if (liste != null)
            {
                foreach (ZeitabrechnungsPosition position in liste)
                {
                    SetStundensatzFor(position, innen);
                    betrag += GetBetrag(position, position.Stundensatz);
                }
            }
            return betrag;
        }

        /// <summary>
        /// A null list gives null; otherwise each element is replaced by the result of its own
        /// Clone.
        /// </summary>
        public List<ZeitabrechnungsPosition> Clone(List<ZeitabrechnungsPosition> positionList)
        {
            List<ZeitabrechnungsPosition> result = null;
            if (positionList != null)
            {
                result = new List<ZeitabrechnungsPosition>();
                foreach (ZeitabrechnungsPosition p in positionList)
                {
                    result.Add((ZeitabrechnungsPosition)p.Clone());
                }
            }
            return result;
        }
    }
}
