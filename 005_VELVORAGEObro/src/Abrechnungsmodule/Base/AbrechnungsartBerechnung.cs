/*
 * Represents one billing line of a price calculation as a node in a tree. Each node holds real
 * children, built from attributed properties, plus optional virtual children, and many properties
 * fall back to the parent when unset. Init loads the line from its Artikelstamm row and builds the
 * children; InitBerechnung resets totals and works out which subtrees are empty. Calculate then
 * walks the tree depth first, carrying a running amount and appending CalculateItem bookings to a
 * shared list, while FillAusgabeTable, Save and ImportRechnungsdatenArtikel move results into
 * DataTables and DataRows. The static BerechnungsInfo, SteuerInfo and Phase fields are shared by
 * every instance and read throughout, so they need to be set before a calculation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    #region AbrechnungsartBerechnung
    

    /// <summary>
    /// Diese Klasse liefert die Berechnung der Preise für ÖRF Auftragsarten.
    /// </summary>
    public class AbrechnungsartBerechnung : Abrechnungsart, ICloneable, IDataState
    {
        #region Declarations

        /// <summary>
        /// Raw flag behind SeparatorOben; the public getter additionally requires
        /// SeparatorObenZeile to be negative before it reports true.
        /// </summary>
        private bool separatorOben;
        /// <summary>
        /// Cache for the result of CreateCalculator, filled on the first read of Calculator and
        /// reset to null by Clone so that a copy builds its own calculator.
        /// </summary>
        private ICalculator calculator;
        /// <summary>
        /// Own change state of this node; only a root's value is ever reported, because the
        /// DataState getter of a child returns the owner's state.
        /// </summary>
        private DataStates dataState;
        // needed by calculators
        public static IBerechnungsInfo BerechnungsInfo;
        /// <summary>
        /// Static, so a single value is shared by all instances; the static GetSteuersatz reads its
        /// rates from here whenever a taxed rate under old or new VAT billing is requested.
        /// </summary>
        public static ISteuerInfo SteuerInfo;
        /// <summary>
        /// Calculation phase shared by all instances; only in phase 0 does
        /// initBerechnungsDefaultWerte also drop VirtualChildren, the BetragAusgeben override and
        /// ForceBetrag, so in later phases those survive re-initialisation.
        /// </summary>
        public static int Phase;
        public static AbrechnungsartBerechnung BezugsAbrechnungsart;

        /// <summary>
        /// When set, the next fillAusgabeTable call writes no rows and clears the flag again, so it
        /// suppresses exactly one output pass.
        /// </summary>
        [XmlIgnore]
        public bool BlockAusgabe;
        [XmlIgnore]
        public bool BlockAufteilung;
        [XmlIgnore]
        public bool BlockRabatt;
        /// <summary>
        /// True when this node and every node below it, real or virtual, is empty; computed by
        /// beginBerechnungInitialisiert and checked by Calculate, getGesamtBetrag and
        /// FillAusgabeTable to skip work.
        /// </summary>
        [XmlIgnore]
        public bool IsEmptyState;

        // Leistungsproxy
        [XmlIgnore]
        public bool IsHauptLeistung;
        

        /// <summary>
        /// Null means not set explicitly; IsÜberschrift then treats a root as a heading and any
        /// child as a normal line.
        /// </summary>
        private bool? isÜberschrift;


        /// <summary>
        /// Null means inherit: BetragAusgeben then takes the parent's value, or true at the root.
        /// </summary>
        private bool? betragAusgeben;

        /// <summary>
        /// Undefiniert here makes the Buchungsart getter fall back to the parent's type, or to
        /// Erlös at the root.
        /// </summary>
        protected Buchungsart buchungsart;
        /// <summary>
        /// Wrapped lazily, so the communicator is only built when an article cannot be loaded
        /// during a refresh.
        /// </summary>
        private Lazy<IUserCommunicator> userCommunicator;
        // geladener Wert von Datenbank aus dem Artikelstamm
        private int? unitCodeIntFromArtikelstamm;

        [XmlIgnore]
        public bool HtmlAusgabeStartsWithVirtual = true;

        /// <summary>
        /// Real children in display and calculation order; Children hands out a copy of this list,
        /// and a node whose parent's list does not contain it counts as virtual.
        /// </summary>
        protected List<AbrechnungsartBerechnung> abrechnungsartenListe = new List<AbrechnungsartBerechnung>();

        /// <summary>
        /// Fallback used by getBetrag when no Calculator is available, fed with Anzahl and
        /// Einzelpreis.
        /// </summary>
        private ArtikelCalcOperation artikelCalcOperation = new ArtikelCalcOperation();
        #endregion

        #region Events

        /// <summary>
        /// Raised on every read of AusgabeAktiv; a handler that sets Cancel switches the output of
        /// this node off.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler BerechnungsAusgabe;
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults are applied from attributes first; the user communicator is only wrapped here
        /// and created on first access.
        /// </summary>
        public AbrechnungsartBerechnung()
        {
            // set default values from attributes
            global::Initializer.InitDefaults(this);
            this.userCommunicator = CoreFactory.CreateUserCommunicatorLazy();
        }
        #endregion

        #region Properties       

        #region AbrechnungsartBerechnung

        /// <summary>
        /// Wenn gesetzt wird dieser calculator beim Berechnen des Artikels verwendet,
        /// ansonsten wird der Artikeln selbst zur Berechnung genutzt bzw. wird 
        /// ein vom Modul gejederer Calculator verwendet.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ICalculator Calculator
        {
            // CreateCalculator returns null in this class, so the cache stays empty and the
            // factory is asked again on every read until a subclass supplies an instance; a null
            // Calculator makes getBetrag fall back to artikelCalcOperation.
            get
            {
                if (this.calculator == null)
                {
                    this.calculator = CreateCalculator();
                }
                return this.calculator;
            }
            set { this.calculator = value; }
        }

        /// <summary>
        /// Read from the shared static BerechnungsInfo, like ÖrfModul, Aufteilungsart and
        /// Auftragsart, so every instance gives the same answer.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool IsÖrf
        {
            get { return BerechnungsInfo.IsÖrf; }
        }

        /// <summary>
        /// Liefert den Namen des Abrechnungsmoduls, dem dieser Artikel zugeordnet ist.
        /// </summary>
        [XmlIgnore]
        public string OMName
        {
            // Owner is the root of the tree, so every node of a subtree reports the root's module
            // name here.
            get { return Owner.Abrechnungsmodul.Name; }
        }

        /// <summary>
        /// Liefert den Kurznamen des Abrechnungsmoduls, dem dieser Artikel zugeordnet ist.
        /// </summary>
        [XmlIgnore]
        public string OMKurzname
        {
            get { return Owner.Abrechnungsmodul.Kurzname; }
        }

        /// <summary>
        /// Liefert das Abrechnungsmodul, dem dieser Artikel zugeordnet ist.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public IAbrechnungsmodul ÖrfModul
        {
            get { return BerechnungsInfo.ÖrfModul; }
        }

        /// <summary>
        /// Liefert die Aufteilungsart der Auftragsart, zu der dieser 
        /// Artikel gehört.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public AufteilungsManager.AUFTEILUNGSART Aufteilungsart
        {
            get { return BerechnungsInfo.Aufteilungsart; }
        }

        /// <summary>
        /// Liefert true, wenn die Aufteilungsart der Auftragsart des Artikels 
        /// Einzeln ist.
        /// </summary>
        [XmlIgnore]
        public bool IsAufteilungsartEinzeln
        {
            get { return this.Aufteilungsart == AufteilungsManager.AUFTEILUNGSART.Einzeln; }
        }

        /// <summary>
        /// Gap between a forced and the computed amount, zero without ForceBetrag; e.g. ForceBetrag
        /// 100.00 with BerechneterBetrag 95.50 gives 4.50.
        /// </summary>
        [XmlIgnore]
        public virtual decimal DiffBetrag
        {
            get
            {
                if (!ForceBetrag.HasValue)
                {
                    return decimal.Zero;
                }
                return ForceBetrag.Value - BerechneterBetrag;
            }
        }

        /// <summary>
        /// Raw result of getBetrag before ForceBetrag and rounding are applied, set in
        /// getBetragByUmsatzsteuer.
        /// </summary>
        [XmlIgnore]
        public decimal BerechneterBetrag { get; protected set; }

        /// <summary>
        /// When set, replaces the computed amount in getBetragByUmsatzsteuer; re-initialisation
        /// clears it only in phase 0.
        /// </summary>
        [XmlIgnore]
        public decimal? ForceBetrag { get; set; }

        [XmlIgnore]
        public bool ExistForceBetrag { get => ForceBetrag.HasValue; }

        /// <summary>Liefert den Namen bzw. die Bezeichnung eines Artikel.</summary>
        [ml_Category(342, "Artikel")]
        [XmlIgnore]
        public override string Name
        {
            get { return this.DefaultName; }
        }

        private bool showInÜbersichtIntern;
        /// <summary>
        /// Setzt oder liefert, ob ein Preis an der gültigen Stelle in der
        /// Übersicht ausgegedben wird.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [XmlIgnore]
        public bool ShowInÜbersichtIntern
        {
            get { return this.showInÜbersichtIntern; }
            set { this.showInÜbersichtIntern = value; }
        }

        /// <summary>Setzt oder liefert die im Abrechnungsmodul abweichende Anzeige des Artikelnames des aktuellen Artikel.</summary>
        [ml_Category(342, "Artikel")]
        [XmlIgnore]
        public virtual string AnzeigeName { get; set; }

        /// <summary>
        /// Setzt oder liefert den vordefinierten Name.
        /// </summary>
        [ml_Category(342, "Artikel")]
        [XmlIgnore]
        public string DefaultName { get; protected set; }

        /// <summary>
        /// Identity of this node; Init keeps an existing value on refresh, and Copy gives every
        /// node of the copied subtree a new one.
        /// </summary>
        [Browsable(false)]
        public Guid Ident { get; set; }

        /// <summary>
        /// Liefert ggf. das Konto des Abrechnungsmoduls.
        /// </summary>
        [Browsable(false)]
        public virtual int? ModulKontoId => Abrechnungsmodul.KontoId;

        private bool calcStartsWithVirtual;
        /// <summary>
        /// Erzwingt die Berechnung virtueller Kinder zuerst zu berechnen. Braucht man aktuell nicht.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [XmlIgnore]
        public bool CalcStartsWithVirtual
        {
            get { return this.calcStartsWithVirtual; }
            set { this.calcStartsWithVirtual = value; }
        }

        /// <summary>
        /// getGesamtBetrag adds this node's own amount after its children when set, otherwise
        /// before them.
        /// </summary>
        private bool calcAfterChildren;
        /// <summary>
        /// Anders als bei CalcStartsWithVirtual, wo die Preise innerhalb einer Gruppe anders addiert werden, werden 
        /// hier die Preise außerhalb der Gruppen addiert. Dies können
        /// virtuelle oder normale Gruppen sein je nach gewählten modi.
        /// 
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [XmlIgnore]
        public bool CalcAfterChildren
        {
            get { return this.calcAfterChildren; }
            set { this.calcAfterChildren = value; }
        }

        [XmlIgnore]
        public string Auftragsart
        {
            get { return BerechnungsInfo.AuftragsartKurzname; }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public List<ZeitabrechnungsPosition> KoStatZeitabrechnungAussen { get; set; }

        [DefaultValue(null)]
        [Browsable(false)]
        public List<ZeitabrechnungsPosition> KoStatZeitabrechnungInnen { get; set; }

        [DefaultValue(null)]
        [Browsable(false)]
        public string KoStatBemerkung { get; set; }

        /// <summary>
        /// Reports true only while SeparatorObenZeile is negative; e.g. flag set and
        /// SeparatorObenZeile -1 gives true, flag set with the default 0 gives false.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(false)]
        public bool SeparatorOben
        {
            get
            {
                return this.separatorOben && this.SeparatorObenZeile < 0;
            }
            set 
            { 
                this.separatorOben = value;
            }
        }
        
        [XmlIgnore]
        [DefaultValue(0)]
        [Browsable(false)]
        public int SeparatorObenZeile { get; set; }

        /// <summary>
        /// Legt fest, ob oberhalb des Artikel gekennzeichnet wird, dass nach diesem Artikel noch zwischensummen folgen.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(false)]
        public bool SeparatorUnten { get; set; }

        /// <summary>
        /// Definiert, ob in den Ausgaben Umsatzsteuern ausgegeben werden.
        /// </summary>
        [XmlIgnore]
        public virtual bool UstAusgeben { get => true; }

        /// <summary>
        /// Legt fest, ob der Artikel bei der Berechnung berücksichtigt wird.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool BerechnungAktiv { get; set; }

        /// <summary>
        /// Legt fest, ob der Artikel bei der Ausgabe der Buchungen berücksichtigt wird.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(true)]
        public virtual bool BuchungAktiv { get; set; }

        /// <summary>
        /// Only a root returns its stored position; every child returns an empty string, so nested
        /// lines carry no number of their own.
        /// </summary>
        public override string Position
        {
            get
            {
                if (this.Parent != null)
                {
                    return string.Empty;
                }
                else
                {
                    return base.Position;
                }
            }
            set
            {
                base.Position = value;
            }
        }

        private bool ausgabeAktiv = true;
        /// <summary>
        /// Legt fest, ob der Artikel bei der Ausgabe berücksichtigt wird.
        /// Wird AusgabeAktiv auf false gesetzt, wird immer auch BuchungAktiv auf false gesetzt.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(false)]
        [XmlIgnore]
        public bool AusgabeAktiv
        {
            // Reading is not side-effect free: OnAusgabe raises BerechnungsAusgabe first and may
            // rewrite ausgabeAktiv, and through the setter BuchungAktiv, before the value is
            // returned.
            get
            {
                this.OnAusgabe();
                return this.ausgabeAktiv;
            }
            // With AutoSetBuchungAktiv, turning output off also turns booking off and turning it
            // on turns booking back on; Status.SetValues clears AutoSetBuchungAktiv first so its
            // own BuchungAktiv value is kept.
            set 
            { 
                ausgabeAktiv = value;
                if (this.AutoSetBuchungAktiv)
                {
                    this.BuchungAktiv = value;
                }
            }
        }

        [DefaultValue(true)]
        [Browsable(false)]
        [XmlIgnore]
        public bool AutoSetBuchungAktiv { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool ExistParent { get { return this.Parent != null; } }

        [XmlIgnore]
        [Browsable(false)]
        public bool IsÜberschrift
        {
            get 
            {
                if (this.isÜberschrift == null)
                {
                    return !this.ExistParent;
                }
                return this.isÜberschrift.Value;
            }
            set 
            { 
                this.isÜberschrift = value; 
            }
        }

        /// <summary>
        /// Falls die Erlöskonto einer Berechnung bzw. einem Modul oder 
        /// Übergeordneter Berechnung gesetzt ist, dann wird das ErlöskontoSerialisiert 
        /// nicht beim Sericalisieren berücksichtigt. Ausnahme: Wenn ein Erlöskonto 
        /// unterschiedlich ist und nicht Guid.Empty ist.
        /// </summary>
        [Browsable(false)]
        public Guid? ErlöskontoIDSerialisiert { get; set; }

        /// <summary>
        /// Follows the Parent chain to the top; a node without parent is its own owner.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(null)]
        [Browsable(false)]
        public AbrechnungsartBerechnung Owner
        {
            get
            {
                AbrechnungsartBerechnung owner;
                for (owner = this; owner.Parent != null; owner = owner.Parent) ;
                return owner;
            }
        }

        [XmlIgnore]
        [DefaultValue(null)]
        [Browsable(false)]
        public virtual AbrechnungsartBerechnung Parent { get; set; }

        /// <summary>
        /// Defaults to true; setFirstLast clears and reassigns First and Last for a list of
        /// siblings.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(true)]
        public bool First { get; set; }

        [XmlIgnore]
        [DefaultValue(true)]
        public bool Last { get; set; }

        /// <summary>
        /// True for every VAT billing mode other than keine; the mode comes from the shared
        /// BerechnungsInfo.
        /// </summary>
        [XmlIgnore]
        // aus dem gesamten Netto berechnen
        public bool UstAbrechnen { get { return BerechnungsInfo.UstAbrechnung_ != UstAbrechnung.keine; } }

        /// <summary>
        /// Amount that addCalculateItem books; by default the node's Betrag, subclasses can return
        /// another value.
        /// </summary>
        [XmlIgnore]
        public virtual decimal BuchungsBetrag => this.Betrag;

        /// <summary>
        /// An explicit value wins; otherwise the value comes from the parent, recursively, ending
        /// with true at the root; e.g. root set to false and child unset gives false for the child.
        /// </summary>
        [XmlIgnore]
        public bool BetragAusgeben
        { 
            get 
            {
                if (this.Parent == null)
                {
                    return this.betragAusgeben ?? true;
                }
                else
                {
                    return this.betragAusgeben ?? this.Parent.BetragAusgeben;
                }
            }
            set { this.betragAusgeben = value; }
        }

        #endregion

        #region BerechnungABR

        /// <summary>
        /// Legt den Gesamtbetrag fest.
        /// </summary>
        [XmlIgnore]
        public decimal GesamtBetrag { get; set; }

        [XmlIgnore]
        public decimal GesamtBetragFromCalcItems { get; set; }

        /// <summary>
        /// Legt den Buchungsbetrag fest.
        /// </summary>
        [XmlIgnore]
        public decimal GesamtBuchungsBetrag { get; set; }

        [XmlIgnore]
        public decimal GesamtBerechneterBetrag { get; set; }

        /// <summary>
        /// Liefert oder setzt die Artikelstämme, die von dem Abrechnungsmodul verwendet werden.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(null)]
        [Browsable(false)]
        public AbrechnungsartBerechnung[] VirtualChildren { get; set; }

        /// <summary>
        /// Returns a new array on every read, so changing the array does not change the tree;
        /// addChild and RemoveChild edit the underlying list.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(null)]
        [Browsable(false)]
        public AbrechnungsartBerechnung[] Children { get => this.abrechnungsartenListe.ToArray(); }

        /// <summary>
        /// A node with a parent that is not in the parent's real child list, such as an entry of
        /// VirtualChildren, counts as virtual.
        /// </summary>
        [XmlIgnore]
        public bool IsVirtual { get => Parent != null && !Parent.abrechnungsartenListe.Contains(this); }
        

        /// <summary>
        /// Liefert oder setzt das Abrechnungsmodul zu der Berechnung.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Abrechnungsmodul Abrechnungsmodul { get; set; }

        [Browsable(false)]
        [DefaultValue(null)]
        public string AbrechnungsmodulKlassenNameOverride { get; set; }

        /// <summary>
        /// Liefert je nach definierter AbrechnungsmodulKlassenNameOverride
        /// das überschriebene Abrechnungsmodul oder ansonsten das aktuelle.
        /// So kann es passieren, dass z.B. Buchungen auf das Basismodul laufen aber 
        /// der Rechnungsdruck auf das überschriebene Abrechnungsmodul.
        /// </summary>
        /// <returns></returns>
        public IAbrechnungsmodul GetBuchungsAbrechnungsmodul()
        {
            // Without an override name the current module is returned; otherwise the module whose
            // Klassenname matches is taken from the loaded assemblies, with the current module as
            // fallback when none matches.
            var overrideModul = string.IsNullOrEmpty(this.AbrechnungsmodulKlassenNameOverride) ? 
                    null : Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies(false, true)
                        .Where(m => m.Klassenname == this.AbrechnungsmodulKlassenNameOverride).FirstOrDefault();

            return overrideModul ?? this.Abrechnungsmodul;
        }

        [DefaultValue(null)]
        [XmlIgnore]
        [Browsable(false)]
        public DataRow Row { get; set; }

        /// <summary>
        /// Converts the stored ARGB integer to an HTML hex colour without alpha, inherits from the
        /// parent when unset and is white at the root; e.g. 0xFF336699 gives #336699.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [ml_Category(342, "Artikel")]
        public string Farbwert
        {
            get
            {
                if(Farbe != null)
                {
                    var color = Color.FromArgb((int)Farbe);
                    return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
                }
                else
                {
                    if(Parent != null)
                    {
                        return Parent.Farbwert;
                    }
                    return "#FFFFFF";
                }
            }
        }
        /// <summary>
        /// Marks a top-level group for invoice display; assigned by the Posten setter and renewed
        /// by Copy.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public string GruppenGuid { get; set; }
        #endregion

        #region ArtikelstammABR

        /// <summary>
        /// Keine on a child means inherit: the parent's rate is used, recursively up to the root.
        /// </summary>
        public override Umsatzsteuer UstSatz { 
            get 
            {
                var ust = base.UstSatz;
                if (ust == Umsatzsteuer.Keine && this.Parent != null)
                {
                    ust = Parent.UstSatz;
                }
                return ust; 
            }
            set => base.UstSatz = value;
        }

        /// <summary>
        /// Rate stored with the calculation where it differs from the master data; cleared on load
        /// when equal to the master value, so only deviations are kept.
        /// </summary>
        [Browsable(false)]
        public Umsatzsteuer? UstSatzSerialisiert { get; set; }

        /// <summary>
        /// A child always reports its parent's Posten, so the root's type applies to the whole
        /// subtree; the base value only counts at the root.
        /// </summary>
        public override Postentyp Posten 
        { 
            get 
            { 
                Postentyp posten = base.Posten;
                if (this.Parent != null)
                {
                    posten = this.Parent.Posten;
                }
                return posten;
            }
            // A root set to Gruppe receives a GruppenGuid once and keeps it on repeated sets; any
            // other value, or any value set on a child, removes it.
            set
            {
                base.Posten = value;
                // Gruppen für Rechnungsdarstellung kennzeichnen
                if (value == Postentyp.Gruppe && Parent == null)
                {
                    if (this.GruppenGuid == null)
                    {
                        this.GruppenGuid = Guid.NewGuid().ToString();
                    }
                }
                else
                {
                    this.GruppenGuid = null;
                }
            }
        }
        #endregion

        #region AbrechnungsartBaseDefault

        /// <summary>
        /// An Undefiniert type is resolved on read: the root answers Erlös, a child asks its
        /// parent.
        /// </summary>
        [XmlIgnore]
        public Buchungsart Buchungsart
        {
            get 
            {
                if ( this.buchungsart == Buchungsart.Undefiniert)
                {
                    if (this.Parent == null) return Buchungsart.Erlös;

                    else return this.Parent.Buchungsart;
                }

                return buchungsart;
            }
            set
            {
                this.buchungsart = value;
            }
        }
        #endregion

        #endregion

        #region Methods

        #region public virtual Calculator CreateCalculator()
        /// <summary>
        /// Factory behind Calculator; returning null means the article computes its amount itself
        /// from Anzahl and Einzelpreis.
        /// </summary>
        protected virtual ICalculator CreateCalculator()
        {
            return null;
        }
        #endregion 

        #region AbrechnungsartBerechnung

        #region public bool ShouldShowInÜbersicht(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        /// <summary>
        /// Liefer true, wenn der Preis an der entsprechenden Stelle in der
        /// Übersicht ausgegeben werden soll.
        /// </summary>
        /// <param name="umsatzsteuer"></param>
        /// <param name="buchungsart"></param>
        /// <returns></returns>
        public bool ShouldShowInÜbersicht(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            return this.ShouldShowInÜbersichtIntern(umsatzsteuer, buchungsart);
        }
        #endregion

        #region public virtual bool IsFirstItem(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        public virtual bool IsFirstItem(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        { 
            return false;
        }
        #endregion

        #region protected virtual bool ShouldShowInÜbersichtIntern(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        /// <summary>
        /// With VAT billing the rate must equal the node's UstSatz, without it only Keine matches;
        /// the Buchungsart must also match, and then a root always shows while a child shows only
        /// with ShowInÜbersichtIntern.
        /// </summary>
        protected virtual bool ShouldShowInÜbersichtIntern(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            if ((BerechnungsInfo.UstAbrechnung_ != UstAbrechnung.keine && umsatzsteuer == this.UstSatz) 
                || (BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine && umsatzsteuer == Umsatzsteuer.Keine))
            {
                if (buchungsart == this.Buchungsart)
                {
                    return this.Parent == null || this.ShowInÜbersichtIntern;
                }
            }
            return false;
        }
        #endregion

        #region public List<string> GetNeededBerechnungsGuids()
        /// <summary>
        /// Returns null when no node of the real subtree names any Guid, so callers get null rather
        /// than an empty list; virtual children are not visited.
        /// </summary>
        public List<string> GetNeededBerechnungsGuids()
        {
            List<string> list = null;
            this.fillNeededBerechnungsGuids(this, ref list);
            return list;
        }
        #endregion

        #region private void fillNeededBerechnungsGuids(AbrechnungsartBerechnung berechnung, ref List<string> list)
        /// <summary>
        /// Depth first, parent before children; the list is created by the first node that
        /// contributes, which is why it travels by ref.
        /// </summary>
        private void fillNeededBerechnungsGuids(AbrechnungsartBerechnung berechnung, ref List<string> list)
        {
            string[] buchungsGuids = berechnung.getNeededBerechnungsGuids();
            if (buchungsGuids != null)
            {
                if (list == null)
                {
                    list = new List<string>();
                }
                list.AddRange(buchungsGuids);
            }
            foreach (AbrechnungsartBerechnung child in berechnung.Children)
            {
                this.fillNeededBerechnungsGuids(child, ref list);
            }
        }
        #endregion

        #region protected virtual string[] getNeededBerechnungsGuids()
        protected virtual string[] getNeededBerechnungsGuids()
        {
            return null;
        }
        #endregion

        #region protected string[] addArray(string[] dest, string[] src)
        /// <summary>
        /// A null dest returns src itself without copying; otherwise a new array holds dest
        /// followed by src, e.g. [a] and [b, c] give [a, b, c].
        /// </summary>
        protected string[] addToArray(string[] dest, string[] src)
        {
            if (dest == null)
            {
                dest = src;
            }
            else
            {
                List<string> tmpList = new List<string>();
                tmpList.AddRange(dest);
                tmpList.AddRange(src);

                dest = tmpList.ToArray();
            }
            return dest;
        }
        #endregion

        #region protected IEnumerable<ICalculator> GetCalculatorsFromVirtualChildren()
        /// <summary>
        /// Only non-empty virtual children contribute; without virtual children an empty array is
        /// returned, never null.
        /// </summary>
        protected IEnumerable<ICalculator> GetCalculatorsFromVirtualChildren()
        {
            if (this.VirtualChildren?.Length > 0)
            {
                return this.VirtualChildren.Where(v => !v.IsEmpty()).Select(v => v.Calculator).ToList();
            }
            return new ICalculator[0];
        }
        #endregion

        #region protected IEnumerable<ICalculator> GetCalculatorsFromChildren()
        /// <summary>
        /// Children copies the list and so is never null here; the guard only catches an empty
        /// list.
        /// </summary>
        protected IEnumerable<ICalculator> GetCalculatorsFromChildren()
        {
            if (this.Children?.Length < 1)
            {
                return new ICalculator[0];
            }
            return this.Children.Where(c => !c.IsEmpty()).Select(v => v.Calculator).ToList();
        }
        #endregion

        #region public void InitBerechnung()
        /// <summary>
        /// The defaults of the real subtree are reset before any begin hook runs; in phase 0 that
        /// reset has already dropped VirtualChildren, so beginBerechnung is the place to rebuild
        /// them.
        /// </summary>
        public void InitBerechnung()
        {
            this.SeparatorOben = false;
            this.SeparatorUnten = false;
            this.initBerechnungsDefaultWerte(this);
            this.beginBerechnungInitialisiert();
        }
        #endregion

        /// <summary>
        /// Runs the node's hook, sets IsEmptyState from its own isEmpty, then initialises real and
        /// virtual children and ANDs each child's state in; e.g. an empty parent with one child of
        /// Anzahl 2 ends non-empty.
        /// </summary>
        private void beginBerechnungInitialisiert()
        {
            this.beginBerechnung();
            this.IsEmptyState = this.isEmpty();
            this.beginBerechnung(this.abrechnungsartenListe);
            if (VirtualChildren != null)
            {
                this.beginBerechnung(this.VirtualChildren);
            }
        }

        /// <summary>
        /// Each child receives this node's Rabatt before its own initialisation, so the discount
        /// flag spreads down the whole subtree.
        /// </summary>
        private void beginBerechnung(ICollection berechnungen)
        {
            foreach (AbrechnungsartBerechnung berechnung in berechnungen)
            {
                berechnung.Rabatt = this.Rabatt;
                berechnung.beginBerechnungInitialisiert();
                this.IsEmptyState &= berechnung.IsEmptyState;
            }
        }

        #region protected virtual void initBerechnungsDefaultWerte()
        /// <summary>
        /// Resets the per-run totals; the phase-0 part also removes overrides that belong to the
        /// previous calculation.
        /// </summary>
        protected virtual void initBerechnungsDefaultWerte()
        {
            if (AbrechnungsartBerechnung.Phase == 0)
            {
                this.VirtualChildren = null;
                this.betragAusgeben = null;
                this.ForceBetrag = null;
            }
            this.GesamtBetrag = decimal.Zero;
            this.GesamtBetragFromCalcItems = decimal.Zero;
            this.GesamtBuchungsBetrag = decimal.Zero;
            this.GesamtBerechneterBetrag = decimal.Zero;

            // A node excluded from calculation keeps its Betrag, because getGesamtBetrag then uses
            // that stored value instead of computing one.
            if (this.BerechnungAktiv)
            {
                this.Betrag = 0;
            }
        }
        #endregion

        #region protected void initBerechnungsDefaultWerte(AbrechnungsartBerechnung berechnung)
        /// <summary>
        /// Initialisiert Default-Werte in den Artikeln.
        /// </summary>
        /// <param name="berechnung"></param>
        protected void initBerechnungsDefaultWerte(AbrechnungsartBerechnung berechnung)
        {
            berechnung.initBerechnungsDefaultWerte();

            // Only real children are visited; virtual children are not reset here.
            foreach (AbrechnungsartBerechnung child in berechnung.abrechnungsartenListe)
            {
                this.initBerechnungsDefaultWerte(child);
            }
        }
        #endregion

        #region protected virtual void beginBerechnung()
        /// <summary>
        /// VirtualCharges müssen hier, falls notwendig, wieder erzeugt werden.
        /// </summary>
        protected virtual void beginBerechnung()
        {
        }
        #endregion

        #region public void Init(Guid ownerArtikelstammGuid, bool refresh)
        /// <summary>
        /// A new Ident is drawn unless this is a refresh of a node that already has one. Children
        /// are created and initialised only while the list is empty, so repeated refreshes do not
        /// duplicate them; RebuildChildrenList empties it to force a rebuild.
        /// </summary>
        public void Init(Guid ownerArtikelstammGuid, bool refresh)
        {
            if (this.Ident == Guid.Empty || !refresh)
            {
                this.Ident = Guid.NewGuid(); 
            }
            this.initArtikelstamm(ownerArtikelstammGuid, refresh);
            if (this.abrechnungsartenListe.Count == 0)
            {
                this.addChilds();
                this.initSubArtikel(ownerArtikelstammGuid, refresh);
                this.addEvents();
            }
            // The discount preset is applied on both first load and refresh.
            SetArtikelberechnungRabattVorbelegung();
            if (!refresh)
            {
                SetDefaultValuesForNewBerechnung();
            }
        }

        protected virtual void SetDefaultValuesForNewBerechnung()
        {
            // zwecks überschreiben in den Kindern
        }

        /// <summary>
        /// Only article calculations that are being added from a selection take over the preset
        /// discount.
        /// </summary>
        private void SetArtikelberechnungRabattVorbelegung()
        {
            if (this is ArtikelBerechnung && BerechnungsInfo != null && BerechnungsInfo.IsAddingAuswahlToList)
            {
                Rabatt = BerechnungsInfo.RabattausgabeVorbelegungAktiv;
            }
        }
        #endregion

        /// <summary>
        /// Baut die Children Liste neu auf.
        /// </summary>
        public void RebuildChildrenList()
        {
            // Refresh mode keeps the existing Ident and stops the master load from overwriting
            // Einzelpreis.
            this.abrechnungsartenListe.Clear();
            this.Init(this.GUID, true);
        }

        #region protected virtual void addEvents()
        protected virtual void addEvents()
        {

        }
        #endregion

        #region protected virtual void initSubArtikel(Guid ownerArtikelstammGuid, bool refresh)
        /// <summary>
        /// Each real child is initialised through the module with the same owner Guid and refresh
        /// flag.
        /// </summary>
        protected virtual void initSubArtikel(Guid ownerArtikelstammGuid, bool refresh)
        {
            foreach (AbrechnungsartBerechnung entry in this.abrechnungsartenListe)
            {
                this.Abrechnungsmodul.InitBerechnung(ownerArtikelstammGuid, entry, refresh);
            }
        }
        #endregion

        #region public KoStat.Data.AbrechnungsartBaseDefault[] GetKoStatDaten()
        /// <summary>
        /// Only nodes implementing IKoStatBerechnung yield data, others return null; each entry is
        /// made read-only and receives the number of entries together with CreateKoStatZeitaufwand.
        /// </summary>
        public global::KoStat.Data.AbrechnungsartBaseDefault[] GetKoStatDaten()
        {
            IKoStatBerechnung koStatBerechnung = this as IKoStatBerechnung;
            global::KoStat.Data.AbrechnungsartBaseDefault[] zeitaufbands = null;
            if (koStatBerechnung != null)
            {
                if (koStatBerechnung.ExistKoStatDaten())
                {
                    zeitaufbands = koStatBerechnung.CreateKoStatDaten();
                }

                if (zeitaufbands != null)
                {
                    foreach (global::KoStat.Data.AbrechnungsartBaseDefault zeitaufwand in zeitaufbands)
                    {
                        zeitaufwand.Schreibschutz = true;
                        zeitaufwand.StundenZuweisen(zeitaufbands.Length, this.CreateKoStatZeitaufwand);
                    }
                }
            }
            return zeitaufbands;
        }
        #endregion 

        #region public virtual IZeitaufwand CreateKoStatZeitaufwand(int aufteilungsFaktor)
        /// <summary>
        /// The base version throws, so a class that produces KoStat data has to override it.
        /// </summary>
        public virtual global::KoStat.Data.IZeitaufwand CreateKoStatZeitaufwand(int aufteilungsFaktor)
        {
            throw new NotImplementedException(ml.ml_string(4348, "CreateKoStatZeitaufwand wurde nicht implementiert."));
        }
            #endregion 

        #region protected virtual void initArtikelstamm(Guid ownerArtikelstammGuid, bool refresh)
        /// <summary>
        /// Diese Methode lädt den Artikelstamm.
        /// </summary>
        /// <param name="ownerArtikelstammGuid"></param>
        /// <param name="refresh"></param>
        protected virtual void initArtikelstamm(Guid ownerArtikelstammGuid, bool refresh)
        {
            // Sub-calculations declared by attribute are created first, then the format Guid is
            // resolved and the master row loaded. A missing article is shown to the user and
            // ignored during refresh, but rethrown on first load.
            this.InitAbrechnungsartProperties(ownerArtikelstammGuid);
            var formatGuid = AbrechnungsartAttributes.GetFormatGuid(this.GUID, this.FormatGUID);
            try
            {
                LoadArtikelstamm(ownerArtikelstammGuid, formatGuid, refresh);
            }
            catch (ArtikelNotFoundException ex)
            {
                if (refresh)
                {
                    this.userCommunicator.Value.Error("Artikel laden",ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// For every public property with an init attribute only the first attribute counts: an
        /// unset property receives a new calculation created by the module from the attribute's
        /// Guids, an already set one only gets those Guids assigned.
        /// </summary>
        private void InitAbrechnungsartProperties(Guid ownerArtikelstammGuid)
        {
            foreach (var prop in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attributes = AbrechnungsartAttributes.GetInitArtikelAttributes(prop);
                if (attributes != null && attributes.Length > 0)
                {
                    var attribute = attributes[0];
                    var artikel = AbrechnungsartAttributes.GetBerechnung(prop, this);
                    if (artikel == null)
                    {
                        var guid = attribute.GUID;
                        var formatGuid = attribute.FormatGuid;
                        artikel = this.Abrechnungsmodul.CreateBerechnung(ownerArtikelstammGuid, guid, formatGuid);
                        AbrechnungsartAttributes.SetBerechnung(prop, this, artikel);
                    }
                    else
                    {
                        AbrechnungsartAttributes.AssignGuids(artikel, attribute, null, null);
                    }
                }
            }
        }

        protected void LoadArtikelstamm(Guid ownerArtikelstammGuid, Guid formatGuid, bool refresh)
        {
            DataRow dr = Abrechnungsmodul.ArtikelstammLoader.GetDataRow(ownerArtikelstammGuid, formatGuid);
            LoadArtikelstamm(dr, refresh);
        }

        /// <summary>
        /// Looks up an account number on the revenue account with the given Guid and on this
        /// module's row; null values are filtered out and one remaining value is returned, or null
        /// when neither has one.
        /// </summary>
        private int? GetKontoIdBy(Guid erlösKontoGuid)
        {
            string sql = string.Format(@"
SELECT TOP 1 a.#Konto
FROM (
	SELECT #Konto
	FROM GBErlöskonto
	WHERE Guid = '{0}'

	UNION 

	SELECT #Konto
	FROM GBRechnungsmodul
	WHERE ID = {1}
) a
WHERE a.#Konto IS NOT NULL;
", erlösKontoGuid, this.Abrechnungsmodul.ID);
            return GBDB.Instance.ExecuteScalar<int?>(sql);
        }

        /// <summary>
        /// Copies the master row into the node. Most columns are taken only when they hold the
        /// expected type, so DBNull leaves the current value. Serialized overrides for tax rate and
        /// revenue account are cleared when equal to the master value, so only real deviations
        /// survive the next save.
        /// </summary>
        private void LoadArtikelstamm(DataRow dr, bool refresh)
        {
            // A first load resets the change state; a refresh keeps pending changes.
            if (!refresh)
            {
                this.DataState = default(DataStates);
            }
            this.ArtikelstammID = (int)dr["ID"];
            this.Kurzname = dr["Kurzname"].ToString();
            this.DefaultName = dr[AnzeigeSpaltenName].ToString();
            // An existing GUID is kept, while FormatGUID always follows the loaded row.
            if (this.GUID == Guid.Empty)
            {
                this.GUID = (Guid)dr["Guid"];
            }
            this.FormatGUID = (Guid)dr["Guid"];

            if (dr[EinkaufspreisSpaltenName] is decimal)
            {
                this.Einkaufspreis = (decimal)dr[EinkaufspreisSpaltenName];
            }

            if (dr[EinheitSpaltenName] is string)
            {
                this.Einheit = dr[EinheitSpaltenName].ToString();
            }
            // Example: master Normal with serialized Normal clears the override and uses Normal;
            // serialized Verringert stays and wins over the master value.
            if (dr[UmsatzsteuerSpaltenName] is int)
            {
                var ust = (Umsatzsteuer)dr[UmsatzsteuerSpaltenName];
                if (this.UstSatzSerialisiert != null)
                {
                    if (this.UstSatzSerialisiert == ust)
                    {
                        // wenn beide Werte gleich sind, den Artikelstamm Wert überschreiben
                        this.UstSatzSerialisiert = null;
                    }
                }
                this.UstSatz = this.UstSatzSerialisiert == null || this.UstSatzSerialisiert == ust? ust : this.UstSatzSerialisiert.Value;
            }
            else
            {
                // wurde kein gültiger Wert eingetragen, 
                // wird der Artikel von der Umsatzsteuer = Keine angenommen.
                this.UstSatz = this.UstSatzSerialisiert ?? Umsatzsteuer.Keine;
            }
            if (dr[ParagraphSpaltenName] is string)
            {
                this.Paragraph = GetParagraph(dr);
            }
            // Stays Guid.Empty when the row has no account, so only a serialized override can
            // supply one; otherwise GetErlöskontoGuid later climbs to the parent.
            var erlösKontoGuid = Guid.Empty;
            if (dr[ErlöskontoSpaltenName] is Guid)
            {
                erlösKontoGuid = (Guid)dr[ErlöskontoSpaltenName];
                if (this.ErlöskontoIDSerialisiert != null)
                {

                    if (this.ErlöskontoIDSerialisiert == erlösKontoGuid)
                    {
                        // wenn beide Werte gleich sind, den Artikelstamm Wert überschreiben
                        this.ErlöskontoIDSerialisiert = null;
                    }
                }
            }
            // A serialized account that is neither null nor Guid.Empty wins over the master
            // account.
            this.ErlösKontoID = GetAnsatzErlöskonto() ?? erlösKontoGuid;
            if (dr[FormatSpaltenName] is string)
            {
                this.DefaultFormat = dr[FormatSpaltenName].ToString();
                this.AusgabeFormat = this.Format;
            }

            if (dr[FarbeSpaltenName] is int)
            {
                Farbe = (int)dr[FarbeSpaltenName];
            }

            if (dr[IconSpaltenName] is Byte[])
            {
                Icon = (Byte[])dr[IconSpaltenName];
            }
            // wenn refresh von außen kommt, wird der Einzelpeis 
            // in den Leistungen nicht überschrieben
            if (!refresh)
            {
                // Wert wurde bereits vorher im Abrechnungsmodul überschrieben!!!
                this.Einzelpreis = (decimal)dr[EinzelpreisSpaltenName];

            }

            // A missing or non-integer Buchungsart column makes the line Auslagen.
            this.Buchungsart = dr[BuchungsartSpaltenName] is int ? (Buchungsart)dr[BuchungsartSpaltenName] : Buchungsart.Auslagen;

            // ANSATZ:
            this.unitCodeIntFromArtikelstamm = dr[UnitCodeSpaltenName] as int?;
            // On refresh a chosen unit code is kept and the stored marker -1 becomes null again;
            // otherwise the master value is taken, e.g. master 5 with nothing chosen gives 5.
            if (refresh && UnitCodeInt != null)
            {
                // behalte gesetzten Wert
                if (UnitCodeInt == -1)
                {
                    // -1 hier (invalid) repräsentiert nichts ausgewählt, null repräsentiert nicht zugewiesen, 
                    // also Fallback-Wert
                    UnitCodeInt = null;
                }
            }
            else
            {
                UnitCodeInt = unitCodeIntFromArtikelstamm;
            }
        }
        // Ansatzspezifische Kontozuordnung 
        private Guid? GetAnsatzErlöskonto(AbrechnungsartBerechnung berechnung = null)
        {
            // Returns this node's serialized account unless it is null or Guid.Empty; null lets
            // callers fall back to ErlösKontoID.
            if(berechnung == null)
            {
                berechnung = this;
            }
            return this.ErlöskontoIDSerialisiert == null || this.ErlöskontoIDSerialisiert == Guid.Empty ?
                     null : this.ErlöskontoIDSerialisiert;
        }

        private string GetParagraph(DataRow dr)
        {
            // Damit bei den Rechnungs-Ansätzen vernüftige Paragraphen angezeigt werden,
            // werden daraus '_' entfernt.
            return dr[ParagraphSpaltenName].ToString().Replace("_", "");
        }
        #endregion

        /// <summary>
        /// Only the list entry is removed; the child's Parent stays set, so IsVirtual then reports
        /// true for it.
        /// </summary>
        public void RemoveChild(AbrechnungsartBerechnung berechnung)
        {
            this.abrechnungsartenListe.Remove(berechnung);
        }

        #region public void addChild(AbrechnungsartBerechnung berechnung)
        /// <summary>
        /// Fügt dem Artikel einen Sub-Artikel hinzu.
        /// </summary>
        /// <param name="berechnung"></param>
        public void addChild(AbrechnungsartBerechnung berechnung)
        {
            // Appending also makes this node the parent, so inherited values and Owner follow the
            // new position.
            this.abrechnungsartenListe.Add(berechnung);
            berechnung.Parent = this;
        }
        #endregion

        #region protected virtual void addChilds()
        /// <summary>
        /// Fügt die Sub-Artikel zu diesem Artikel hinzu.
        /// </summary>
        protected virtual void addChilds()
        {
            // Collects sub-calculations from public properties marked with OrderArtikelAttribute,
            // ordered by SortOrder ascending and by property name within one order; e.g. B and C
            // with order 1 and A with order 2 give B, C, A. Null property values are skipped.
            PropertyInfo[] infoList = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

            SortedDictionary<int, SortedDictionary<string, AbrechnungsartBerechnung>> addList = new SortedDictionary<int, SortedDictionary<string, AbrechnungsartBerechnung>>();
            
            // Properties sortieren
            foreach (PropertyInfo propertyInfo in infoList)
            {
                object[] customAttributes = propertyInfo.GetCustomAttributes(typeof(OrderArtikelAttribute), true);
                if (customAttributes != null && customAttributes.Length > 0)
                {
                    AbrechnungsartBerechnung artikelLeistung = propertyInfo.GetValue(this, null) as AbrechnungsartBerechnung;
                    if (artikelLeistung != null)
                    {
                        OrderArtikelAttribute attr = customAttributes[0] as OrderArtikelAttribute;
                        if (!addList.ContainsKey(attr.SortOrder))
                        {
                            addList.Add(attr.SortOrder, new SortedDictionary<string, AbrechnungsartBerechnung>());
                        }
                        SortedDictionary<string, AbrechnungsartBerechnung> sortedList = addList[attr.SortOrder];
                        // Parent is set before the list entry exists; the child becomes a real
                        // child only once AddRange runs below.
                        artikelLeistung.Parent = this;
                        sortedList.Add(propertyInfo.Name, artikelLeistung);
                    }
                }
            }

            // Properties zur Artikelliste hinzufügen.
            foreach (int order in addList.Keys)
            {
                this.abrechnungsartenListe.AddRange(addList[order].Values);
            }
        }
        #endregion

        #region public void Save(DataTable inTable)
        /// <summary>
        /// Reuses the row from an earlier save or import and updates it in place; only a new,
        /// detached row is appended to the table.
        /// </summary>
        public void Save(DataTable inTable)
        {
            this.beforeSave();

            if (this.Row == null)
            {
                this.Row = inTable.NewRow();
            }

                this.save(this.Row);

            if (this.Row.RowState == DataRowState.Detached)
            {
                inTable.Rows.Add(this.Row);
            }

        }
        #endregion

        #region protected virtual void beforeSave(DataRow row)
        protected virtual void beforeSave()
        {
        }
        #endregion

        #region private void save(DataRow row)
        /// <summary>
        /// Example for the unit code: with master 5, a value of 5 is stored as null, 7 as 7 and
        /// null as -1; the object's own UnitCodeInt is changed accordingly.
        /// </summary>
        private void save(DataRow row)
        {
            // setze UnitCodeInt auf null falls der Artikelstamm-Wert nicht verändert wurde,
            // es wird also wieder der Artikelstamm-Wert verwendet.
            // das die UnitCodeInt nur für Ansätze gespeichert wird, abweichend vom Artikelstamm-Wert 
            // wäre dies sonst nicht möglich
            if (unitCodeIntFromArtikelstamm == UnitCodeInt)
            {
                UnitCodeInt = null;
            }
            else if (UnitCodeInt == null)
            {
                // Es wurde Artikelstamm-Wert explizit auf "nicht ausgewählt" gesetzt, dies muss
                // gespeichert werden, sonst falscher Bezug zurück auf Artikelstamm
                UnitCodeInt = -1;
            }
            row["ID"] = this.RechnungsdatenArtikelstammID;
            row[RechnungsdatenSpaltenName] = this.RechnungsdatenID;
            row[SortierungSpaltenName] = this.Sortierung;
            row[ParagraphSpaltenName] = this.Paragraph;
            row[EbeneSpaltenName] = this.Ebene;
            row[PosnrSpaltenName] = this.PosNr;
            row[ArtikelstammSpaltenName] = this.ArtikelstammID;
            row[AnzahlSpaltenName] = this.Anzahl;
            row[EinzelpreisSpaltenName] = this.Einzelpreis;
            row[EinkaufspreisSpaltenName] = this.Einkaufspreis;
            row[PostentypSpaltenName] = (int)this.Posten;
            row[RabattSpaltenName] = this.Rabatt;
            // The display name is cut to the column's MaxLength before storing.
            var maxTextColLength = row.Table.Columns[AnzeigeSpaltenName].MaxLength;
            row[AnzeigeSpaltenName] = this.GetTextTrimmed(this.AnzeigeName, maxTextColLength);
            row[XMLDatenSpaltenName] = Serializer.ToXml(this, false, Encoding.Unicode, Encoding.Unicode, null);
            // Empty format and text are stored as DBNull rather than as empty strings.
            row[FormatSpaltenName] = !string.IsNullOrEmpty(Format) ? (object)Format : DBNull.Value;
            row[TextSpaltenName] = !string.IsNullOrEmpty(this.Text) ? (object)this.Text : DBNull.Value;
        }
        #endregion

        #region private string GetTextTrimmed(string text, int maxLength)
        /// <summary>
        /// Empty text becomes null; text of maxLength characters or more is cut to maxLength, e.g.
        /// Vermessung with 5 gives Verme.
        /// </summary>
        private string GetTextTrimmed(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
                return null;

            if (text.Length < maxLength)
            {
                return text;
            }

            return text.Substring(0, maxLength);
        }
        #endregion

        #region ImportRechnungsdatenArtikel(DataRow row)
        /// <summary>
        /// Diese Methode lädt die gespeicherten Daten des Artikels (wenn die Rechnung bereits erstellt wurde).
        /// </summary>
        /// <param name="row"></param>
        public void ImportRechnungsdatenArtikel(DataRow row)
        {
            // Keeping the row makes a later Save update it instead of adding a new one.
            this.Row = row;
            this.RechnungsdatenArtikelstammID = (int)row["ID"];
            this.RechnungsdatenID = (int)row[RechnungsdatenSpaltenName];
            // Anzahl is read as double and narrowed to float; other columns are only taken when
            // typed, so DBNull keeps the current value, whereas Format and Text become null.
            if (row[AnzahlSpaltenName] is double)
            {
                this.Anzahl = (float)(double)row[AnzahlSpaltenName];
            }
            if (row[AnzeigeSpaltenName] is string)
            {
                this.AnzeigeName = (string)row[AnzeigeSpaltenName];
            }
            if (row[EbeneSpaltenName] is int)
            {
                this.Ebene = (int)row[EbeneSpaltenName];
            }
            if (row[EinkaufspreisSpaltenName] is decimal)
            {
                this.Einkaufspreis = (decimal)row[EinkaufspreisSpaltenName];
            }
            if (row[EinzelpreisSpaltenName] is decimal)
            {
                this.Einzelpreis = (decimal)row[EinzelpreisSpaltenName];
            }
            this.Format = row[FormatSpaltenName] as string;
            if (row[PosnrSpaltenName] is int)
            {
                this.PosNr = (int)row[PosnrSpaltenName];
            }
            if (row[PostentypSpaltenName] is int)
            {
                this.Posten = (Postentyp)row[PostentypSpaltenName];
            }
            if (row[RabattSpaltenName] is bool)
            {
                this.Rabatt = (bool)row[RabattSpaltenName];
            }
            if (row[ParagraphSpaltenName] is string)
            {
                this.Paragraph = GetParagraph(row);
            }
            // Sortierung is read without a type check and needs an integer in the row.
            this.Sortierung = (int)row[SortierungSpaltenName];
            this.Text = row[TextSpaltenName] as string;
        }
        #endregion

        #region public AbrechnungsartBerechnung GetAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
        /// <summary>
        /// Without VAT billing a request for Keine tries Normal, Verringert, Frei and Keine in that
        /// order and returns the first hit, while any other rate finds nothing and gives null. With
        /// VAT billing the requested rate is searched directly.
        /// </summary>
        public AbrechnungsartBerechnung GetAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
        {
            AbrechnungsartBerechnung berechnung = null;
            if (BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine)
            {
                // bei 0 Umsatzsteuer auf verschiedene Umsatzsteuerwerte durchsuchen.
                if (umsatzsteuer == Umsatzsteuer.Keine)
                {
                    if (berechnung == null)
                    {
                        berechnung = this.getAusgabeBerechnung(Umsatzsteuer.Normal, buchungsart, withVirtual);
                    }
                    if (berechnung == null)
                    {
                        berechnung = this.getAusgabeBerechnung(Umsatzsteuer.Verringert, buchungsart, withVirtual);
                    }
                    if (berechnung == null)
                    {
                        berechnung = this.getAusgabeBerechnung(Umsatzsteuer.Frei, buchungsart, withVirtual);
                    }
                    if (berechnung == null)
                    {
                        berechnung = this.getAusgabeBerechnung(Umsatzsteuer.Keine, buchungsart, withVirtual);
                    }
                }
            }
            else
            {
                berechnung = this.getAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual);
            }
            return berechnung;
        }
        #endregion

        #region protected virtual AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
        /// <summary>
        /// Für Platzhalter: gibt die berechnung zurück, deren Umsatzsteuer und Buchungsart übergeben wurde.
        /// Ist die übergebene Buchungsart Undefiniert, so reicht die passende Umsatzsteuer.
        /// </summary>
        /// <param name="umsatzsteuer">Die zu suchende Umsatzsteuer</param>
        /// <param name="buchungsart">Die zu suchende Buchungsart</param>
        /// <returns>AbrechnungsartBerechnung</returns>
        protected virtual AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
        {
            // Depth-first search that skips a node with output off together with its subtree; a
            // matching node returns itself before its children are looked at, and virtual children
            // are searched only when withVirtual is set and the real ones found nothing.
            AbrechnungsartBerechnung berechnung = null;
            if (this.AusgabeAktiv)
            {
                if (umsatzsteuer == this.UstSatz
                    && (this.Buchungsart == buchungsart || buchungsart == Buchungsart.Undefiniert))
                {
                    berechnung = this;
                }
                else
                {
                    berechnung = this.getAusgabeBerechnung(umsatzsteuer, buchungsart, this.abrechnungsartenListe, withVirtual);
                    if (berechnung == null && withVirtual && this.VirtualChildren != null)
                    {
                        // nach virtuellen Kindern suchen
                        berechnung = this.getAusgabeBerechnung(umsatzsteuer, buchungsart, this.VirtualChildren, withVirtual);
                    }
                }
            }
            return berechnung;
        }

        /// <summary>
        /// Without subscribers nothing changes. With subscribers the result goes through the
        /// AusgabeAktiv setter, so AutoSetBuchungAktiv also updates BuchungAktiv.
        /// </summary>
        private void OnAusgabe()
        {
            if (this.BerechnungsAusgabe != null)
            {
                var args = new System.ComponentModel.CancelEventArgs();
                this.BerechnungsAusgabe(this, args);
                this.AusgabeAktiv = !args.Cancel;
            }
        }


        #region private AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, ICollection berechnungen, bool withVirtual)
        /// <summary>
        /// Children are searched through the public GetAusgabeBerechnung, so the VAT fallback order
        /// applies again at every level; the first child that yields a result ends the loop.
        /// </summary>
        private AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, ICollection berechnungen, bool withVirtual)
        {
            AbrechnungsartBerechnung berechnung = null;
            foreach (AbrechnungsartBerechnung child in berechnungen)
            {
                berechnung = child.GetAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual);
                if (berechnung != null)
                {
                    break;
                }
            }
            return berechnung;
        }
        #endregion
        #endregion
        #region protected void setFirstLast(List<AbrechnungsartBerechnung> berechnungen, bool setFirst, bool setLast)
        /// <summary>
        /// Clears both flags on every entry before marking the first and last one; a one-element
        /// list gets both on the same entry, and null or empty lists are left alone.
        /// </summary>
        protected void setFirstLast(List<AbrechnungsartBerechnung> berechnungen, bool setFirst, bool setLast)
        {
            if (berechnungen != null && berechnungen.Count > 0)
            {
                foreach (AbrechnungsartBerechnung berechnung in berechnungen)
                {
                    berechnung.First = false;
                    berechnung.Last = false;
                }    
                if (setFirst && berechnungen.Count > 0)
                {
                    berechnungen[0].First = true;
                }
                if (setLast && berechnungen.Count > 0)
                {
                    berechnungen[berechnungen.Count - 1].Last = true;
                }
            }
        }
        #endregion

        #region FillAusgabeTable(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow, ArrayList htmlZeilenListe)
        /// <summary>
        /// Lets FillAusgabeTable write rows even when the whole subtree is empty.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool ForceFillAusgabeTable { get; set; }
        /// <summary>
        /// Diese Methode erzeugt ggf. die HTML Zeilen.
        /// </summary>
        /// <param name="umsatzsteuer"></param>
        /// <param name="table"></param>
        /// <param name="shortlistRow"></param>
        /// <param name="htmlZeilenListe"></param>
        public void FillAusgabeTable(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow, ArrayList htmlZeilenListe)
        {
            // IsHTMLAusgabe is true only while the rows are produced and is reset afterwards.
            this.IsHTMLAusgabe = true;
            if (!this.IsEmptyState || this.ForceFillAusgabeTable)
            {
                this.fillAusgabeTable(umsatzsteuer, table, shortlistRow, htmlZeilenListe);
            }
            this.IsHTMLAusgabe = false;
        }
        #endregion

        #region protected virtual void fillAusgabeTable(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow, ArrayList htmlZeilenListe)
        /// <summary>
        /// One table row is written per HTML line: each pass copies the current values into a fresh
        /// row, stores the HTML line in the current row, adds it, and the copy serves the next
        /// line. An empty line list adds nothing.
        /// </summary>
        protected virtual void fillAusgabeTable(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow, ArrayList htmlZeilenListe)
        {
            if (!this.BlockAusgabe)
            {
                DataRow row = this.CreateAusgabeRow(umsatzsteuer, table, shortlistRow);
                if (row != null)
                {
                    foreach (ArrayList htmlZeile in htmlZeilenListe)
                    {
                        DataRow newRow = table.NewRow();
                        newRow.ItemArray = row.ItemArray;

                        row[HTMLSpaltenName] = htmlZeile;
                        table.Rows.Add(row);

                        row = newRow;
                    }
                }
                
            }
            else
            {
                // BlockAusgabe suppresses only this one call and is cleared so the next output
                // runs normally.
                this.BlockAusgabe = false;
            }
        }
        #endregion

        #region public virtual DataRow CreateAusgabeRow(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow)
        /// <summary>
        /// Count, position and rate are set as column defaults, which NewRow copies into the new
        /// row; those defaults stay on the table for rows created later. The row is returned
        /// without being added.
        /// </summary>
        public virtual DataRow CreateAusgabeRow(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow)
        {
            table.Columns[AnzahlSpaltenName].DefaultValue = this.Anzahl;
            table.Columns[PositionSpaltenName].DefaultValue = this.PosNr;
            table.Columns[UmsatzsteuerSpaltenName].DefaultValue = umsatzsteuer;
            DataRow row = table.NewRow();
            // The running sum comes from the shortlist row, and the node itself is stored so later
            // steps can reach it from the row.
            row[ZwischenSummenSpaltenName] = shortlistRow[BetragsSummenSpaltenName];

            row[BerechnungsSpaltenName] = this;
            row[BezeichnungSpaltenName] = Name;
            return row;
        }
        #endregion 

        #region public static DataTable CreateAusgabeTable()
        /// <summary>
        /// Builds the empty output table; the flag columns default to false, so rows from
        /// CreateAusgabeRow start as plain lines, and the calculation column holds the node itself.
        /// </summary>
        public static DataTable CreateAusgabeTable()
        {
            DataTable table = new DataTable()
            {
                Columns = {
                { PositionSpaltenName, typeof(string) },
                { AnzahlSpaltenName, typeof(float) },
                { BezeichnungSpaltenName, typeof(string) },
                { BetragSpaltenName, typeof(object) },
                { UmsatzsteuerSpaltenName, typeof(int) },
                { BerechnungsSpaltenName, typeof(AbrechnungsartBerechnung) }
                }
            };
            table.Columns.Add(IstSummeSpaltenName, typeof(bool)).DefaultValue = false;
            table.Columns.Add(IstZwSummeSpaltenName, typeof(bool)).DefaultValue = false;
            table.Columns.Add(HTMLSpaltenName, typeof(ArrayList));
            table.Columns.Add(UstSatzSpaltenName, typeof(float));
            table.Columns.Add(ZwischenSummenSpaltenName, typeof(float));
            table.Columns.Add(IsArtikelStartSpaltenName, typeof(bool)).DefaultValue = false;
            return table;
        }
        #endregion 

        #region public float GetSteuersatz()
        /// <summary>
        /// Without BerechnungsInfo the rate is 0.
        /// </summary>
        public float GetSteuersatz()
        {
            if (BerechnungsInfo == null)
            {
                return 0.0f;
            }
            return GetSteuersatz(this.UstSatz, BerechnungsInfo.UstAbrechnung_);
        }
        #endregion

        #region public static float GetSteuersatz(Umsatzsteuer ust, UstAbrechnung ustAbrechnung)
        /// <summary>
        /// Liefert den der Umsatzsteuer förderlichen Steuersatz (Wert zwischen 0 und 1).
        /// </summary>
        /// <param name="ust"></param>
        /// <param name="ustAbrechnung"></param>
        /// <returns></returns>
        public static float GetSteuersatz(Umsatzsteuer ust, UstAbrechnung ustAbrechnung)
        {
            // Keine, Frei or no VAT billing give 0. With new billing Normal takes the standard
            // rate and every other rate the reduced one; with old billing the same pairs apply but
            // each old value falls back to its cache when not above 0, e.g. UmsatzsteuerAlt 0 and
            // cache 0.16 gives 0.16.
            float steuersatz = 0;

            if (ust != Umsatzsteuer.Keine && ustAbrechnung != UstAbrechnung.keine
                    && ust != Umsatzsteuer.Frei)
            {
                if (ustAbrechnung == UstAbrechnung.neu)
                {
                    steuersatz = ust == Umsatzsteuer.Normal ? SteuerInfo.Umsatzsteuer : SteuerInfo.UmsatzsteuerErmäßigt;
                }
                else if (ustAbrechnung == UstAbrechnung.alt)
                {
                    steuersatz = ust == Umsatzsteuer.Normal ?
                        GetValueGreater0(SteuerInfo.UmsatzsteuerAlt, SteuerInfo.UmsatzsteuerAltCache) :
                        GetValueGreater0(SteuerInfo.UmsatzsteuerErmäßigtAlt, SteuerInfo.UmsatzsteuerErmäßigtAltCache);
                }
            }
            return steuersatz;
        }

        /// <summary>
        /// Returns value1 when it is positive, otherwise value2, even if that is 0 or negative.
        /// </summary>
        private static float GetValueGreater0(float value1, float value2)
        {

            return value1 > 0 ? value1 : value2;
        }

        #region public override bool RealerWert
        /// <summary>
        /// The conditional binds last: when the base flag is set and no table value output is
        /// configured the result is true; in every other case IsTabellenwertAusgabeActive decides.
        /// </summary>
        public override bool RealerWert
        {
            get
            {
                return !base.RealerWert || BerechnungsInfo.Ausgabe.TabellenwerteAusgabe != null 
                    ? this.IsTabellenwertAusgabeActive(TABELLENWERTE.Realer_Wert, BerechnungsInfo.Ausgabe.TabellenwerteAusgabe)
                    : true;
            }
        }
        #endregion

        #region public override bool Wertspanne
        /// <summary>
        /// Same rule as RealerWert: base flag set and no table value output gives true, otherwise
        /// IsTabellenwertAusgabeActive decides.
        /// </summary>
        public override bool Wertspanne
        {
            get
            {
                return !base.Wertspanne || BerechnungsInfo.Ausgabe.TabellenwerteAusgabe != null
                    ? this.IsTabellenwertAusgabeActive(TABELLENWERTE.Wertspanne, BerechnungsInfo.Ausgabe.TabellenwerteAusgabe)
                    : true; 
            }
        }
        #endregion 
        #endregion
        #endregion

        #region Berechnung
        /// <summary>
        /// Overrides the number of decimals used when rounding in getBetragByUmsatzsteuer; null
        /// uses the money precision setting.
        /// </summary>
        public int? ForcePrecisionForMoneyRound { get; set; }
        #region protected virtual bool canCalculate(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        /// <summary>
        /// The rate must match exactly; the Buchungsart matches directly, through an Undefiniert
        /// request, or when the node's own type is Undefiniert and Erlös is requested.
        /// </summary>
        protected virtual bool canCalculate(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            return umsatzsteuer == this.UstSatz
                && (buchungsart == this.Buchungsart || buchungsart == Buchungsart.Undefiniert || this.Buchungsart == Buchungsart.Undefiniert && buchungsart == Buchungsart.Erlös);

        }
        #endregion

        #region protected virtual decimal getBetragByUmsatzsteuer(decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        /// <summary>
        /// For a matching rate and type the amount is computed, replaced by ForceBetrag when set,
        /// rounded half away from zero and stored in Betrag; e.g. 12.345 with 2 decimals gives
        /// 12.35. Otherwise 0 is returned and Betrag is left unchanged.
        /// </summary>
        protected virtual decimal getBetragByUmsatzsteuer(decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart,
                decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            if (this.canCalculate(umsatzsteuer, buchungsart))
            {
                BerechneterBetrag = getBetrag(betrag, ustZwischenSumme, zwischenGesamtSumme);
                betrag = ForceBetrag ?? BerechneterBetrag;
                betrag = Math.Round(betrag, ForcePrecisionForMoneyRound ?? MoneyNachkommastellenKommandoAttribute.PrecisionForMoney, 
                    MidpointRounding.AwayFromZero);
                this.Betrag = betrag;
            }
            else
            {
                betrag = new decimal();
            }
            return betrag;
        }
        #endregion

        #region protected virtual decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        /// <summary>
        /// The incoming amount is not used; a Calculator computes the value when present, otherwise
        /// artikelCalcOperation works from Anzahl and Einzelpreis.
        /// </summary>
        protected virtual decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            betrag = this.Calculator != null ? this.Calculator.Calculate() : this.artikelCalcOperation.Calculate((decimal)this.Anzahl, this.Einzelpreis);
            return betrag;
        }
        #endregion

        #region protected decimal getBetrag(decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        /// <summary>
        /// Without VAT billing all four rates are tried, and since canCalculate needs the node's
        /// own rate at most one term is non-zero, so a node with one of those rates contributes
        /// whichever rate was requested. With VAT billing only the requested rate is computed.
        /// </summary>
        protected decimal getBetrag(decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart,
                decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            betrag = BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine ?
              this.getBetragByUmsatzsteuer(betrag, Umsatzsteuer.Frei, buchungsart, ustZwischenSumme, zwischenGesamtSumme)
            + this.getBetragByUmsatzsteuer(betrag, Umsatzsteuer.Normal, buchungsart, ustZwischenSumme, zwischenGesamtSumme)
            + this.getBetragByUmsatzsteuer(betrag, Umsatzsteuer.Verringert, buchungsart, ustZwischenSumme, zwischenGesamtSumme)
            + this.getBetragByUmsatzsteuer(betrag, Umsatzsteuer.Keine, buchungsart, ustZwischenSumme, zwischenGesamtSumme)
              : this.getBetragByUmsatzsteuer(betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
            return betrag;
        }
        #endregion

        /// <summary>
        /// Filter for summing stored amounts of other nodes: the node itself, split lines and sum
        /// lines are left out, and type and rate must match.
        /// </summary>
        protected virtual bool CanGetBetrag(AbrechnungsartBerechnung berechnung, Buchungsart buchungsart, Umsatzsteuer ustSatz)
        {
            return berechnung != this
                && !(berechnung is VELVORA.GEObüro.Abrechnungsmodule.Standard.AufteilungsBerechnung)
                && !(berechnung is VELVORA.GEObüro.Abrechnungsmodule.Standard.ArtikelSumme)
                && berechnung.Buchungsart == buchungsart
                && berechnung.UstSatz == ustSatz;
        }

        #region protected decimal GetBetrag(decimal betrag, AbrechnungsartBerechnung berechnung, Buchungsart buchungsart, Umsatzsteuer ustSatz)
        /// <summary>
        /// Adds the matching stored amounts below berechnung, then berechnung's own Betrag when it
        /// passes the filter; nothing is recalculated, only Betrag values are read.
        /// </summary>
        protected decimal GetBetrag(decimal betrag, AbrechnungsartBerechnung berechnung, Buchungsart buchungsart, Umsatzsteuer ustSatz)
        {
            betrag += GetBetrag(berechnung.Children, buchungsart, ustSatz);
            betrag += GetBetrag(berechnung.VirtualChildren, buchungsart, ustSatz);
            if (this.CanGetBetrag(berechnung, buchungsart, ustSatz))
            {
                betrag += berechnung.Betrag;
            }
            return betrag;
        }
        #endregion

        #region private decimal GetBetrag(AbrechnungsartBerechnung[] berechnungen, Buchungsart buchungsart, Umsatzsteuer ustSatz)
        /// <summary>
        /// A node that fails CanGetBetrag is skipped with its whole subtree; e.g. a child with
        /// another rate hides its grandchildren even if they match.
        /// </summary>
        private decimal GetBetrag(AbrechnungsartBerechnung[] berechnungen, Buchungsart buchungsart, Umsatzsteuer ustSatz)
        {
            decimal betrag = 0;
            if (berechnungen != null)
            {
                foreach (AbrechnungsartBerechnung berechnung in berechnungen)
                {
                    if (this.CanGetBetrag(berechnung, buchungsart, ustSatz))
                    {
                        betrag = this.GetBetrag(betrag, berechnung, buchungsart, ustSatz);
                    }
                }
            }
            return betrag;
        }
        #endregion

        #region public virtual void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe)
        public virtual void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe)
        {
        }
        #endregion

        public string GetAnzeigeNameOrName()
        {
            return this.GetAnzeigeNameOrName(this);
        }

        public string GetAnzeigeNameOrName(AbrechnungsartBerechnung abrechnungsartBerechnung)
        {
            // Null or empty AnzeigeName falls back to Name.
            return string.IsNullOrEmpty(abrechnungsartBerechnung.AnzeigeName) ? abrechnungsartBerechnung.Name : abrechnungsartBerechnung.AnzeigeName;
        }

        /// <summary>
        /// Items already in the list are left alone; the result is the sum of Betrag over items
        /// added by this call, so an empty subtree returns 0. A missing account is added to
        /// fehlerMeldungen, prefixed with the display name, instead of stopping the run.
        /// </summary>
        public decimal Calculate(List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme, List<string> fehlerMeldungen)
        {
            int start = itemList.Count;
            if (!IsEmptyState)
            {
                calculate(itemList, 0, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
                var fehlermeldung = getFehlermeldung();

                if(fehlermeldung != null)
                {
                    fehlerMeldungen.Add(GetAnzeigeNameOrName() + ": " + fehlermeldung);
                }
            }
            return GetBetragOhneAufteilung(itemList.GetRange(start, itemList.Count - start));
        }

        /// <summary>
        /// Sums Betrag, not Buchungsbetrag, of the given items.
        /// </summary>
        protected virtual decimal GetBetragOhneAufteilung(List<CalculateItem> itemList)
        {
            decimal betrag = 0;
            itemList.ForEach(item => betrag += item.Betrag);
            return betrag;
        }

        /// <summary>
        /// Reports only when this node or a direct child books and no account comes from the
        /// revenue account, the module row, the order type or ModulKontoId; the lookup runs a
        /// database query on every call.
        /// </summary>
        protected virtual string getFehlermeldung()
        {
            var buchungsKonto = GetErlöskontoGuid(this);
            var modulKontoId = GetKontoIdBy(buchungsKonto);
            if (HasAktiveBuchungen() && !modulKontoId.HasValue && !BerechnungsInfo.AuftragsartKontoId.HasValue && !this.ModulKontoId.HasValue)
            {
                return ml.ml_string(4349, "Dieser Leistung wurde kein Konto zugewiesen.");
            }
            return null;
        }

        /// <summary>
        /// Test ob irgendeine aktuelle abrechnungsart "BuchungAktiv" hat.
        /// Dient zum Ausschluss der Fehlermeldung, dass keine Konten zugeordnet wurden,
        /// wenn nicht gebucht wird.
        /// </summary>
        /// <returns></returns>
        private bool HasAktiveBuchungen()
        {
            // True if this node or any direct real or virtual child has BuchungAktiv; deeper
            // levels are not inspected.
            if(!this.HasAktiveBuchungen(this))
            { 
                if (!(this.Children != null && this.Children.ToList().Where(o => HasAktiveBuchungen(o)).ToList().Count > 0
                        || VirtualChildren != null && VirtualChildren.ToList().Where(o => HasAktiveBuchungen(o)).ToList().Count > 0))
                {
                    return false;
                }
            }

            return true;
        }

        private bool HasAktiveBuchungen(AbrechnungsartBerechnung abrechnungsartBerechnung)
        {
            return abrechnungsartBerechnung.BuchungAktiv;
        }

        #region protected virtual void addCalculateItem(List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)

        /// <summary>
        /// An item is added only for a bookable type (Normal or Gruppe), active booking, a
        /// permitted node and a non-zero BuchungsBetrag; the Buchungsart is converted to
        /// BuchungsArt_V2 by its numeric value.
        /// </summary>
        protected virtual void addCalculateItem(List<CalculateItem> itemList, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            if (IsAddCalculateItemAllowed() && ExistBuchungsbetrag())
            {
                var item = createCalculateItem(umsatzsteuer, (BuchungsArt_V2)buchungsart, this.BuchungsBetrag);
                itemList.Add(item);
            }
        }

        private bool ExistBuchungsbetrag()
        {
            return this.BuchungsBetrag != decimal.Zero;
        }

        protected bool IsAddCalculateItemAllowed()
        {
            return IsBuchbar() && CanCreateCalculateItem();
        }

        protected virtual bool CanCreateCalculateItem()
        {
            return true;
        }
        
        protected bool IsBuchbar()
        {
            return IsBuchbarerPostentyp() && BuchungAktiv;
        }

        private bool IsBuchbarerPostentyp()
        {
            return Posten == Postentyp.Normal || Posten == Postentyp.Gruppe;
        }

        /// <summary>
        /// Buchungsbetrag carries the amount to book while Betrag keeps the node's computed amount;
        /// the account is resolved up the parent chain.
        /// </summary>
        protected virtual CalculateItem createCalculateItem(Umsatzsteuer umsatzsteuer, BuchungsArt_V2 buchungsart, decimal betrag)
        {
            return new CalculateItem { Umsatzsteuer = umsatzsteuer, Buchungsart = buchungsart, Erlöskonto = GetErlöskontoGuid(this), 
                Berechnung = this, Buchungsbetrag = betrag, Betrag = this.Betrag };
        }
        #endregion

        #region protected decimal calculate(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        /// <summary>
        /// Items from the recorded start index on are those added while this subtree ran, so a
        /// node's Gesamt totals cover its own item and those of all descendants. GesamtBetrag adds
        /// the returned running amount, which includes the value passed in.
        /// </summary>
        protected decimal calculate(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            int start = itemList.Count;

            betrag = this.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);

            // The own item is added after the children have added theirs, so in the list
            // descendants come before their parent.
            if (itemList != null && umsatzsteuer == this.UstSatz && buchungsart == this.Buchungsart)
            {
                addCalculateItem(itemList, umsatzsteuer, buchungsart);
            }

            List<CalculateItem> newItems = itemList.GetRange(start, itemList.Count - start);
            
            GesamtBuchungsBetrag += newItems.Sum(item => item.Buchungsbetrag);
            GesamtBetragFromCalcItems += GetBetragOhneAufteilung(newItems);
            GesamtBerechneterBetrag += newItems.Sum(item => item.Berechnung.BerechneterBetrag);

            GesamtBetrag += betrag;
            return betrag;
        }
        #endregion

        #region protected virtual decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        /// <summary>
        /// Carries a running amount through the tree: the node's own amount, computed when
        /// BerechnungAktiv or the stored Betrag otherwise, is added before or after the children
        /// according to calcAfterChildren, and real and virtual children are visited in the order
        /// set by CalcStartsWithVirtual.
        /// </summary>
        protected virtual decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            decimal tmpBetrag = betrag;

            this.UstZwischensumme = ustZwischenSumme;
            this.Zwischensumme = zwischenGesamtSumme;

            if (!this.IsEmptyState && !this.calcAfterChildren)
            {
                betrag += this.BerechnungAktiv ? this.getBetrag(betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme) : this.Betrag;
            }

            if (this.CalcStartsWithVirtual)
            {
                betrag = this.calcChildren(itemList, this.VirtualChildren, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
                betrag = this.calcChildren(itemList, this.Children, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
            }
            else
            {
                betrag = this.calcChildren(itemList, this.Children, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
                betrag = this.calcChildren(itemList, this.VirtualChildren, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
            }

            if (!this.IsEmptyState && this.calcAfterChildren)
            {
                betrag += this.BerechnungAktiv ? this.getBetrag(betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme) : this.Betrag;
            }

            // With output off, restoring the incoming value drops the subtree's amounts from the
            // running total, but items the children already added stay in the list; reading
            // AusgabeAktiv also raises BerechnungsAusgabe.
            if (!this.AusgabeAktiv)
            {
                betrag = tmpBetrag;
            }
            return betrag;
        }
        
        #region private decimal calcChildren(List<CalculateItem> itemList, AbrechnungsartBerechnung[] children, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        /// <summary>
        /// Each child continues from the running amount returned by the previous one; e.g. 10
        /// passed in, the first child adds 5 and the second 3, giving 18.
        /// </summary>
        private decimal calcChildren(List<CalculateItem> itemList, AbrechnungsartBerechnung[] children, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
        {
            if (children != null)
            {
                foreach (AbrechnungsartBerechnung berechnung in children)
                {
                    betrag = berechnung.calculate(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
                }
            }
            return betrag;
        }
        #endregion

        #region public void SetStatus(Status status)
        /// <summary>
        /// Applies the same Status to this node and every real and virtual descendant, parent
        /// first.
        /// </summary>
        public void SetStatus(Status status)
        {
            this.SetStatus(this, status);
        }
        #endregion

        #region protected virtual void SetStatus(AbrechnungsartBerechnung berechnung, Status status)
        protected virtual void SetStatus(AbrechnungsartBerechnung berechnung, Status status)
        {
            status.SetValues(berechnung);
            this.SetStatus(berechnung.Children, status);
            this.SetStatus(berechnung.VirtualChildren, status);
        }
        #endregion

        #region private void SetStatus(AbrechnungsartBerechnung[] berechnungen, Status status)
        private void SetStatus(AbrechnungsartBerechnung[] berechnungen, Status status)
        {
            if (berechnungen != null)
            {
                foreach (AbrechnungsartBerechnung berechnung in berechnungen)
                {
                    this.SetStatus(berechnung, status);
                }
            }
        }
        #endregion

        #region GetErlöskontoGuid(AbrechnungsartBerechnung berechnung)
        public Guid GetErlöskontoGuid()
        {
            return GetErlöskontoGuid(this);
        }

        /// <summary>
        /// Uses the node's serialized override, otherwise its own ErlösKontoID, and climbs to the
        /// parent only when that is empty; a root without any account returns Guid.Empty.
        /// </summary>
        public Guid GetErlöskontoGuid(AbrechnungsartBerechnung berechnung)
        {
            Guid erlöskontoGuid = berechnung.GetAnsatzErlöskonto() ?? berechnung.ErlösKontoID;
            if (erlöskontoGuid == Guid.Empty && berechnung.Parent != null)
            {
                erlöskontoGuid = GetErlöskontoGuid(berechnung.Parent);
            }
            return erlöskontoGuid;
        }
        #endregion 

        #region public bool IsEmpty()
        /// <summary>
        /// Extends isEmpty by sub-calculations held in properties with InitArtikelAttribute: a node
        /// empty on its own still counts as non-empty once one of them is non-empty, and null
        /// values are ignored. Children in the list are not consulted.
        /// </summary>
        public bool IsEmpty()
        {
            bool isEmptyState = this.isEmpty();
            if (isEmptyState)
            {
                foreach (System.ComponentModel.PropertyDescriptor child in this.GetProperties())
                {
                    if (child.PropertyType.IsSubclassOf(typeof(AbrechnungsartBerechnung)))
                    {
                        bool isInitArtikelAttribute = false;
                        foreach (Attribute attribute in child.Attributes)
                        {
                            if (attribute is InitArtikelAttribute)
                            {
                                isInitArtikelAttribute = true;
                                break;
                            }
                        }
                        if (isInitArtikelAttribute)
                        {
                            AbrechnungsartBerechnung ab = child.GetValue(this) as AbrechnungsartBerechnung;
                            if (ab != null)
                            {
                                isEmptyState = ab.IsEmpty();
                                if (!isEmptyState)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return isEmptyState;
        }
        #endregion 

        #region protected virtual bool isEmpty()
        /// <summary>
        /// A line without quantity bills nothing; the derived calculations add their own conditions.
        /// </summary>
        protected virtual bool isEmpty()
        {
            return this.Anzahl == 0;
        }
        #endregion

        #region protected int GetFaktor(decimal betrag, decimal diff)
        /// <summary>
        /// Rounds the quotient up to a whole number for positive values, e.g. 10 and 3 give 4 while
        /// 9 and 3 give 3; diff must not be 0.
        /// </summary>
        protected int GetFaktor(decimal betrag, decimal diff)
        {
            int faktor = (int)(betrag / diff);
            if (faktor * diff < betrag)
            {
                faktor++;
            }
            return faktor;
        }
        #endregion

        #region private AbrechnungsartBerechnung getPropertyBerechnung(string propertyName)
        private AbrechnungsartBerechnung getPropertyBerechnung(string propertyName)
        {
            AbrechnungsartBerechnung berechnung = this;
            if (propertyName.Contains("."))
            {
                string name = propertyName.Split(".".ToCharArray())[0];
                string restName = propertyName.Substring(name.Length + 1);
                foreach (System.ComponentModel.PropertyDescriptor child in this.GetProperties())
                {
                    if (child.Name == name)
                    {
                        berechnung = child.GetValue(this) as AbrechnungsartBerechnung;
                        if (berechnung != null)
                        {
                            berechnung = berechnung.getPropertyBerechnung(restName);
                            break;
                        }
                    }
                }
            }
            return berechnung;
        }
        #endregion

        #endregion

        #region ToString
        public override string ToString()
        {
            return Paragraph + " " + Name;
        }
        #endregion

        #region Kopieren

        [XmlIgnore]
        [Browsable(false)]
        public Guid? CopiedFromIdent { get; protected set; }

        /// <summary>
        /// On top of Clone the copy is detached from any stored row and gets ID -1, so Save treats
        /// it as new; every real node receives a fresh Ident and a group gets a new GruppenGuid so
        /// it does not share the original's invoice group.
        /// </summary>
        public virtual AbrechnungsartBerechnung Copy()
        {
            AbrechnungsartBerechnung copy = (AbrechnungsartBerechnung)this.Clone();
            copy.Row = null;
            copy.RechnungsdatenArtikelstammID = -1;

            this.CreateNewIdent(copy);
            copy.CopiedFromIdent = this.Ident;
            
            if(copy.GruppenGuid != null)
            {
                copy.GruppenGuid = Guid.NewGuid().ToString();
            }
            return copy;

        }

        /// <summary>
        /// Covers real children only; Clone has already dropped virtual children.
        /// </summary>
        private void CreateNewIdent(AbrechnungsartBerechnung berechnung)
        {
            berechnung.Ident = Guid.NewGuid();
            foreach (AbrechnungsartBerechnung child in berechnung.Children)
            {
                CreateNewIdent(child);
            }
        }
        #endregion
        #region public virtual object Clone()
        /// <summary>
        /// MemberwiseClone shares reference fields, so calculator, parent, virtual children and
        /// event handlers are cut and a new child list is created, otherwise edits to the copy
        /// would reach the original's children. Sub-calculation properties without XmlIgnore and
        /// BindingLists of cloneable items are deep-copied.
        /// </summary>
        public virtual object Clone()
        {
            AbrechnungsartBerechnung newBerechnung = (AbrechnungsartBerechnung)this.MemberwiseClone();
            newBerechnung.calculator = null;
            newBerechnung.Parent = null;
            newBerechnung.VirtualChildren = null;
            this.removeEvents(newBerechnung);
            newBerechnung.abrechnungsartenListe = new List<AbrechnungsartBerechnung>();
            XmlIgnoreAttribute ignoreAttribute = new XmlIgnoreAttribute();
            foreach (System.ComponentModel.PropertyDescriptor child in this.GetProperties())
            {
                if (!child.Attributes.Contains(ignoreAttribute))
                {
                    if (IsAbrechnungsartBerechnung(child))
                    {
                        ICloneable cloneableValue = child.GetValue(this) as ICloneable;
                        if (cloneableValue != null)
                        {
                            child.SetValue(newBerechnung, cloneableValue.Clone());
                        }
                    }
                    if (IsCloneableBindingList(child))
                    {
                        CloneListFromTo(this, newBerechnung, child);
                    }
                }
            }
            // The child list is rebuilt from the cloned properties, which also points their Parent
            // at the copy.
            newBerechnung.addChilds();
            newBerechnung.addEvents();
            return newBerechnung;
        }

        /// <summary>
        /// Creates a new list of the property's own type and fills it with clones of each item;
        /// nothing is set when the source list is null.
        /// </summary>
        private void CloneListFromTo(AbrechnungsartBerechnung sourceBerechnung, AbrechnungsartBerechnung targetBerechnung, System.ComponentModel.PropertyDescriptor listPropertyDescr)
        {
            var originalList = listPropertyDescr.GetValue(sourceBerechnung) as System.Collections.IList;
            var newList = Activator.CreateInstance(listPropertyDescr.PropertyType) as System.Collections.IList;

            if (originalList != null && newList != null)
            {
                foreach (ICloneable cloneableItem in originalList)
                {
                    newList.Add(cloneableItem.Clone());
                }
                listPropertyDescr.SetValue(targetBerechnung, newList);
            }
        }

        private bool IsAbrechnungsartBerechnung(System.ComponentModel.PropertyDescriptor propDescr)
        {
            return propDescr.PropertyType.IsSubclassOf(typeof(AbrechnungsartBerechnung));
        }

        /// <summary>
        /// Matches BindingList&lt;T&gt; properties whose T implements ICloneable.
        /// </summary>
        private bool IsCloneableBindingList(System.ComponentModel.PropertyDescriptor propDescr)
        {
            return propDescr.PropertyType.IsGenericType && 
                AutoMapper.Internal.TypeExtensions.IsGenericType(propDescr.PropertyType, typeof(BindingList<>)) && 
                propDescr.PropertyType.GenericTypeArguments.Length == 1 && 
                propDescr.PropertyType.GenericTypeArguments[0].GetInterfaces().Contains(typeof(ICloneable));
        }

        /// <summary>
        /// Each event's delegate is read from a field of the same name on the declaring type and
        /// every handler is detached, since MemberwiseClone carried over the original's
        /// subscriptions.
        /// </summary>
        private void removeEvents(AbrechnungsartBerechnung newBerechnung)
        {
            foreach (EventInfo eventInfo in newBerechnung.GetType().GetEvents())
            {
                Delegate del = eventInfo.DeclaringType.GetField(eventInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(newBerechnung) as Delegate;
                if (del != null)
                {
                    foreach (Delegate methodDel in del.GetInvocationList())
                    {
                        eventInfo.RemoveEventHandler(newBerechnung, methodDel);
                    }
                }
            }
        }
        #endregion 

        [Browsable(false)]
        [DefaultValue(null)]
        public DateTime? DatumVon { get; set; }

        [Browsable(false)]
        [DefaultValue(null)]
        public DateTime? DatumBis { get; set; }

        /// <summary>
        /// Betrifft KoStat.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool AutomatischZuordnen { get; set; }

        /// <summary>
        /// Children report the owner's state, so a change anywhere in a tree is tracked on the
        /// root.
        /// </summary>
        [DefaultValue(DataStates.Unchanged)]
        [Browsable(false)]
        [XmlIgnore]
        public DataStates DataState
        {
            get
            {
                return this.Parent == null ? this.dataState : this.Owner.DataState;
            }
            set
            {
                this.dataState = value;
            }
        }

        /// <summary>
        /// Unit code stored with the calculation: null means use the master value and -1 means
        /// explicitly none, as maintained by save and LoadArtikelstamm.
        /// </summary>
        public int? UnitCodeInt { get; set; }
        #endregion

        /// <summary>
        /// Settings pushed to a whole subtree by SetStatus; the two booleans are always applied,
        /// the nullable ones only when set.
        /// </summary>
        public class Status
        {
            public bool? IsEmptyState;
            public bool BuchungAktiv = true;
            public bool BerechnungAktiv = true;
            public bool? AusgabeAktiv;
            public bool? BetragAusgeben;

            #region public virtual void SetValues(AbrechnungsartBerechnung berechnung)
            public virtual void SetValues(AbrechnungsartBerechnung berechnung)
            {
                berechnung.BuchungAktiv = this.BuchungAktiv;
                berechnung.BerechnungAktiv = this.BerechnungAktiv;

                if (this.BetragAusgeben != null)
                {
                    berechnung.BetragAusgeben = (bool)this.BetragAusgeben;
                }
                if (this.IsEmptyState != null)
                {
                    berechnung.IsEmptyState = (bool)this.IsEmptyState;
                }
                if (this.AusgabeAktiv != null)
                {
                    // Stops the AusgabeAktiv setter from overwriting the BuchungAktiv value
                    // assigned above.
                    berechnung.AutoSetBuchungAktiv = false;
                    berechnung.AusgabeAktiv = (bool)this.AusgabeAktiv;
                }
            }
            #endregion
        }

        /// <summary>
        /// One booking produced by addCalculateItem: Buchungsbetrag is the amount booked, Betrag
        /// the line's computed amount, and Berechnung points back to the producing node.
        /// </summary>
        public struct CalculateItem
        {
            public Umsatzsteuer Umsatzsteuer;
            public BuchungsArt_V2 Buchungsart;
            public decimal Buchungsbetrag;
            public decimal Betrag;
            public Guid Erlöskonto;
            public AbrechnungsartBerechnung Berechnung;
        }
    }
    #endregion
    
    #endregion
}
