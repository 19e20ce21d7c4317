/*
 * Builds the post-calculation report for an order as of the cutoff date in stichtag. The public
 * WriteReport writes one combined page for the order's whole tree and, with Details checked,
 * further pages for the order and its direct children. The private WriteReport turns an order into
 * a comma list of IDs and decides whether they share a page. WritePage fills an HTML table from a
 * series of SQL queries, each loaded into a NachkalkListe, and keeps rollup sums in fields that
 * the closing totals query reads. Only the recursive path sets bis, which every page query uses,
 * so it must run first.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using VELVORA.Core.Data;
    using VELVORA.Core.Forms;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.GEObüro.Data;
    using VELVORA.GEObüro.Data.Enums;
    using VELVORA.GEObüro.Data.OleDb;
    using VELVORA.GEObüro.ML;
    using VELVORA.GEObüro.Reports;

    /// <summary>
    /// The selected order is taken from the ID of the host FormDetail. The three check boxes
    /// control one page per order, page breaks, and whether sub-orders without a section join the
    /// tree.
    /// </summary>
    public class GBNachkalkulation : GBControl
    {
        /// <summary>
        /// Order text used in the page title and in getElementName. InitReport resets it, and
        /// SetTitelPart rebuilds it for each page.
        /// </summary>
        private string auftragInfoText = "";

        private GBDateTimePicker stichtag;
        private GBLabel labelStichtag;
        /// <summary>
        /// Exclusive upper date bound in yyyyMMdd form, used by every page query. It is assigned
        /// only in the recursive branch of the private WriteReport.
        /// </summary>
        private string bis;
        /// <summary>
        /// The sums from aussen to stunden are overwritten by each WritePage call from the rollup
        /// rows of its lists, then passed to getsqlSummen for the totals row.
        /// </summary>
        decimal aussen;
        decimal innen;
        decimal neben;
        decimal erlös;
        decimal auslagen;
        double stunden;
        /// <summary>
        /// When checked, and a page is not forced to be single, every order ID gets its own page
        /// instead of one combined page.
        /// </summary>
        private GBCheckBox Details;
        private GBCheckBox neueSeite;
        /// <summary>
        /// When unchecked, child orders whose Abschnitt is null (sub-orders rather than sections)
        /// are left out of the tree and the child list.
        /// </summary>
        private GBCheckBox Unteraufträge;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GBNachkalkulation"/>-Klasse.
        /// </summary>
        public GBNachkalkulation()
        {
            InitializeComponent();
            ReadOnly = true;
            // The cutoff defaults to today, so bis covers everything booked up to and including
            // today.
            this.stichtag.Value = DateTime.Today;
        }

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            FormDetail fd = (FormDetail)FindForm();
            GBComboBoxAuftrag gBComboBoxAuftrag = (GBComboBoxAuftrag)fd.AuswahlCombo;
            // Lets the order combo offer all orders, not only running ones, because finished
            // orders also need a post-calculation.
            gBComboBoxAuftrag.ForceNurLaufendeEinträge = false;
            object lastHistoryItem = FormDetail.GetLastHistoryItem(gBComboBoxAuftrag);
            // Preselects the last order from the combo's history, but only when that item is an
            // int ID.
            if (lastHistoryItem is int)
            {
                fd.ID = lastHistoryItem.ToString();
            }
        }

        /// <summary>
        /// Setzt den angegebenen Gegenstand fest.
        /// </summary>
        /// <param name="e">Die <see cref="SelectEventArgs"/>-Instanz, welche die Ereignisdaten enthält.</param>
        public override void SetSelect(SelectEventArgs e)
        {
            // The form's ID is reassigned only when a different order is selected, so reselecting
            // the same order leaves the form as it is.
            if (_currentelem == null || _currentelem.ElementId != e.ElementId)
            {
                FormDetail fd = (FormDetail)FindForm();
                fd.ID = e.ElementId;
            }

            this._currentelem = e;
        }

        /// <summary>
        /// Startet die Druckvorschau.
        /// </summary>
        public void StartVoransichtBy(int auftragId)
        {
           // Going through SetSelect first makes _currentelem and the form ID point at the order
           // before the preview reads them.
           SetSelect(new SelectEventArgs(nameof(GBNachkalkulation), auftragId));
           DoPrint(true);
        }

        protected override void InitReport(ReportWriter rp)
        {
            // Cleared so that no title text from an earlier run reaches getElementName. The style
            // removes table borders, and cells of class "ohne" have none either.
            auftragInfoText = string.Empty;
            rp.Style = "table { width:100%; border-width:0px;} td.ohne { border-width:0px; }";
            base.InitReport(rp);
        }

        /// <summary>
        /// Ermittelt den Namen des aktuellen Elements.
        /// </summary>
        /// <returns>Der Name des aktuellen Elements.</returns>
        public override string getElementName()
        {
            string auftrag = GetAuftragsText();
            // Combines the order number text, the per-page info text and the cutoff date in short
            // date form.
            return $"{auftrag}{auftragInfoText} zum {((DateTime)stichtag.Value).ToShortDateString()}";
        }

        private string GetAuftragsText()
        {
            FormDetail fd = (FormDetail)this.FindForm();
            // Yields Nummer, followed by '+' and the section number when Abschnitt is set. For
            // example, Nummer "A12" with Abschnitt 3 gives "A12+3", and a null Abschnitt makes the
            // isnull part '' and gives "A12". No row gives an empty string.
            string sql =
                "SELECT GBAuftrag.Nummer + isnull('+' + cast(GBAuftrag.Abschnitt as varchar(2)),'') " +
                "FROM GBAuftrag WHERE ID =" + fd.ID;

            return GBDB.Instance.ExecuteScalar<string>(sql) ?? string.Empty;
        }

        private void UpdateNeueSeiteCheckBox(object sender, EventArgs e)
        {
            // The page-break option only matters when Details splits the report into several
            // pages.
            neueSeite.Enabled = (bool)Details.Checked;
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // onlyOnePage forces this first pass into one summary page for the whole tree, even
            // with Details checked.
            WriteReport(true, _currentelem.ElementId, rp, true);

            // Direct children of the order are sorted with sections first by Abschnitt, and
            // sub-orders (null Abschnitt mapped to 99999) last, each ordered by Nummer.
            string sql =
                $"select id, Abschnitt from gbauftrag where #auftrag#hauptauftrag={_currentelem.ElementId}" +
                (Unteraufträge.Checked.Equals(false) ? " and Abschnitt is not null" : string.Empty) +
                " order by isnull(Abschnitt,99999), Nummer";

            DataTable unteraufträge = new DataTable();
            using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.Fill(unteraufträge);
            }

            // Detail pages are written only when there are children. The order itself is then
            // written without its tree.
            if (Details.Checked.Equals(true) && unteraufträge.Rows.Count > 0)
            {
                // Auftrag
                WriteReport(false, _currentelem.ElementId, rp, false);

                foreach (DataRow dr in unteraufträge.Rows)
                {
                    // A child without a section (column 1 null) is a sub-order and is expanded
                    // recursively with its own tree. A section is written alone.
                    WriteReport(dr.IsNull(1), dr[0].ToString(), rp, false);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false, writing nothing, when the recursive query finds no ID. The non-recursive
        /// path uses auftragID unchanged.
        /// </summary>
        private bool WriteReport(bool rekursiv, string auftragID, ReportWriter rp, bool onlyOnePage = false)
        {
            string ids = string.Empty;

            // ids bestimmen
            if (rekursiv == false)
            {
                ids = auftragID;
            }
            else
            {
                // The CTE walks down from auftragID through #Auftrag#Hauptauftrag. sort is 1 at
                // the root and grows by 1 per level, plus 1 for a sub-order without a section. For
                // example, root 1, its section 2, its sub-order 3, and that sub-order's section 4.
                // The result is limited by the current order filter of the main form.
                string sql =
                    @"
;with AuftragTree(IDup, IDdown, sort) as
(
	select #Auftrag#Hauptauftrag, ID, 1 as sort
	from GBAuftrag
	where ID=" + auftragID + @"
	union all
	select #Auftrag#Hauptauftrag, ID, (CASE WHEN Abschnitt is null THEN 1 ELSE 0 END) + AuftragTree.Sort + 1  Sort
	from GBAuftrag
	join AuftragTree on #Auftrag#Hauptauftrag=IDdown " +
                    (Unteraufträge.Checked.Equals(false) ? "where Abschnitt is not null" : string.Empty) +
                    @"
)
select ID, Abschnitt
from GBAuftrag
join AuftragTree on ID=IDdown
where " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("GBAuftrag.ID", true) + @"
order by sort,Abschnitt";

                // The day after the cutoff, used with "Datum <", so bookings made on the cutoff
                // day itself still count. For example, cutoff 31.03 gives bis = 01.04. The value
                // is formatted as yyyyMMdd, independent of the culture, and goes straight into the
                // SQL text.
                bis = stichtag.DateTime.Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture);

                using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
                {
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            if (ids.Length > 0)
                            {
                                ids += ",";
                            }

                            // Builds the comma list, such as "12,15,18", that the page queries
                            // insert into their IN clauses.
                            ids += r.GetValue(0)?.ToString();
                        }
                    }
                }

                if (ids.Length == 0)
                {
                    return false;
                }
            }

            string[] parts = ids.Split(',');
            // One page per ID, each titled and summed for that ID only. Otherwise a single page
            // titled for auftragID sums over all IDs.
            if (Details.Checked.Equals(true) && !onlyOnePage)
            {
                foreach (string id in parts)
                {
                    WritePage(false, rp, id, id);
                }
            }
            else
            {
                WritePage(rekursiv, rp, auftragID, ids);
            }

            return true;
        }

        /// <summary>
        /// id selects the title and the header row, while ids selects what the figures are summed
        /// over. rekursiv only changes how the header labels the root order.
        /// </summary>
        private void WritePage(bool rekursiv, ReportWriter rp, string id, string ids)
        {
            // The title is set for this page before the optional page break is written.
            SetTitelPart(id, rp);

            if (neueSeite.Checked.Equals(true))
            {
                WriteOnPageBreak(rp);
            }

            rp.OpenTag("Table");

            rp.OpenTag("tr");
            rp.OpenTag("td", "colspan=2 class=\"ohne\"");

            // A single-row header for id, with the plan amount summed over ids.
            NachkalkListe l = new NachkalkListe(getsqlKopf(rekursiv, id, ids));
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();

            rp.OpenTag("tr");
            rp.OpenTag("td", "colspan=2  class=\"ohne\"");

            l = new NachkalkListe(GetSelectForKostenträgerUndAuftraggeber(ids));
            new DecodeNachkalkulationsTable(l.DataSet.Tables[0]);
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();

            rp.OpenTag("tr");
            rp.OpenTag("td", "width=50% class=\"ohne\"");

            l = new NachkalkListe(getsqlTaetigkeiten(ids));
            l.WriteReport(rp);
            rp.Write("\n");

            // Picks the "Summe außen" and "Summe innen" rollup rows of the activity list, and the
            // hours from its last row.
            aussen = l.getsumme("außen");
            innen = l.getsumme("innen");
            stunden = l.getsummeStd();

            rp.CloseTag();
            rp.OpenTag("td", "class=\"ohne\"");

            l = new NachkalkListe(getsqlMitarbeiter(ids));
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();


            rp.OpenTag("tr");
            rp.OpenTag("td", "class=\"ohne\"");

            l = new NachkalkListe(getsqlNebenkosten(ids,
                "Aufwände",
                Abrechnungsart.nichtAbrechnen,
                Abrechnungsart.Erlös,
                Abrechnungsart.ErlösUstFrei));

            // With null, the first rollup row is taken, which here is the total of this one-level
            // grouping.
            neben = l.getsumme(null);
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();

            rp.OpenTag("tr");
            rp.OpenTag("td", "class=\"ohne\"");

            l = new NachkalkListe(getsqlNebenkosten(ids,
                "Auslagen",
                Abrechnungsart.Auslage,
                Abrechnungsart.AuslageUstFrei));

            // Outlays are shown in the totals but are not added to Aufwand.
            auslagen = l.getsumme(null);
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();

            rp.OpenTag("tr");
            rp.OpenTag("td", "class=\"ohne\"");

            l = new NachkalkListe(getsqlNebenkosten(ids, "Fremdleistungen", Abrechnungsart.Fremdleistung));

            // Third-party services are added to neben, so they count as expense together with the
            // Aufwände list.
            neben += l.getsumme(null);
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();

            rp.OpenTag("tr");
            rp.OpenTag("td", "class=\"ohne\"");

            l = new NachkalkListe(getsqlErloes(ids));

            erlös = l.getsumme(null);
            l.WriteReport(rp);
            rp.Write("\n");

            rp.CloseTag();
            rp.CloseTag();

            // Unbilled costs of Abrechnungsart 0 and 1 before the cutoff, added to Aufwand in
            // getsqlSummen.
            decimal nichtAbgerechneteNebenkosten = GetNichtAbgerechneteNebenkostenAuslagen(ids);

            rp.OpenTag("tr");
            rp.OpenTag("td", "colspan=2  class=\"ohne\"");

            l = new NachkalkListe(getsqlSummen(aussen, innen, neben, auslagen, erlös, stunden, nichtAbgerechneteNebenkosten));
            l.WriteReport(rp);

            rp.CloseTag();
            rp.CloseTag();
            // Closes the outer Table tag opened before the first row.
            rp.CloseTag();
        }

        /// <summary>
        /// Reads the order's row and builds auftragInfoText. An order with a parent gets the chain
        /// text from GetUnterauftragText, and a root gets GetAuftragsText, which reads the form's
        /// ID rather than auftragID. Then " Abschnitt n name" is appended when a section is set.
        /// </summary>
        private void SetTitelPart(string auftragID, ReportWriter rp)
        {
            string sql =
   @"
SELECT Nummer, Abschnitt, Abschnittname, #Auftrag#Hauptauftrag
FROM GBAuftrag
where ID = " + auftragID;

            auftragInfoText = string.Empty;
            using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
            {
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        string abschnitt = r["Abschnitt"].ToString();
                        string abschnittname = r["Abschnittname"].ToString();


                        if (r["#Auftrag#Hauptauftrag"] is int)
                        {
                            // Abschnitt
                            auftragInfoText = GetUnterauftragText(auftragID);
                        }
                        else
                        {
                            // Hauptauftrag
                            auftragInfoText = GetAuftragsText();
                        }

                        if (!string.IsNullOrEmpty(abschnitt))
                        {
                            auftragInfoText += " Abschnitt " + abschnitt + " " + abschnittname;
                        }
                    }
                }
            }

            rp.Titel = "Nachkalkulation " + auftragInfoText + " zum " + stichtag.DateTime.ToShortDateString();
        }

        /// <summary>
        /// Walks up the parent chain and stops with an empty string at the selected order or at an
        /// order without a parent. For example, with selected order H, sub-order U under H and
        /// section S of U, calling it for S recurses to U, which recurses to H and gets "". U has
        /// no section, so it yields " Unterauftrag: " plus U's number. S has a section and returns
        /// that unchanged.
        /// </summary>
        private string GetUnterauftragText(string auftragID)
        {
            if (auftragID == CurrentElem.ElementId)
            {
                return string.Empty;
            }

            string sql =
@"
SELECT #Auftrag#Hauptauftrag, nummer, Abschnitt
FROM GBAuftrag
where ID = " + auftragID;

            string ret = string.Empty;
            using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
            {
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        string nummer = r["Nummer"].ToString();
                        string abschnitt = r["Abschnitt"].ToString();

                        if (r["#Auftrag#Hauptauftrag"] is int hauptAuftragId)
                        {
                            ret += GetUnterauftragText(hauptAuftragId.ToString());

                            if (string.IsNullOrEmpty(abschnitt))
                            {
                                // Unterauftrag
                                ret = " Unterauftrag: " + nummer;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// zusammenfassen makes a row without a section show the summary label instead of "0". The
        /// plan amount per order is Festpreis when set, otherwise the estimate plus Nebenkosten.
        /// For example, Festpreis null, estimate 1000 and Nebenkosten 200 give 1200, while
        /// Festpreis 5000 gives 5000. The estimate sums Dauer times the row's Stundensatz, falling
        /// back to the group's outside or inside rate.
        /// </summary>
        private string getsqlKopf(bool zusammenfassen, string auftragID, string ids)
        {
            string az = ml.ml_string(4758, "Zusammenfassung");

            if (Unteraufträge.Checked.Equals(true))
            {
                az += ml.ml_string(4759, " mit Unteraufträgen");
            }

            string Abschnitt = "cast(isnull(Abschnitt,0) as varchar) + isnull(' ' + Abschnittname,'')";

            return $@"
select GBAuftrag.Nummer as Auftrag, GBProjekt.Name as Projekt, GBAuftrag.Objekt, GBAuftrag.Lage
	, {(zusammenfassen ? $"case when GBAuftrag.Abschnitt is null then '{az}' else {Abschnitt} end" : Abschnitt)} Abschnitt,GBAuftragsart.Name Auftragsart
	, t.* 
from GBAuftrag 
LEFT JOIN GBProjekt ON GBAuftrag.#Projekt = GBProjekt.ID
join GBAuftragsart on GBAuftrag.#Auftragsart=GBAuftragsart.ID 
	,(
		select sum (isnull(Festpreis, isnull(Schätzwert,0)+isnull(Nebenkosten, 0))) Planbetrag
			, sum(Nebenkosten) [davon Nebenkosten] 
		from GBAuftrag 
		left join (
			select #Auftrag, sum(isnull(s.Stundensatz,ISNULL(CASE WHEN s.AUSSEN=1 THEN StundensatzAussen ELSE StundensatzInnen END,0)) * Dauer) as Schätzwert 
			from GBSchätzung s 
			join GBAuftrag on GBAuftrag.ID=s.#Auftrag
			left join GBMitarbeitergruppeStundensatz 
				on GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=s.#Mitarbeitergruppe 
				and GBAuftrag.#Stundensatz=GBMitarbeitergruppeStundensatz.#Stundensatz
			group by #Auftrag
		) schätzung on GBAuftrag.ID=#Auftrag 
		where GBAuftrag.ID in ({ids})
	) t 
	where GBAuftrag.ID={auftragID}";
        }

        /// <summary>
        /// Builds two comma-joined address lists, Kostenträger from Adresstyp 4 and Auftraggeber
        /// from Adresstyp 1. For sections, the parent order's addresses are included too. STUFF
        /// removes the first character of the ', ' prefix, and ISNULL turns no match into ''.
        /// </summary>
        private string GetSelectForKostenträgerUndAuftraggeber(string ids)
        {
            AdressDataManager core = new VELVORA.GEObüro.Data.AdressDataManager();

            return $@"
SELECT 
(ISNULL(STUFF(( SELECT ', ' + {core.FirmaOderPerson}
FROM GBAdresse 
INNER JOIN GBAuftragAdresse ON GBAuftragAdresse.#adresse=GBadresse.id 
WHERE #Adresstyp=4 AND #auftrag IN (
	SELECT ID 
	FROM GBAuftrag 
	WHERE ID in ({ids})
	UNION 
	SELECT #Auftrag#Hauptauftrag 
	from GBAuftrag 
	WHERE ID in ({ids}) AND Abschnitt IS NOT NULL) 
	FOR
	XML PATH('')
	), 1, 1, ''),'')) AS Kostenträger
,
(ISNULL(STUFF(( SELECT ', ' + {core.FirmaOderPerson}
FROM GBAdresse 
INNER JOIN GBAuftragAdresse ON GBAuftragAdresse.#adresse=GBadresse.id 
WHERE #Adresstyp=1 AND #auftrag IN (
	SELECT ID 
	FROM GBAuftrag 
	WHERE ID in ({ids})
	UNION 
	SELECT #Auftrag#Hauptauftrag 
	from GBAuftrag 
	WHERE ID in ({ids}) AND Abschnitt IS NOT NULL) 
	FOR
	XML PATH('')
	), 1, 1, ''),'')) AS Auftraggeber";
        }

        /// <summary>
        /// Time entries before bis are grouped by 0-aussen and activity WITH ROLLUP. Entries of
        /// employee group 1, directly or via abrechnen_als, get a null activity shown as
        /// "Messgehilfen". Subtotal rows read "Summe außen" when aussen is 1 and "Summe innen" when
        /// it is 0. The grand total falls to the else branch and reads "Summe ". _issumme marks
        /// every rollup row.
        /// </summary>
        private string getsqlTaetigkeiten(string ids)
        {
            return $@"
select
	case when grouping(Tätigkeit)=1 then 'Summe '+case 0-aussen when -1 then 'außen' when 0 then 'innen' else '' end else isnull(Tätigkeit ,'Messgehilfen') end Tätigkeit, 
	sum(Stunden) Stunden,
	sum(Kosten) Kosten,
	cast (grouping(Tätigkeit) as bit) _issumme
from
(
	select
		aussen,
		case when isnull(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe)=1 then null else GBTätigkeitsart.Name end Tätigkeit,
		_ist#Dauer Stunden,
		_Kosten Kosten,
		Datum
	from gbTagezeile
	join GBTätigkeitsart on GBTagezeile.#Tätigkeitsart=GBTätigkeitsart.ID AND {VELVORA.GEObüro.Data.Queries.GBTagezeile.FilterForNoInfo("GBTätigkeitsart")}
	join GBMitarbeiter on GBTagezeile.#Mitarbeiter=GBMitarbeiter.ID
	where #Auftrag in ({ids}) and Datum<'{bis}'
) t
group by 0-aussen, Tätigkeit with rollup";
        }

        /// <summary>
        /// Same rollup per employee, with names cut to 20 characters. Entries with #tätigkeitsart 0
        /// are counted in the außen group, and group 1 employees are mapped to ID 0, so the left
        /// join finds no name and they appear as "Messgehilfen". The main form's order filter is
        /// applied here as well.
        /// </summary>
        private string getsqlMitarbeiter(string ids)
        {
            return string.Format(@"
select
	isnull(cast (GBMitarbeiter.Name as varchar(20)), case when grouping(Name)=1 then 'Summe ' + case aussen when -1 then 'außen ' when 0 then 'innen' else '' end else 'Messgehilfen' end) Mitarbeiter,
	sum(Stunden) Stunden,
	sum(Kosten) Kosten,
	cast (grouping(Name)as bit) _IsSumme
from
(
	select
		case when #tätigkeitsart=0 then -1 else 0-aussen end aussen,
		case when isnull(#Mitarbeitergruppe#abrechnen_als,#Mitarbeitergruppe)=1 then 0 else #Mitarbeiter end #Mitarbeiter,
		_ist#Dauer Stunden,
		_Kosten Kosten,
		Datum
	from GBTagezeile
	join GBTätigkeitsart on GBTätigkeitsart.id=#Tätigkeitsart AND " + VELVORA.GEObüro.Data.Queries.GBTagezeile.FilterForNoInfo("GBTätigkeitsart") + @"
	join GBMitarbeiter on GBMitarbeiter.id=#Mitarbeiter
	where
		#Auftrag in ({0}) and Datum<'{1}'
	and " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true) + @"
) GBTagezeile
left join GBMitarbeiter on GBTagezeile.#Mitarbeiter=GBMitarbeiter.ID
group by aussen, GBMitarbeiter.Name with rollup",
ids, bis);
        }

        /// <summary>
        /// title becomes the name of the first column. The enum values are joined as integers, for
        /// example Auslage and AuslageUstFrei as their two numeric values. The rollup adds a
        /// "Summe" row that _issumme marks.
        /// </summary>
        private string getsqlNebenkosten(string ids, string title, params Abrechnungsart[] abrechnungsarten)
        {
            string abr = string.Join<int>(",", abrechnungsarten.Cast<int>());
            return
                "select isnull(GBNebenkostenart.Name, case when grouping(Name)=1 then 'Summe' end) '" + title + "', " +
                "sum(GBNebenkosten.Anzahl) as Anzahl, " +
                "sum(GBNebenkosten.Betrag) as Kosten, " +
                "cast (grouping(GBNebenkostenart.Name) as bit) _issumme " +
                "from GBNebenkosten join GBNebenkostenart on GBNebenkosten.#Nebenkostenart=GBNebenkostenart.ID " +
                "where #Auftrag in (" + ids + ") and GBNebenkosten.#Abrechnungsart in (" + abr + ") and GBNebenkosten.Datum<'" + bis + "' " +
                "group by GBNebenkostenart.Name with rollup";
        }

        /// <summary>
        /// Counts bookings before bis whose #Buchungsart ends in 01. The Art letter is taken from
        /// the first character of #Vorgangsart. The rollup runs over Datum, Nummer and Art, and
        /// HAVING keeps only the detail rows and the grand total (Datum grouped), so getsumme(null)
        /// finds that total.
        /// </summary>
        private string getsqlErloes(string ids)
        {
            return string.Format(
                "select isnull( cast (GBRechnung.Nummer as varchar (20)), case when grouping(GBRechnung.Nummer)=1 then 'Summe' end) Rechnung, " +
                "case cast(#Vorgangsart as char(1)) when '2' then 'V' when '3' then 'A' when '4' then 'R' when '5' then 'S' else '' end Art, " +
                "GBRechnung.Datum, sum(Betrag) as Erlös, cast (grouping(GBRechnung.Nummer) as bit) _issumme " +
                "from GBBuchung join GBRechnung on GBBuchung.#Rechnung=GBRechnung.ID join GBVorgang on GBRechnung.#Vorgang=GBVorgang.ID " +
                "where GBVorgang.#Auftrag in ({0}) and GBBuchung.Datum<'{1}' and #Buchungsart%100=1" +
                "group by GBRechnung.Datum, GBRechnung.Nummer, case cast(#Vorgangsart as char(1)) when '2' then 'V' when '3' then 'A' when '4' then 'R' when '5' then 'S' else '' end with rollup " +
                "having grouping(GBRechnung.Nummer)=0 and grouping(case cast(#Vorgangsart as char(1)) when '2' then 'V' when '3' then 'A' when '4' then 'R' when '5' then 'S' else '' end)=0 or grouping(GBRechnung.Datum)=1",
                ids, bis);
        }

        private decimal GetNichtAbgerechneteNebenkostenAuslagen(string ids)
        {
            string qry = @"
  select isnull(sum(GBNebenkosten.Betrag),0)
  from GBNebenkosten
  where GBNebenkosten.#Auftrag in (" + ids + @")
	and abgerechnet = 0
  and GBNebenkosten.#Abrechnungsart in (0,1)
	and GBNebenkosten.Datum<'" + bis + "'";

            using (OleDbCommand cmd = GBDB.Instance.CreateCommand(qry))
            {
                // isnull in the query makes the sum 0 when nothing matches, so Convert.ToDecimal
                // never receives a null.
                return Convert.ToDecimal(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Returns a FROM-less SELECT of literals, giving one row. For example, außen 1000, innen
        /// 500, neben 200 and unbilled 50 give Aufwand 1750. With Erlös 3000 that makes Gewinn
        /// 1250, and with 20 hours Erlös je Std is (3000 - 200) / 20 = 140. Invariant "f2"
        /// formatting keeps a dot as the decimal separator inside the SQL.
        /// </summary>
        private string getsqlSummen(
            decimal aussen,
            decimal innen,
            decimal neben,
            decimal auslagen,
            decimal erlös,
            double stunden,
            decimal nichtAbgerechneteNebenkosten)
        {
            decimal Aufwand = aussen + innen + neben + nichtAbgerechneteNebenkosten;
            decimal Gewinn = erlös - Aufwand;
            decimal kostenJeStand = 0;

            // With no hours the per-hour value stays 0 instead of dividing by zero.
            if (stunden != 0)
            {
                kostenJeStand = (erlös - neben) / (decimal)stunden;
            }

            return "select\r\n" +
            aussen.ToString("f2", CultureInfo.InvariantCulture) + " Kosten_außen,\r\n" +
            innen.ToString("f2", CultureInfo.InvariantCulture) + " Kosten_innen,\r\n" +
            neben.ToString("f2", CultureInfo.InvariantCulture) + " Nebenkosten,\r\n" +
            auslagen.ToString("f2", CultureInfo.InvariantCulture) + " Auslagen,\r\n" +
            Aufwand.ToString("f2", CultureInfo.InvariantCulture) + " Aufwand,\r\n" +
            erlös.ToString("f2", CultureInfo.InvariantCulture) + " Erlös,\r\n" +
            kostenJeStand.ToString("f2", CultureInfo.InvariantCulture) + " Erlös_je_Std,\r\n" +
            Gewinn.ToString("f2", CultureInfo.InvariantCulture) + " Gewinn";
        }

        /// <summary>
        /// Runs the given SQL through the base list's SetSelect and reads the result from ds.
        /// </summary>
        private class NachkalkListe : GBBasisListe
        {
            public NachkalkListe(string sql)
            {
                SetSelect(new SelectEventArgs(sql));
            }

            /// <summary>
            /// Returns the value of the second-to-last column, which is the sum before the _issumme
            /// flag, from the first row marked as a sum. When s is given, that row's first column
            /// must contain s after position 0, as in "Summe außen", where the match is at index 6.
            /// Returns 0 when no such row exists.
            /// </summary>
            public decimal getsumme(string s)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row[SummenSpaltenName].Equals(true))
                    {
                        if (s == null || row[0].ToString().IndexOf(s) > 0)
                        {
                            return (decimal)row[row.Table.Columns.Count - 2];
                        }
                    }
                }

                return 0;
            }

            /// <summary>
            /// Reads Stunden from the last row and returns 0 when the table is empty or the value
            /// is DBNull.
            /// </summary>
            public double getsummeStd()
            {
                double d = 0;
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow row = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1];
                    if (!(row["Stunden"] is DBNull))
                    {
                        d = (double)row["Stunden"];
                    }
                }

                return d;
            }
        }

        #region Designer

        /// <summary>
        /// Details and Unteraufträge start unchecked and neueSeite starts checked. Changes to
        /// Details are wired to UpdateNeueSeiteCheckBox.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBNachkalkulation));
            this.stichtag = new VELVORA.Core.Forms.GBDateTimePicker();
            this.labelStichtag = new Controls.GBLabel();
            this.Details = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.neueSeite = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Unteraufträge = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.SuspendLayout();
            // 
            // stichtag
            // 
            resources.ApplyResources(this.stichtag, "stichtag");
            this.stichtag.Name = "stichtag";
            // 
            // labelStichtag
            // 
            resources.ApplyResources(this.labelStichtag, "labelStichtag");
            this.labelStichtag.Name = "labelStichtag";
            // 
            // Details
            // 
            this.Details.Checked = false;
            resources.ApplyResources(this.Details, "Details");
            this.Details.Name = "Details";
            this.Details.CheckedChanged += new System.EventHandler(this.UpdateNeueSeiteCheckBox);
            // 
            // neueSeite
            // 
            this.neueSeite.Checked = true;
            resources.ApplyResources(this.neueSeite, "neueSeite");
            this.neueSeite.Name = "neueSeite";
            // 
            // Unteraufträge
            // 
            this.Unteraufträge.Checked = false;
            resources.ApplyResources(this.Unteraufträge, "Unteraufträge");
            this.Unteraufträge.Name = "Unteraufträge";
            // 
            // GBNachkalkulation
            // 
            this.Controls.Add(this.Unteraufträge);
            this.Controls.Add(this.neueSeite);
            this.Controls.Add(this.Details);
            this.Controls.Add(this.stichtag);
            this.Controls.Add(this.labelStichtag);
            this.Name = "GBNachkalkulation";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion
    }
}
