/*
 * Supplies combo boxes that fill from SQL (invoices, incoming invoices, open invoices, cost
 * centres, accounts, bank codes, Gemarkung and address types) or from enum values (account and
 * appointment types). SQL boxes set their query pieces in the constructor: the select list, join
 * or from, where, order, display expression and item class. Where a filter depends on state, they
 * set those pieces again in a buildSelect override or a property setter, just before the base
 * class builds the query. Invoice boxes subscribe to the main form's company filter and reload or
 * clear their list when it changes, and they detach in Dispose. Item classes read the query's
 * columns by position or by name, so a column list and its reader must change together.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Linq;
using System.Data.OleDb;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Editors;
using static VELVORA.Core.Forms.Controls.ImageCombobox;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	#region GBComboBoxRechnung
	/// <summary>
	/// Lists invoices joined to their orders, sorted by number then ID, and limits them to the
	/// company chosen in the main form's filter unless the box is read-only.
	/// </summary>
	public class GBComboBoxRechnung : GBComboBox
	{
        /// <summary>
        /// Fixed condition that setWhere starts from on every query; subclasses fill it, and the
        /// company condition is appended to it with "and".
        /// </summary>
        protected string basewhere = string.Empty;
		public GBComboBoxRechnung()
		{
			// In design mode the constructor stops here, so no query pieces are set and no handler
			// is attached to the main form.
			if (Designer.DesignMode) return;

            what = "GBRECHNUNG.ID,GBRECHNUNG.Name";
			idname = "GBRECHNUNG.ID";
            // This join to GBAuftrag is what lets setWhere filter on GBAuftrag.#Firma.
            join = "JOIN GBAuftrag WITH (NOLOCK) ON GBAuftrag.ID=GBRechnung.#Auftrag";
			_order = "GBRechnung.Nummer, GBRechnung.ID";

			Width = 65;

            // The handler listens to the company filter editor's value change; Dispose removes it
            // again.
            if (!Designer.DesignMode && GEObüroMain.gbform.FirmaFilterCombobox != null)
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);
		}
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // A newly created EventHandler detaches the one added in the constructor, because
                // delegates compare equal by target and method.
                if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                    GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// While sqlActive is set, a company change empties the selection and the items instead of
        /// starting a Requery; otherwise the list is reloaded with the new company.
        /// </summary>
        private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(sqlActive)
            {
                SelectedValue = null;
                ClearItems(false);
            }
            else
                Requery();
        }

        /// <summary>
        /// The where clause is rebuilt right before each query, so the query uses the company
        /// selected at that moment and not the one current at construction.
        /// </summary>
        public override string buildSelect(string idauswahl)
        {
            setWhere();
            return base.buildSelect(idauswahl);
        }
        private void setWhere()
        {
            where = basewhere;
            // Read-only boxes skip the company condition, so they list invoices of every company.
            if (!ReadOnly)
            {
                // -1 means no company filter, and it stays -1 when the main form has no filter
                // box; the filter's SelectedValue must be a boxed int for this cast.
                int firmaid = -1;
                if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                    firmaid = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;

                if (firmaid != -1)
                {
                    // Example: basewhere "X" and company 7 give "X and GBAuftrag.#Firma =7"; an
                    // empty basewhere gives just "GBAuftrag.#Firma =7".
                    if (where.Length > 0) where += " and ";
                    where += string.Format("GBAuftrag.#Firma ={0}", firmaid);
                }
            }
        }
	}
	#endregion

    #region GBComboBoxEingangsrechnung
    /// <summary>
    /// Lists incoming invoices with totals aggregated from their bookings, ordered by due date in a
    /// 600-pixel drop-down; setFirma rebuilds the column list and source before every query.
    /// </summary>
    public class GBComboBoxEingangsrechnung : GBComboBox
    {
        /// <summary>
        /// Item built from one row of the query set up in setFirma; it reads columns 2 to 14 by
        /// position, in the order of the select list there.
        /// </summary>
        public class ComboItemEingangsrechnung : GEObüroComboBox.SQLComboItem
        {
            public int FirmaId { get; }

            public ComboItemEingangsrechnung(OleDbDataReader dr)
                : base(dr)
            {
                // Null columns fall back to 0, DateTime.MinValue, -1, an empty string or false, so
                // later code tests for those values rather than for null.
                betrag = dr.IsDBNull(2) ? 0M : dr.GetDecimal(2);
                offen = dr.IsDBNull(3) ? 0M : dr.GetDecimal(3);
                fällig = dr.IsDBNull(4) ? DateTime.MinValue : dr.GetDateTime(4);
                letzte = dr.IsDBNull(5) ? DateTime.MinValue : dr.GetDateTime(5);
                // Auftrag is the only field that keeps null, as a nullable int.
                auftrag = dr.IsDBNull(6) ? (int?)null : dr.GetInt32(6);
                adresse = dr.IsDBNull(7) ? -1 : dr.GetInt32(7);
                rechnr = dr.IsDBNull(8) ? "" : dr.GetString(8);
                gegenkonto = dr.IsDBNull(9) ? -1 : dr.GetInt32(9);
                // Skonto arrives as a double and is narrowed to float.
                skonto = dr.IsDBNull(10) ? 0F : (float)dr.GetDouble(10);
                lastschrift = dr.IsDBNull(11) ? false : dr.GetBoolean(11);
                angewiesen = dr.IsDBNull(12) ? DateTime.MinValue : dr.GetDateTime(12);
                adressname = dr.IsDBNull(13) ? "" : dr.GetString(13);
                // Column 14 is never NULL, because setFirma writes the company id into it as a
                // constant (-1 when no company is filtered).
                FirmaId = dr.GetInt32(14);
            }
            #region Felder
            private decimal offen;
            private decimal betrag;
            private float skonto;
            private DateTime fällig;
            private DateTime letzte;
            private DateTime angewiesen;
            private int? auftrag;
            private int adresse;
            private int gegenkonto;
            private string rechnr;
            private string adressname;
            private bool lastschrift;
            #endregion


            public override string Name
            {
                get
                {
                    // Offen is negated for display and a missing due date shows "undefiniert".
                    // Example: number "4711" and Offen -200 give "4711" padded to 10 characters
                    // and 200 as currency right-aligned in 15. The due date, supplier invoice
                    // number and address name follow, separated by tabs.
                    return string.Format("{0,-10} {1,15:C}\tfällig am: {2}\tLieferant-Nr.:{3,-10}\t{4}", name, -offen,
                        fällig > DateTime.MinValue ? fällig.ToShortDateString() : "undefiniert",
                        Rechnungsnummer, AdressName);
                }
            }

            public string Nummer { get { return name; } }
            public string Rechnungsnummer { get { return rechnr; } }
            public decimal Betrag { get { return betrag; } }
            /// <summary>
            /// Offen is the only value callers can change after construction, and Name shows the
            /// changed amount.
            /// </summary>
            public decimal Offen { get { return offen; } set { offen = value; } }
            public int? Auftrag { get { return auftrag; } }
            public int Adresse { get { return adresse; } }
            public string AdressName { get { return adressname; } }
            public int Gegenkonto { get { return gegenkonto; } }
            public DateTime Letzte { get { return letzte; } }
            public DateTime Fällig { get { return fällig; } }
            public float Skonto { get { return skonto; } }
            public DateTime Angewiesen { get { return angewiesen; } }
            public bool Lastschrift { get { return lastschrift; } }
        }

        protected string basewhere = string.Empty;
        public GBComboBoxEingangsrechnung()
        {
            if (Designer.DesignMode) return;

            // Rows become ComboItemEingangsrechnung, so the reader positions must match the select
            // list written in setFirma.
            comboItemClass = typeof(ComboItemEingangsrechnung);

            Width = 65;
            // The aliases r, t and a come from the from clause that setFirma builds.
            idname = "r.ID";
            displayName = "t.Name";
            _order = "fällig_am";

            if (GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);

            DropDownWidth = 600;

            // A click on Letzte reloads the list, passing the current selection to LoadComboList.
            LetzteClicked += delegate { LoadComboList(SelectedValue); };
        }
        protected override void Dispose(bool disposing)
        {
            // The handler is detached before the base disposal, under the same null checks used
            // when it was attached.
            if (disposing && GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
                GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= new EventHandler(FirmaFilterCombobox_SelectedIndexChanged);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reacts like GBComboBoxRechnung, except that the selection is kept when the items are
        /// cleared.
        /// </summary>
        private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sqlActive)
                ClearItems(false);
            else
                Requery();
        }
        /// <summary>
        /// setFirma runs before each query, so the select list and the source reflect the company
        /// filter current at that moment.
        /// </summary>
        public override string buildSelect(string idauswahl)
        {
            setFirma();
            return base.buildSelect(idauswahl);
        }
        private void setFirma()
        {
            string firma = string.Empty;
            int firmaid = -1;
            if (!ReadOnly)
            {
                // Without the main form or its company filter, no company is filtered.
                if (GEObüroMain.gbform != null && GEObüroMain.gbform.FirmaFilterCombobox != null)
                    firmaid = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
                // Example: company 7 makes firma " and #Firma=7"; a read-only box or a missing
                // filter keeps firmaid at -1 and firma empty.
                if (firmaid != -1)
                    firma = " and #Firma=" + firmaid;
            }

            // The column order here fixes the reader positions in ComboItemEingangsrechnung:
            // Betrag at 2, Offen at 3, due date at 4, and so on up to #Firma at 14. The counter
            // account falls back to the address's creditor account when the bookings carry none.
            what = "r.ID, t.Name, t.Betrag,t.Offen,r.fällig_am as fällig,t.letzte, r.#Auftrag,r.#Adresse, t.RechnungsNr, isnull(t.#Konto#Gegenkonto, a.#Konto#Kreditor) #Konto#Gegenkonto, r.Skonto,r.Lastschrift, r.angewiesen_am, " + string.Format((new AdressDataManager()).AdressName, "") + " as adressname, t.#Firma";
            // The subquery sums bookings per incoming invoice: Betrag leaves out Buchungsart -1,
            // while Offen adds every booking. Example: a -300 booking and a Buchungsart -1 booking
            // of 100 give Betrag -300 and Offen -200. {0} writes the company id as a constant
            // column and {1} adds the company condition, so with company 7 only #Firma=7 bookings
            // count and every row reports 7. With -1 nothing is filtered and every row reports -1.
            from = string.Format(@"GBEingangsrechnung r 
join (
	select #Eingangsrechnung, cast(max(belegnr) as varchar) Name, 
				sum(case when #Buchungsart<>-1 then betrag else 0 end) as Betrag, sum(betrag) as Offen, 
				max(Datum) as letzte, max(RechnungsNr) as RechnungsNr, max(#Konto#Gegenkonto) as #Konto#Gegenkonto ,
				{0} as #Firma
	from GBBuchung 
	where #Eingangsrechnung is not null {1} 
	group by #Eingangsrechnung
) t on #Eingangsrechnung=r.ID 
join GBAdresse a on a.ID = r.#Adresse ", firmaid, firma);
        }
    }
    #endregion

    #region GBComboBoxOffeneRechnung
    /// <summary>
    /// Lists invoices whose procedure has no Ende and whose Vorgangsart is not 5, with amount, open
    /// amount, Mahnkosten and customer text. A monospaced font keeps the padded columns of Name
    /// aligned.
    /// </summary>
    public class GBComboBoxOffeneRechnung : GBComboBoxRechnung
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Typ
        {
            get
            {
                return "Rechnung";
            }
        }

        /// <summary>
        /// base() first runs GBComboBoxRechnung's setup, including the company handler and order;
        /// this constructor then replaces the item class, select list and join.
        /// </summary>
        public GBComboBoxOffeneRechnung()
            : base()
        {
            if (Designer.DesignMode) return;

            comboItemClass = typeof(ComboItemRechnung);

            idname = "GBRechnung.ID";
            displayName = "GBRechnung.Name";

            string addressen = (new AdressDataManager()).FirmaOderPersonOhneLF;
            // Offen is computed as Betrag minus Bezahlt. Columns 0 to 12 here are the positions
            // that ComboItemRechnung reads.
            what = @"
	GBRechnung.ID,
	convert (varchar, GBRechnung.Nummer) as Name,
	t.Betrag,
	t.Betrag-t.Bezahlt Offen,
	GBVorgang.Datum,
	t.Mahnkosten,
	GBVorgang.#Auftrag,
	GBVorgang.#Adresse,
	#Vorgang,
	" + addressen + @" as Name1,
	substring(GBVorgangsart.Kurzname,1,1) Rechnungsart,
	GBVorgang.Bemerkung, GBRechnung.#Firma
";
            // The subquery sums bookings per invoice: Betrag takes all except Buchungsart -1,
            // Bezahlt takes the negated -1 bookings, and Mahnkosten takes Buchungsart%100 = 4.
            // Example: a 100 booking of Buchungsart 1 and a -40 payment give Betrag 100, Bezahlt
            // 40 and Offen 60. buildSelect fills {0} with the where clause.
            join = @"
	join GBVorgang WITH (NOLOCK) on GBRechnung.#Vorgang = GBVorgang.id 
	join GBAdresse WITH (NOLOCK) on GBVorgang.#Adresse = GBAdresse.ID 
	join GBVorgangsart WITH (NOLOCK) on GBVorgang.#Vorgangsart = GBVorgangsart.ID 
	JOIN GBAuftrag WITH (NOLOCK) ON GBAuftrag.ID=GBRechnung.#Auftrag
	join
	(
		select
			#rechnung,
			sum(case when #Buchungsart<>-1 then betrag else 0 end) Betrag,
			sum(case when #Buchungsart=-1 then -betrag else 0 end) Bezahlt,
			sum(case when #Buchungsart%100=4 then betrag else 0 end) mahnkosten
		FROM GBVorgang WITH (NOLOCK) 
		join GBRechnung WITH (NOLOCK) on GBRechnung.#Vorgang = GBVorgang.id 
		JOIN gbbuchung WITH (NOLOCK) ON GBBuchung.#Rechnung = GBRechnung.ID 
		JOIN GBAuftrag WITH (NOLOCK) ON GBAuftrag.ID=GBRechnung.#Auftrag
		WHERE {0}
		group by #rechnung
	) t on t.#rechnung = gbrechnung.id
";
            // basewhere is never empty, so the subquery's WHERE always receives a condition;
            // setWhere appends the company filter to it.
            basewhere = "GBVorgang.#Vorgangsart<>5 and GBVorgang.Ende is null";
			// Lucida Console is monospaced, enlarged here by 10 percent over the current size.
			Font = new System.Drawing.Font("Lucida Console", 1.1F * Font.Size);
        }
        public override string buildSelect(string idauswahl)
        {
            // GBComboBoxRechnung.buildSelect runs setWhere first, so @where already holds
            // basewhere plus any company condition when it replaces {0}. Any other brace in the
            // built select is also read by string.Format.
            return string.Format(base.buildSelect(idauswahl), @where);
        }
        public override void Requery()
        {
            // COUNT is raised to int.MaxValue before the load. sqlActive stays set for the
            // duration, so a company change in that time clears the items instead of starting a
            // second Requery.
            COUNT = int.MaxValue;
            sqlActive = true;
            base.Requery();
            sqlActive = false;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Typing a letter or digit while a Filter is set drops that filter and reloads before
            // the key is passed on.
            if(Filter != null && (char.IsLetterOrDigit(e.KeyChar)))
            {
                Filter = null;
                Requery();
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Write-only hook that replaces the sort order; it is hidden from designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Order { set { _order = value; } }

        public class ComboItemRechnung : GEObüroComboBox.SQLComboItem
        {
            public int FirmaId { get; }

            /// <summary>
            /// Columns 2 to 12 follow the constructor's select list, and only Adresse is
            /// null-checked. GetValue(...).ToString() turns a DBNull into an empty string, and
            /// column 12 must hold an int for the cast.
            /// </summary>
            public ComboItemRechnung(OleDbDataReader dr)
                : base(dr)
            {
                betrag = dr.GetDecimal(2);
                offen = dr.GetDecimal(3);
                datum = dr.GetDateTime(4);
                mahn = dr.GetDecimal(5);
                auftrag = dr.GetInt32(6);
                adresse = dr.IsDBNull(7) ? 0 : dr.GetInt32(7);
                Vorgang = dr.GetInt32(8);
                adressdaten = dr.GetValue(9).ToString();
                rechnungsart = dr.GetValue(10).ToString();
				Bemerkung = dr.GetValue(11).ToString();
				FirmaId = (int) dr.GetValue(12);
            }
            #region Felder
            private decimal offen;
            private decimal betrag;
            private decimal mahn;
            private DateTime datum;
            private int auftrag;
            private int adresse;
            private string adressdaten;
            private string rechnungsart;
            public readonly int Vorgang;
			public readonly string Bemerkung;
            #endregion


            public override string Name
            {
                get
                {
                    // Example: number "1001", type "R" and Offen 60 give "1001" padded to 12
                    // characters, "R", then 60 as currency right-aligned in 15, then the address
                    // text.
                    return string.Format("{0,-12} {1} {2,15:C}  {3}", name, rechnungsart, offen, adressdaten);
                }
            }

            public string Nummer { get { return name; } }
            public decimal Betrag { get { return betrag; } }
            public decimal Offen { get { return offen; } set { offen = value; } }
            public DateTime Datum { get { return datum; } }
            public decimal Mahn { get { return mahn; } }
            public int Auftrag { get { return auftrag; } }
            public int Adresse { get { return adresse; } }
        }
    }
    #endregion

    #region GBComboBoxKostenstelle
    /// <summary>
    /// Extends the display expression TypComboBox sets for the Kostenstelle type, so each entry
    /// reads Nummer, a tab, then the inherited text; the list is sorted by Nummer.
    /// </summary>
    public class GBComboBoxKostenstelle : TypComboBox
    {
        public GBComboBoxKostenstelle()
        {
            if (Designer.DesignMode) return;

            Typ = "Kostenstelle";
            displayName = "cast(Nummer as varchar)+Char(9)+" + displayName;
            _order = "Nummer";
        }
    }
    #endregion

    #region GBComboBoxKostenstelleGesperrt
    public class GBComboBoxKostenstelleGesperrt : GBComboBoxKostenstelle
    {
        /// <summary>
        /// This line runs even in design mode, because only the base constructor returns early
        /// there.
        /// </summary>
        public GBComboBoxKostenstelleGesperrt()
        {
            where = "gesperrt=0";
        }
    }
    #endregion

    #region GBComboBoxKontotyp
    /// <summary>
    /// Fixed list of KontoTyp values, each shown through GenericEnumConverter text with its int
    /// value as the item value; DropDownList allows only these choices.
    /// </summary>
    public class GBComboBoxKontotyp : GBComboBox
    {
        public GBComboBoxKontotyp()
        {
            if (Designer.DesignMode) return;

            sqlActive = false;

            DropDownStyle =  System.Windows.Forms.ComboBoxStyle.DropDownList;
            isReferenz = false;
            AllowDoubleClickOpen = false;
			var converter = new VELVORA.Core.ComponentModel.GenericEnumConverter(typeof(KontoTyp));
            foreach (object t in Enum.GetValues(typeof(KontoTyp)))
            {
                ComboItem item = new ComboItem(converter.ConvertToString(t), (int)t);
                Items.Add(item);
            }
        }
    }
    #endregion

	#region GBComboBoxTerminarttyp
	public class GBComboBoxTerminarttyp : GBComboBox
	{
		public GBComboBoxTerminarttyp()
		{
			if (Designer.DesignMode) return;

			sqlActive = false;

			DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			isReferenz = false;
			AllowDoubleClickOpen = false;
			var converter = new VELVORA.Core.ComponentModel.GenericEnumConverter(typeof(Data.Terminart.TerminartTyp));
			foreach (object t in Enum.GetValues(typeof(Data.Terminart.TerminartTyp)))
			{
                // Urlaub, Sonderurlaub and Krankheit are left out, and every other TerminartTyp
                // value becomes an item.
                if (!Data.Terminart.TerminartTyp.Urlaub.Equals(t)
                    && !Data.Terminart.TerminartTyp.Sonderurlaub.Equals(t)
                    && !Data.Terminart.TerminartTyp.Krankheit.Equals(t))
                {
                    ComboItem item = new ComboItem(converter.ConvertToString(t), (int)t);
                    Items.Add(item);
                }
			}
		}
	}
	#endregion

    #region GBComboBoxKonto
    /// <summary>
    /// Account picker whose where clause setWhere rebuilds whenever KontoType, KontoFilter,
    /// IsExclusiveFilter or Numeric changes outside design mode.
    /// </summary>
    public class GBComboBoxKonto : TypComboBox
    {
        public GBComboBoxKonto()
        {
            if (Designer.DesignMode) return;

            Typ = "Konto";

            what = "";

            // The setter runs even though the field is already true, which sets the order, the
            // display expression and the first where clause.
            Numeric = true;
        }

        /// <summary>
        /// With the default Bank type and a SingleType filter, only bank accounts are listed.
        /// </summary>
        KontoTyp type = KontoTyp.Bank;
        public KontoTyp KontoType
        {
            get { return type; }
            set
            {
                type = value;
                if (Designer.DesignMode) return;

                setWhere();
            }
        }
        KontoFilterTyp filter;
        public KontoFilterTyp KontoFilter
        {
            get { return filter; }
            set
            {
                filter = value;
                if (Designer.DesignMode) return;

                setWhere();
            }
        }

        bool isExclusiveFilter = false;
        [DefaultValue(false)]
        public bool IsExclusiveFilter
        {
            get
            {
                return isExclusiveFilter;
            }
            set
            {
                isExclusiveFilter = value;
                if (Designer.DesignMode)
                    return;

                setWhere();
            }
        }
        /// <summary>
        /// Example: SingleType with Bank and IsExclusiveFilter false gives "(#Kontotyp = n OR
        /// #Kontotyp IS NULL)", with n the Bank value. Buchung with exclusive set gives "#Kontotyp
        /// != n" alone. A filter that matches no case gives "(1 = 1 OR #Kontotyp IS NULL)" when
        /// non-exclusive, which matches all rows, and an empty where when exclusive.
        /// </summary>
        private void setWhere()
        {
            StringBuilder sb = new StringBuilder();
            switch (KontoFilter)
            {
                case KontoFilterTyp.BilanzErfolg:
                    sb.Append("#Kontotyp IN (" + (int)KontoTyp.Erlöskonto + ", " + (int)KontoTyp.Kostenkonto + ")");
                    break;
                case KontoFilterTyp.Buchung:
                    sb.Append("#Kontotyp != " + (int)KontoTyp.Bank);
                    break;
                case KontoFilterTyp.SingleType:
                    sb.Append("#Kontotyp = " + ((int)KontoType).ToString());
                    break;
            }

            if (!IsExclusiveFilter)
            {
                if(sb.Length == 0)
                    sb.Append("1 = 1");

                sb.Insert(0, "(");
                sb.Append(" OR #Kontotyp IS NULL)");
            }

            where = sb.ToString();
        }

        bool numeric = true;
        [DefaultValue(true)]
        public bool Numeric
        {
            get { return numeric; }
            set
            {
                numeric = value;
                if (Designer.DesignMode) return;

                // Order falls back to ID so that equal numbers or short names keep a stable order.
                _order = (numeric ? "Kontonummer" : "Kurzname") + ",ID";
                // Numeric mode adds "/old number" only when Kontonummer_alt differs. Example: 1200
                // with 1800 gives "1200/1800", while 1200 with 1200 gives "1200", since the case
                // yields null, "/" + null stays null and isnull turns it into "".
                displayName = numeric ?
                                    "cast(Kontonummer as varchar)+isnull('/' + cast(case when kontonummer=Kontonummer_alt then null else Kontonummer_alt end as varchar),'') + Char(9) + Name" :
                                    "ISNULL(Kurzname,'') + Char(9) + Name";
                setWhere();
            }
        }

        /// <summary>
        /// Input of digits only, including an empty string, switches to numeric mode sorted by
        /// Kontonummer; any other character switches to Kurzname before the base builds the search.
        /// </summary>
        protected override string ProcessSearch(string search)
        {
            bool numeric = true;

            foreach (char c in search)
            {
                if (!Char.IsNumber(c))
                    numeric = false;
            }

            Numeric = numeric;
            return base.ProcessSearch(search);
        }
    }
    #endregion

    #region GBComboBoxBlz
    /// <summary>
    /// Bank-code picker whose number column is the BIC or the bank code (ID), sorted by that column
    /// or by name depending on Numeric; rows with veraltet set are excluded.
    /// </summary>
    public class GBComboBoxBlz : GBComboBox
    {
		[DefaultValue(true)]
        public bool ShowBic
        {
            get { return showBic; }
            // Only a real change rebuilds display and order and reloads; the previous selection is
            // saved and restored so that it survives the Requery.
            set
            {
                if (showBic != value)
                {
                    showBic = value;
					if (!Designer.DesignMode)
					{
						SetDisplayName();
						object val = SelectedValue;

                        Requery();

						SelectedValue = val;
					}
				}
            }
        }

        public string SelectedBlz
        {
            get
            {
                // Returns null when nothing is selected or the selection is not a BlzSqlItem.
                BlzSqlItem i = SelectedItem as BlzSqlItem;
                if (i == null) return null;
                return i.Blz;
            }
        }

        public string SelectedBic
        {
            get
            {
                BlzSqlItem i = SelectedItem as BlzSqlItem;
                if (i == null) return null;
                return i.Bic;
            }
        }

        public class BlzSqlItem : GEObüroComboBox.SQLComboItem
        {
            public BlzSqlItem(string name, object wert) : base(name, wert) { }
            
            public string Blz { get; private set; }
            public string Bic {get;set;}

            public BlzSqlItem(OleDbDataReader dr) : base(dr)
            {
                // Blz comes from the ID column and Bic from BIC; a NULL BIC becomes an empty
                // string through DBNull.ToString.
                Blz = dr["ID"].ToString();
                Bic = dr["BIC"].ToString();
            }
        }

		private bool showBic = true;

        /// <summary>
        /// Unlike the other boxes, this constructor has no design-mode return. The numeric field
        /// starts false, so Numeric = true passes the change check and runs SetDisplayName.
        /// </summary>
        public GBComboBoxBlz()
        {
            what = "";
            comboItemClass = typeof(BlzSqlItem);
            Numeric = true;
        }

        private bool numeric;
        public bool Numeric
        {
            get { return numeric; }
            set
            {
                if (numeric != value)
                {
                    numeric = value;
                    SetDisplayName();
                }
            }
        }
        /// <summary>
        /// The templates hold {0} for the column that GetNummericSpalte picks. Example: numeric
        /// with BIC shown sorts by ISNULL(BIC,'') and shows BIC, a tab, then Name. Non-numeric with
        /// BIC hidden sorts by "Name, ID" and shows "Name (ID)". The where clause is reset to
        /// veraltet=0 each time.
        /// </summary>
        private void SetDisplayName()
        {
            _order = numeric ? "{0}" : "Name, {0}";
            displayName = numeric ? "convert (varchar, {0}) + Char(9) + Name" : "Name + ' (' + convert (varchar, {0}) + ')'";

            string nummeric = GetNummericSpalte();

            _order = string.Format(_order, nummeric);
            displayName = string.Format(displayName, nummeric);

            where = "veraltet=0";
        }

        private string GetNummericSpalte()
        {
            if (!ShowBic)
                return "ID";
            else
                return "ISNULL(BIC,'')";
        }

        protected  override void AddWhat(StringBuilder builder)
        {
            base.AddWhat(builder);
            // Adds ID under the alias BLZ, and the BIC column, to the base select list.
            builder.Append(", ID as BLZ, BIC");
        }

        protected override string ProcessSearch(string search)
        {
            // With BIC shown, zahl stays true and the list stays in numeric (BIC) mode. With BIC
            // hidden, only digit-only input keeps the ID order, and anything else sorts by Name.
            bool zahl = true;
            foreach (char c in search)
            {
                if (ShowBic == false && !Char.IsNumber(c))
                    zahl = false;
            }

            Numeric = zahl;
            return base.ProcessSearch(search);
        }
    }

    #endregion

    #region GBComboBoxGemarkung
    /// <summary>
    /// Lists Gemarkung rows by name or by key depending on the typed text, and supplies tooltip
    /// text for the selected value.
    /// </summary>
    public class GBComboBoxGemarkung : GBComboBox, VELVORA.Core.Contracts.IToolTipData
    {
        private readonly VELVORA.Core.Contracts.IToolTipText toolTipText;

        public GBComboBoxGemarkung()
        {
            if (Designer.DesignMode) return;

            what = "";
            
            displayName = "Name + isnull (' (' + Schlüssel + ')', '')";
			
			toolTipText = new Data.Tooltip.GemarkungToolTipText(GBDB.Instance);
        }

        /// <summary>
        /// Builds its own condition without calling the base: a leading digit searches Schlüssel,
        /// anything else searches Name, both as prefix matches with quotes doubled. Example: "12"
        /// gives "Schlüssel like '12%'" and shows the key first; "O'B" gives "Name like 'O''B%'".
        /// Empty input gives an empty condition.
        /// </summary>
        protected override string ProcessSearch(string search)
        {
            if (search.Length == 0)
                return string.Empty;

            bool isNumber = Char.IsNumber(search[0]);

            string column = isNumber ? "Schlüssel" : "Name";

            displayName = isNumber ? "Schlüssel + ' (' + Name + ')'" : "Name + isnull (' (' + Schlüssel + ')', '')";
            return string.Format("{0} like '{1}%'", column, search.Replace("'", "''"));
        }
        /// <summary>
        /// Focus restores the name-first display that a search starting with a digit may have
        /// switched.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            displayName = "Name + isnull (' (' + Schlüssel + ')', '')";
            base.OnGotFocus(e);
        }

		#region IToolTipData
		public System.Drawing.Size GetSize(System.Drawing.Point pt)
		{
			// The size is always empty.
			return new Size(0, 0);
		}

        public string GetToolTipText(System.Drawing.Point pt)
        {
            // No text while the context menu is open, when nothing is selected or when the value's
            // text contains a comma; otherwise GemarkungToolTipText supplies it.
            if (contextMenuVisible)
                return null;

			object v = SelectedValue;
			if (v != null && !v.ToString().Contains(","))
				return toolTipText.GetText(v);

            return null;
        }
		#endregion 
    }
    #endregion

    #region GBComboBoxAdresstyp
    /// <summary>
    /// Address-type list that also reads Sortierung; entries with a negative Sortierung are marked
    /// as Gemarkungstyp.
    /// </summary>
    public class GBComboBoxAdresstyp : GBComboBoxUniversal
    {
        public GBComboBoxAdresstyp()
        {
            if (Designer.DesignMode) return;

            // Typ is set through base because this class's own setter ignores every value, which
            // fixes the type to Adresstyp.
            base.Typ = "Adresstyp";
            what += ",Sortierung";
            comboItemClass = typeof(AdresstypComboItem);
        }

        #region Typ
        /// <summary>
        /// The setter is empty, so an assignment from outside has no effect.
        /// </summary>
        public override string Typ { set { } }
        #endregion

        #region AdresstypComboItem
        public class AdresstypComboItem : GEObüroComboBox.SQLComboItem
        {
            public readonly bool Gemarkungstyp;
            public AdresstypComboItem(OleDbDataReader dr)
                : base(dr)
            {
                // Sortierung must be an int. Example: -1 sets Gemarkungstyp to true, and 0 sets it
                // to false.
                Gemarkungstyp = (int)dr["Sortierung"]<0;
            }
        }
        #endregion
    }
    #endregion
}
