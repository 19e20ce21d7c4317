using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    /// <summary>
    /// Die <see cref="ZeitAbrechnungBerechnung"/> repräsentiert eine Zeitabrechnungsposition.
    /// Zeitabrechnungsposition besitzen einen ZeitabrechnungsStundenSatz.
    /// </summary>
    public class ZeitAbrechnungBerechnung : StandardAbrechnungsartBerechnung, IStundenBerechnung, IControlBerechnung, IZeitBerechnung
    {
        #region Properties
        /// <summary>
        /// Liefert oder setzt die Dauer der Zeitabrechnung
        /// </summary>
        [XmlIgnore]
        public float Dauer { get; set; }

        /// <summary>
        /// Liefert oder setzt den Gruppentyp der Mitarbeitergruppe
        /// </summary>
        [XmlIgnore]
        public AbrechnungsmodulKonfiguration.Mitarbeitergruppe.GRUPPENTYP GruppenTyp { get; set; }

        /// <summary>
        /// Liefert oder setzt den ZeitabruchnungsStundenSatz.Stundensatz
        /// </summary>
        [XmlIgnore]
        public decimal Stundensatz { get; set; }

        /// <summary>
        /// Innen flag
        /// </summary>
        [DefaultValue(false)]
        [XmlIgnore]
        public bool Innen { get; set; }

        /// <summary>
        /// Außen flag
        /// </summary>
        [DefaultValue(false)]
        [XmlIgnore]
        public bool Aussen { get; set; }

        /// <summary>
        /// Liefert oder setzt die innen <see cref="ZeitabrechnungsPosition"/>
        /// </summary>
        [Browsable(false)]
        public List<ZeitabrechnungsPosition> ZeitabrechnungInnen { get; set; }

        /// <summary>
        /// Liefert oder setzt die außen <see cref="ZeitabrechnungsPosition"/>
        /// </summary>
        [Browsable(false)]
        public List<ZeitabrechnungsPosition> ZeitabrechnungAussen { get; set; }

        /// <summary>
        /// Liefert oder setzt den Namen der Zeitabrechnungsposition
        /// </summary>
        public string PositionsName { get; set; }

        /// <summary>
        /// Liefert oder setzt die ArtikelID der Leistung in der Artikelmaske
        /// </summary>
        [Browsable(false)]
        public int ModulID { get; set; }

        //Hilfsfeld
        private readonly MitarbeitergruppenManager mitarbeitergruppenManager = new MitarbeitergruppenManager();
       
        #endregion

        /// <summary>
        /// Erstellt eine Instanz der <see cref="ZeitAbrechnungBerechnung"/>
        /// </summary>
        public ZeitAbrechnungBerechnung()
        {
            // Initialize Listen
            ZeitabrechnungInnen = new List<ZeitabrechnungsPosition>();
            // Both lists start out empty. Copies made for output set them to null, and isEmpty and
            // CreateVirtualChildrenForAusgabe accept that.
            ZeitabrechnungAussen = new List<ZeitabrechnungsPosition>();
        }

        protected override void initBerechnungsDefaultWerte()
        {
            base.initBerechnungsDefaultWerte();
            // Drops virtual children left over from an earlier run. The root recreates them in
            // beginBerechnung.
            VirtualChildren = null;
        }

        /// <summary>
        /// Only the root node builds the virtual children. The clones have Parent set, so they
        /// never build children of their own.
        /// </summary>
        protected override void beginBerechnung()
        {
            base.beginBerechnung();
            
            // erstelle virtuelle Unterknoten für die Ausgabe
            if (Parent == null)
                CreateVirtualChildrenForAusgabe();
        }

        /// <summary>
        /// Prüft ob die <see cref="ZeitabrechnungsPosition"/> enthalten
        /// </summary>
        /// <returns>Liefert <value>true</value>wenn keine <see cref="ZeitabrechnungsPosition"/> in der
        /// <see cref="ZeitAbrechnungBerechnung.ZeitabrechnungInnen"/> bzw. <see cref="ZeitAbrechnungBerechnung.ZeitabrechnungAussen"/> enthalten ist</returns>
        protected override bool isEmpty()
        {
            // The position counts as empty only when both lists are null or empty according to the
            // manager. One filled list keeps it.
            return (ZeitabrechnungInnen == null || mitarbeitergruppenManager.IsEmptyZeitabrechnungsListe(ZeitabrechnungInnen)) &&
                (ZeitabrechnungAussen == null || mitarbeitergruppenManager.IsEmptyZeitabrechnungsListe(ZeitabrechnungAussen));
        }

        /// <summary>
        /// Erstellt VirtualChildren in Abhängigkeit der vorhandenen Mitarbeitergruppen
        /// </summary>
        private void CreateVirtualChildrenForAusgabe()
        {
            // erstelle für jede Mitarbeitergruppe einen Knoten
            if (ZeitabrechnungInnen != null || ZeitabrechnungAussen != null)
            {
                // MemberwiseClone copies references, so the template would otherwise share this
                // node's lists and children. They are reset below, and setting Parent makes
                // getBetrag return an amount for the template.
                ZeitAbrechnungBerechnung abr = (ZeitAbrechnungBerechnung)MemberwiseClone();
                // achte darauf, dass lokale Collections auf null gesetzt werden
                abr.abrechnungsartenListe = new List<AbrechnungsartBerechnung>();
                abr.VirtualChildren = null;
                abr.ZeitabrechnungInnen = null;
                abr.ZeitabrechnungAussen = null;
                abr.Parent = this;
                mitarbeitergruppenManager.FillAusgabeTable(ZeitabrechnungInnen, ZeitabrechnungAussen, this, abr, Abrechnungsmodul.IsMitarbeiterInnenUstFrei(), true, false);
            }
        }

        protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            // The passed betrag is ignored. The root node always yields 0, and only nodes with a
            // Parent bill Dauer times Stundensatz; for example, 2.5 h at 80.00 gives 200.00. Dauer
            // is a float, so it is cast to decimal before the multiplication.
            betrag = Parent != null ? (decimal)Dauer * Stundensatz : 0m;
            return betrag;
        }

        public AbrechnungsartControl CreateControl()
        {
            return new ZeitabrechnungControl();
        }

        public override object Clone()
        {
            var baseClone = (ZeitAbrechnungBerechnung)base.Clone();
            // Replaces the list references taken over by the base clone with the manager's Clone
            // of each list.
            baseClone.ZeitabrechnungInnen = mitarbeitergruppenManager.Clone(ZeitabrechnungInnen);
            baseClone.ZeitabrechnungAussen = mitarbeitergruppenManager.Clone(ZeitabrechnungAussen);
            return baseClone;
        }

        public AbrechnungsartBerechnung CloneBerechnungMemberwise()
        {
            // Unlike Clone, this copy drops both lists instead of copying them, so it carries only
            // the scalar values.
            ZeitAbrechnungBerechnung baseMemberwise = (ZeitAbrechnungBerechnung)MemberwiseClone();
            baseMemberwise.ZeitabrechnungInnen = null;
            baseMemberwise.ZeitabrechnungAussen = null;
            return baseMemberwise;
        }

        #region IStundenBerechnung Members

        /// <summary>
        /// The XmlSerializer does not write this table, so it is not kept across a save and load.
        /// </summary>
        [XmlIgnore]
        public DataTable StundenTable { get; set; }

        #endregion
    }
}
