/*
 * Validates, saves and prints a billing Ansatz (a calculation set belonging to an order), and also
 * handles deleting it, the save checks and loading it when one is selected. DoPrint refreshes the
 * Kostenträger combo and runs the GetFehlerMessage checks, where the first failure wins. It then
 * saves and calls Printing, which wraps output in BeginPrinting/EndPrinting to lock the order and
 * Ansatz combos. SetSelect loads an Ansatz in a fixed sequence of stages, and the locked state it
 * reads into ansatzGesperrt is later checked and possibly cleared by IsAnsatzGesperrt during
 * delete and save. New Ansatz numbers come from SQL, either max+1 or the first gap, depending on
 * the settings.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Input;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using static VELVORA.GEObüro.Abrechnungsmodule.Base.Abrechnungsmodul;



namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt,
        IBerechnungsInfo,
        ISettingItemGenerator,
        IAddBerechnung,
        IKoStatParameter,
        IXRechnungParameter
    {

        /// <summary>
        /// Joins the loaded Leistungen with the modules found in the assemblies, matching
        /// RechnungsmodulId to module ID, and picks one Leistung whose group gets expanded. Boolean
        /// sort keys put false before true. So Leistungen whose module is none of the Standard, LV
        /// or HOAI classes come first, and within ties a Kurzname equal to modulToExpand's wins.
        /// Next come the first two Kurzname characters in descending order, then the rest in
        /// ascending order: "K09A" sorts before "HO12" because "K0" &gt; "HO". With modulToExpand
        /// null, every Kurzname that is not null compares unequal, so that key separates nothing.
        /// </summary>
        private bool ExpandFirstModul(IAbrechnungsmodul modulToExpand = null)
        {
            var module = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies();

            var firstFittedLeistung = leistungsAuswahlController.Leistungen
                .Join(module, leistung => leistung.RechnungsmodulId, modul => modul.ID,
                    (leistung, modul) => new { leistung, modul })
                .OrderBy(a => a.modul.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul")
                .ThenBy(a => a.modul.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul")
                .ThenBy(a => a.modul.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.HO1308.HoaiAbrechnungsmodul")
                .ThenBy(a => a.modul.Kurzname != modulToExpand?.Kurzname)
                .ThenByDescending(a => a.modul.Kurzname.Substring(0, 2))
                .ThenBy(a => a.modul.Kurzname.Substring(2))
                .Select(a => a.leistung)
                .FirstOrDefault();


            // Alle Gruppen zusammenklappen. Die K09 ist nie mit den HOAI Modulen vermischbar.
            // Es wird die erste passende Kombination ausgewählt.
            // Damit die Gruppe K09 auch ausgewählt werden kann, wenn sie nicht als erste Gruppe steht, 
            // sucht der ANgO nach einer günstigeren Gruppe. Also zunächst Standard oder LV, dann erst HOAI.
            // Die gefundenen Gruppen müssen auch nur für den Aufruf damit eine K09 ausgewählt wird, dann wird die Gruppe der ersten Abrechnung aufgeklappt,
            // ansonsten werden alle Leistungen zusammengeklappt und dann der günstigste Einstiegspunkt aktiviert.
            if (firstFittedLeistung != null)
            {
                // Collapse first, so that only the chosen path ends up open.
                gridViewLeistungen.CollapseAllGroups(); 

                var rowhandle = gridViewLeistungen.FindRow(firstFittedLeistung);
                // The Leistung sits two group levels deep: its parent group is expanded first,
                // then the grandparent, so the row becomes visible.
                var secondRowHandle = gridViewLeistungen.GetParentRowHandle(rowhandle);
                gridViewLeistungen.SetRowExpanded(secondRowHandle, true);

                var firstRowHandle = gridViewLeistungen.GetParentRowHandle(secondRowHandle);
                gridViewLeistungen.SetRowExpanded(firstRowHandle, true);
                return true;
            }

            // No Leistung matches any known module, so the grid is left untouched.
            return false;
        }

        /// <summary>
        /// For a new Ansatz there is no stored record yet, so the base requery is skipped.
        /// </summary>
        protected override void Requery()
        {
            //Lade nur den Auftrag, wenn ein Ansatz bereits ausgewählt ist
            if (!isNeu)
                base.Requery();
        }

        private void NextAnsatzNummer()
        {
            AnsatzKonfigurationen.Ansatznummer = GetNextAnsatzNummer();
        }

        /// <summary>
        /// The result depends on GBEinstellungen.AnsatznrWahl: by default it is the highest number
        /// plus one, with NächsteFreie it is the first free gap.
        /// </summary>
        private int GetNextAnsatzNummer()
        {
            // Returns 1 when the order has no Ansatz yet because of ISNULL(…, 0). The trailing ",
            // 0" gives the query two columns, so it can be the second half of the UNION ALL below.
            var query = string.Format("SELECT  ISNULL(MAX(Ansatznr), 0) + 1, 0 FROM GBRechnungsdaten WHERE #Auftrag ={0}", AuftragsID);

            if (GEObüroMain.GBEinstellungen.AnsatznrWahl == GEObüroEinstellungen.Ansatznummernvergabe.NächsteFreie)
            {
                // Numbers the order's Ansätze by Ansatznr and keeps the rows whose position
                // differs from their number. For 1, 2, 4 the third row has Number 3 ≠ 4, so 3 is
                // returned. For 1, 2 no row differs, and only the max+1 row (3) remains.
                query = $@"
SELECT TOP 1 [Number] 
FROM (
SELECT *
FROM (
select ROW_NUMBER() OVER(ORDER BY Ansatznr) AS 'Number', Ansatznr 
from gbrechnungsdaten 
where #auftrag={AuftragsID}) a
where a.Ansatznr != a.Number

union ALL

{query}
) b";
            }

            // ExecuteScalar takes the first column of the first row, which is the gap or the max+1
            // number.
            return GBDB.Instance.ExecuteScalar<int>(query);
        }

        /// <summary>
        /// Fills the order ID and the Ansatz number of a GBRechnungsdaten row into the ref
        /// parameters. If the ID is not found, the caller's values stay unchanged.
        /// </summary>
        private void GetAuftragsUndAnsatzNrFromID(int ID, ref int auftragsNr, ref int ansatzNr)
        {
            string query = String.Format("SELECT #Auftrag, Ansatznr FROM GBRechnungsdaten WHERE ID ={0}", ID);

            using (var reader = GBDB.Instance.CreateCommand(query).ExecuteReader())
            {
                if (reader.HasRows)
                {
                    var t = ds.Tables[0];
                    if (reader.Read())
                    {
                        auftragsNr = ((int)reader["#Auftrag"]);
                        ansatzNr = ((int)reader["Ansatznr"]);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first Ausgabe item whose Rechnungsart equals the configured default. With no
        /// default set, or no match, the selection is not touched.
        /// </summary>
        private void SelectDefaultAusgabe()
        {
            if (GEObüroMain.GBEinstellungen.StandardRechnungsAusgabe != null)
            {
                for (int i = 0; i < comboBoxAusgabe.Items.Count; i++)
                    if (((RechnungsAusgabe)((BaseComboBox.ComboItem)comboBoxAusgabe.Items[i]).Wert).Rechnungsart == GEObüroMain.GBEinstellungen.StandardRechnungsAusgabe)
                    {
                        comboBoxAusgabe.SelectedIndex = i;
                        break;
                    }
            }
        }

        /// <summary>
        /// Deletion is refused while any document is still linked to the Ansatz.
        /// </summary>
        protected override bool Delete()
        {
            if (basislisteDokumente.DataSet.Tables[0].Rows.Count == 0)
            {
                var opt = new RechnungsOptionen(Convert.ToInt32(RechnungsdatenID));
                var rechnung = new Rechnung(opt);

                // The invoice data is removed through Rechnung before the base record is deleted.
                rechnung.LöscheRechnungsdaten(opt.RechnungsdatenID, false);

                bool returnValue = base.Delete();

                // Only after a successful delete is the list saved, the control reset, the loaded
                // state accepted as clean and the input disabled.
                if (returnValue)
                {
                    abrechnungsartenListe.SaveChanges();
                    base.Reset();
                    ds.AcceptChanges();
                    EnableControls(false);
                }

                return returnValue;
            }
            else
            {
                ErrorMessage(ml.ml_string(4631, "Es sind noch Dokumente mit diesem Ansatz verknüpft."));
                return false;
            }
        }

        /// <summary>
        /// A locked Ansatz cannot be deleted unless IsAnsatzGesperrt lets the user unlock it first.
        /// </summary>
        public override void OnLöschen()
        {
            if (IsAnsatzGesperrt())
            {
                ErrorMessage(ml.ml_string(12490, "Der Ansatz ist gesperrt und kann deshalb nicht gelöscht werden."));
                return;
            }

            // A new Ansatz has no stored record: if it is empty, the view falls back to the last
            // used Ansatz; otherwise only its entered rows are cleared.
            if (IsNeuerAnsatz())
            {
                if (IsAnsatzEmpty())
                {
                    SelectLastUsedAnsatz();
                }
                else
                {
                    abrechnungsartenListe.DataTable.Clear();
                    abrechnungsartenListe.AbrechnungsHelper.Reset();
                }
            }
            else
            {
                // Pending edits are cancelled so that the base delete works on the stored row.
                if (Bm != null)
                {
                    Bm.CancelCurrentEdit();
                }

                base.OnLöschen();
            }
        }

        /// <summary>
        /// Counts as new when the binding has no rows or its current row is a new DataRowView.
        /// Returns false when there is no binding.
        /// </summary>
        private bool IsNeuerAnsatz()
        {
            return Bm != null && (Bm.Count == 0 || ((Bm.Current is DataRowView) && ((DataRowView)Bm.Current).IsNew));
        }

        private bool IsAnsatzEmpty()
        {
            return Abrechnungstabelle.Rows.Count == 0;
        }

        /// <summary>
        /// The base message is built from the form's Name. So the Name is briefly replaced by the
        /// Ansatz label and then restored. Example: with no Ansatzname and number 7 the label
        /// becomes "Ansatz-Nr. 7".
        /// </summary>
        protected override string GetLöschenMessage()
        {
            string formName = base.FindForm().Name;
            base.FindForm().Name = (string.IsNullOrEmpty(AnsatzKonfigurationen.Ansatzname)
                ? string.Format(ml.ml_string(4632, "Ansatz-Nr. {0}"), AnsatzKonfigurationen.Ansatznummer)
                : String.Format(ml.ml_string(4633, "{0} [Ansatz-Nr. {1}]"), AnsatzKonfigurationen.Ansatzname, AnsatzKonfigurationen.Ansatznummer));
            string returnValue = base.GetLöschenMessage();
            base.FindForm().Name = formName;

            return returnValue;
        }

        /// <summary>
        /// Does nothing here. Delete calls base.Reset directly.
        /// </summary>
        public override void Reset()
        {
        }

        protected override void DoPrint(Boolean voransicht)
        {
            // Runs the Kostenträger handler first so the combo items are current before
            // IsMissingKostenträger checks them.
            comboBoxKostenträger_SelectedIndexChanged(this, EventArgs.Empty);
            string fehlerMessage = GetFehlerMessage(voransicht);

            if (fehlerMessage == null)
            {
                // Saves before output, so what is printed matches the stored Ansatz.
                OnSpeichern();
                Printing(voransicht);
            }
            else
            {
                CoreFactory.CreateUserCommunicator(base.FindForm()).Stop(ml.ml_string(137, "Ausgabe"), fehlerMessage);
            }
        }


        /// <summary>
        /// EndPrinting runs in finally, so the combos are unlocked again even after an error or a
        /// cancellation.
        /// </summary>
        void Printing(Boolean voransicht)
        {
            BeginPrinting();
            try
            {
                if (IsAnsatzLoaded())
                {
                    PrintAbrechnungsarten(voransicht);
                }
            }
            catch (COMException x)
            {
                // COM failures during output are shown with a hint to repair the Office
                // installation.
                userCommunicator.Error(ml.ml_string(137, "Ausgabe"), "Bitte führen Sie eine Reparatur Ihres Microsoft Office durch oder bitten Sie Ihren Systemadministrator eine Office-Reparatur durchzuführen. Eine Anleitung für eine Office-Reparatur finden Sie auch hier: https://support.office.com/de-de/article/reparieren-einer-office-anwendung-7821d4b6-7c1d-4205-aa0e-a6b40c5bb88b", x);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // A cancelled output ends silently, and only the cleanup runs.
                EndPrinting();
            }
        }

        private void EndPrinting()
        {
            comboboxAuftrag.Enabled = true;
            comboBoxAnsatz.Enabled = true;
            UmsatzsteuerConverter.UseBerechnungsInfo = false;
        }

        /// <summary>
        /// Locks order and Ansatz selection while printing, and switches UmsatzsteuerConverter to
        /// use the calculation info until EndPrinting switches it back.
        /// </summary>
        private void BeginPrinting()
        {
            comboboxAuftrag.Enabled = false;
            comboBoxAnsatz.Enabled = false;
            UmsatzsteuerConverter.UseBerechnungsInfo = true;
        }

        /// <summary>
        /// True when the address is linked with address type 4 to the order itself or, for an order
        /// with an Abschnitt, to its main order.
        /// </summary>
        private bool ExistKostenträgerZumAuftrag(int kostenträgerAdressID, int auftragsID)
        {
            string query = @"
	SELECT 1
	FROM GBAuftragAdresse
	JOIN gbauftrag on GBAuftragAdresse.#Auftrag = gbauftrag.ID
								OR (GBAuftragAdresse.#Auftrag = gbauftrag.#Auftrag#Hauptauftrag AND gbauftrag.Abschnitt IS NOT NULL)
	WHERE #Adresse={0} AND #Adresstyp=4 AND gbauftrag.ID={1}";
            query = String.Format(query, kostenträgerAdressID, auftragsID);

            return GBDB.Instance.CreateCommand(query).ExecuteScalar() != null;
        }

        /// <summary>
        /// Returns null when output may proceed, otherwise the first failing message. The order is:
        /// faulty rows (also shows the bookings), missing Ausgabeart, Kostenträger not linked (only
        /// for invoice output with an address chosen), Postentyp, missing invoice rights, module
        /// mix, and last a missing Kostenträger.
        /// </summary>
        private string GetFehlerMessage(bool voransicht)
        {
            string fehlerMessage = null;

            if (abrechnungsartenListe.DataTable.HasErrors)
            {
                fehlerMessage = ml.ml_string(2083, "In der Übersicht befinden sich noch fehlerhafte Leistungen.");
                ShowBuchungen();
            }
            else if (IsMissingAusgabeart())
                fehlerMessage = GetMeldungMissingAusgabeart();
            else if ((KostenträgerAdressID != -1) && IsRechnungsAusgabe() && !ExistKostenträgerZumAuftrag(KostenträgerAdressID, AuftragsID))
                fehlerMessage = ml.ml_string(4634, "Die angegebene Adresse ist nicht als Kostenträger dem Auftrag oder dem Hauptauftrag zugeordnet.");

            if (fehlerMessage == null)
            {
                // Only reached when no earlier check failed, so an Ausgabe is selected here.
                var rechnungsAusgabe = (comboBoxAusgabe.SelectedValue as RechnungsAusgabe);
                if (rechnungsAusgabe.Rechnungsart != RechnungsArten.Nix
                    && rechnungsAusgabe.Rechnungsart != RechnungsArten.ON_Frankfurt)
                {
                    CheckPostentyp(ref fehlerMessage); //Ist nur bei Schlussrechnungen oder Abschlagsrechnungen relevant.
                    if (fehlerMessage == null)
                    {
                        if (rechnungsAusgabe.Rechnungsart == RechnungsArten.Schlußrechnung
                            || rechnungsAusgabe.Rechnungsart == RechnungsArten.Abschlagsrechnung
                            || rechnungsAusgabe.Rechnungsart == RechnungsArten.Nebenrechnung)
                        {
                            // A preview is allowed even without the right to write invoices.
                            if (GEObüroMain.meineRechte.Keine_Rechnungen && !voransicht)
                            {
                                fehlerMessage = ml.ml_string(4635, "Sie haben keine Berechtigung Rechnungen zu schreiben.");
                            }
                            else if (!GEObüroMain.GBEinstellungen.AllowKombinationInRechnungen)
                            {
                                CheckModulMix(ref fehlerMessage); //Ist nur bei Schlussrechnungen oder Abschlagsrechnungen relevant.
                            }
                        }
                    }
                }
            }
            if (fehlerMessage == null)
            {
                if (IsMissingKostenträger())
                    fehlerMessage = GetMeldungMissingKostenträger();
            }
            return fehlerMessage;
        }

        private bool IsMissingAusgabeart()
        {
            return comboBoxAusgabe.SelectedIndex == -1;
        }

        private bool IsMissingKostenträger()
        {
            return comboBoxKostenträger.Items.Count == 0;
        }

        private string GetMeldungMissingAusgabeart()
        {
            return ml.ml_string(1865, "Bitte wählen Sie eine Ausgabeart aus.");
        }

        private string GetMeldungMissingKostenträger()
        {
            return ml.ml_string(1874, "Es sind keine Kostenträger definiert.");
        }

        /// <summary>
        /// Remembers the first module that is not Standard. A later, different module that is not
        /// Standard sets multiple_modules_found. The error is raised only when an ÖRF module is
        /// also present. Example: Standard, HOAI, ÖRF gives an error; HOAI with LV alone does not.
        /// </summary>
        private void CheckModulMix(ref string fehlerMeldung)
        {
            Boolean ÖRF_gefunden = false;
            Boolean multiple_modules_found = false;
            IAbrechnungsmodul firstModul = null;
            foreach (AbrechnungsartBerechnung berechnung in Berechnungen)
            {
                IAbrechnungsmodul modul = berechnung.GetBuchungsAbrechnungsmodul();
                if (!(modul is StandardAbrechnungsmodul) && !multiple_modules_found && !(firstModul == modul))
                {
                    if (firstModul != null)
                        multiple_modules_found = true;
                    firstModul = modul;
                }

                if (modul is ÖRFModul)
                    ÖRF_gefunden = true;
                // Both flags are final once set, so the loop can stop early.
                if ((multiple_modules_found) && ÖRF_gefunden)
                    break;
            }
            if (ÖRF_gefunden && multiple_modules_found)
                fehlerMeldung = "Es befinden sich unterschiedliche Abrechnungsmodule im Ansatz. Bitte prüfen Sie in der Spalte \"Abrechnungsmodul\", ob Sie unterschiedliche Module kombiniert haben.";
        }

        /// <summary>
        /// Every Kostenordnung calculation must have Postentyp Normal, Info or Gruppe. The first
        /// one with another type sets the message and stops.
        /// </summary>
        private void CheckPostentyp(ref string fehlerMeldung)
        {
            foreach (AbrechnungsartBerechnung berechnung in abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen)
            {
                if ((berechnung is IKostenordnungsBerechnung) && ((berechnung.Posten != Postentyp.Normal)
                    && (berechnung.Posten != Postentyp.Info)
                    && (berechnung.Posten != Postentyp.Gruppe)))
                {
                    fehlerMeldung = ml.ml_string(1992, "Der Postentyp muss bei Kostenordnungspunkten auf Normal stehen, um eine Rechnung schreiben zu können.");
                    break;
                }
            }
        }

        /// <summary>
        /// Only for super users or with the KOMASTER license. Builds one booking per entry in the
        /// booking list and shows them. The tax flag is true for normal or reduced VAT.
        /// </summary>
        private void ShowBuchungen()
        {
            if (GEObüroMain.IsSuperUser || GEObüroMain.LizenzManager.Module.KOMASTER)
            {
                var optionen = new RechnungsOptionen();
                foreach (var item in abrechnungsartenListe.AbrechnungsHelper.BuchungsListe)
                {
                    optionen.AddBuchungErlösKonto(item.Buchungsbetrag,
                        AbrechnungsartBerechnung.GetSteuersatz(item.Umsatzsteuer, UstAbrechnung_),
                        item.Erlöskonto,
                        item.Buchungsart,
                        item.Umsatzsteuer == Umsatzsteuer.Normal || item.Umsatzsteuer == Umsatzsteuer.Verringert,
                        item.Berechnung.ModulKontoId,
                        item.Berechnung);
                }

                ShowBuchungen(optionen.Buchungen);
            }
        }

        /// <summary>
        /// Returning true means the calling save is aborted.
        /// </summary>
        public override bool CheckAll()
        {
            if (!allowSaving)
            {
                this.ErrorMessage(ml.ml_string(4636, "Der Ansatz kann derzeit nicht gespeichert werden."));
                return true; //wenn true, wird Methode von Ableitung ev. abgebrochen
            }


            if (IsAnsatzGesperrt())
            {
                this.ErrorMessage(ml.ml_string(12491, "Der Ansatz ist gesperrt und kann nicht gespeichert werden."));
                return true; //wenn true, wird Methode von Ableitung ev. abgebrochen
            }

            bool returnValue = false;

            // Only after all controls validate is the order ID written into the current row.
            if (validateExtender.ValidateControls().Count == 0)
            {
                (_bm.Current as DataRowView)["#auftrag"] = this.AuftragsID;
            }
            else
            {
                returnValue = true; //wenn true, wird Methode von Ableitung ev. abgebrochen
            }


            // base.CheckAll runs only when no check above has failed yet.
            returnValue = returnValue || base.CheckAll();

            return returnValue;
        }

        /// <summary>
        /// Users with the right to change locked Ansätze can unlock one after confirming. The flag
        /// stays cleared until SetSelect reads it again from AnsatzKonfigurationen.Gesperrt.
        /// </summary>
        private bool IsAnsatzGesperrt()
        {
            if (ansatzGesperrt)
            {
                if (GEObüroMain.meineRechte.AllowToChangeGesperrteAnsätze)
                {
                    if (userCommunicator.Question(ml.ml_string(12492, "Ansatz gesperrt"
), ml.ml_string(12493, "Dieser Ansatz ist gesperrt. Soll dieser trotzdem geändert werden?"
), true))
                    {
                        ansatzGesperrt = false;
                    }
                }
            }

            return ansatzGesperrt;
        }

        private int GetAuftragsIdFrom(int ansatzId)
        {
            string query = $@"
SELECT #Auftrag 
From GBRechnungsdaten
WHERE ID={ansatzId}";
            // An unknown ID yields null, which Convert.ToInt32 turns into 0.
            return Convert.ToInt32(GBDB.Instance.CreateCommand(query).ExecuteScalar());
        }


        /// <summary>
        /// Loads the staff groups with the inside and outside hourly rates of the Stundensatz
        /// linked to the current order.
        /// </summary>
        void InitMitarbeiterGruppen()
        {
            string query = $@"
SELECT GBMitarbeitergruppe.ID,[Kurzname],[Name],[StundensatzInnen],[StundensatzAussen],[Farbe] 
FROM [GBMitarbeitergruppe]
JOIN [GBMitarbeitergruppeStundensatz] ON [GBMitarbeitergruppe].ID=[GBMitarbeitergruppeStundensatz].#Mitarbeitergruppe
JOIN GBAuftrag ON GBAuftrag.#Stundensatz=[GBMitarbeitergruppeStundensatz].#Stundensatz
WHERE GBAuftrag.ID={AuftragsID};
";
            using (var da = GBDB.Instance.CreateDataAdapter(query))
            {
                var ds = new DataSet();
                //Erstelle Mitarbeitergruppentabelle 
                da.Fill(ds);
                // Cleared first, so an order without groups leaves the collection empty rather
                // than stale.
                AnsatzKonfigurationen.MitarbeiterGruppen.Clear();
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        AnsatzKonfigurationen.MitarbeiterGruppen.Add((int)dr["ID"], dr);
                    }
                    // The display is refreshed on both paths, whether or not groups were found.
                    RefreshEigenschaftenAnzeige();
                    return;
                }
            }
            RefreshEigenschaftenAnzeige();
        }


        private void AnsatzkonfigurationCollapseGroups()
        {
            propertyGridControlEigenschaften.CollapseGroups((new string[] { "Filter"
            , "Nebenkosten"
            , "Stunden" }));
        }

        /// <summary>
        /// -100 marks a selection from outside the GEObüro initialisation and is ignored. -1 with
        /// no order chosen leaves nothing to load.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            // Wenn von außerhalb der GEObüro-Initialisierung etwas selektiert wird, steht hier -100
            if ((-100).Equals(e.Id))
                return;

            if ((-1).Equals(e.Id))
            {
                if (IsKeinAuftragAusgewählt())
                {
                    return;
                }
            }

            AnsatzId = GetIDWert(comboBoxAnsatz.SelectedValue);
            RefreshKostatButton();

            RefreshKoStatStatusAnzeige();
            ResetModulOptionen();
            // Loading is skipped while dataUpdate is set, but the new-element check at the end
            // still runs.
            if (!dataUpdate)
            {
                try
                {
                    this.ClearHtmlDesignerWorkaround();
                    WaitController.Show("Ansatz", "Laden...");
                    BeginUpdate();

                    // An empty ElementId means a new Ansatz, with -1.
                    var ansatzId = string.IsNullOrEmpty(e.ElementId) ? -1 : Convert.ToInt32(e.ElementId);

                    // The Artikelstamm selection is captured before loading and restored later,
                    // after InitMitarbeiterGruppen.
                    int[] selectedArtikelstammIds = GetArtikelstammIdsFromSelection();
                    if (ansatzId > -1)
                    {
                        // A chosen Ansatz switches the control to the order it belongs to.
                        this.SetAuftragsId(GetAuftragsIdFrom(ansatzId));
                    }

                    ArtikelstammLoader.Load(ansatzId);

                    comboBoxAusgabe.Requery();
                    comboBoxKostenträger.SelectedValue = null;
                    gesperrt = false;
                    initStage1();
                    // The arguments are rebuilt for the Rechnungsdaten table, keeping the element
                    // ID or -1.
                    e = e.ElementId == null ? new SelectEventArgs("Rechnungsdaten", -1) : new SelectEventArgs("Rechnungsdaten", e.ElementId);

                    RechnungsdatenID = e.ElementId;
                    FillDokumentenTable();
                    // The stage order matters: the base record loads after stage 1, the list loads
                    // after stage 2, and AcceptChanges marks the freshly loaded rows as unchanged
                    // before stage 3.
                    base.SetSelect(e);
                    InitStage2();
                    abrechnungsartenListe.Active = true;
                    abrechnungsartenListe.SetSelect(e);

                    ds.AcceptChanges();
                    InitStage3();
                    AnsatzkonfigurationToNebenkostenSortInfos();
                    WaitController.Caption = "Leistungen";
                    leistungsAuswahlController.Load();
                    leistungBindingSource.DataSource = leistungsAuswahlController.Leistungen;
                    leistungsFavoritenInitializer.Load();

                    var integrationQuery = $@"
SELECT #Konto#Erlöskonto 
FROM GBAuftragsart
join gbauftrag on gbauftrag.#auftragsart=gbauftragsart.id
where gbauftrag.id={AuftragsID}";

                    // The revenue account of the order's type, or null if the query returns none.
                    AuftragsartKontoId = GBDB.Instance.ExecuteScalar<int?>(integrationQuery);
                    // If the Kostenträger combo was adjusted, its extra info is shown; otherwise
                    // the form just takes the element ID.
                    if (AdjustKostenträgerCombobox())
                    {
                        //Setze die Zusatzinformationen
                        SetInfo();
                    }
                    else
                    {
                        ((VELVORA.GEObüro.Windows.Forms.FormDetail)this.FindForm()).ID = e.ElementId;
                    }

                    InitMitarbeiterGruppen();
                    SelectArtikelstammIds(selectedArtikelstammIds);

                    // Module options are initialised only when the configuration has any.
                    if (AnsatzKonfigurationen.ModulOptionen?.Count > 0)
                    {
                        InitAbrechnungsmodulOptions();
                        LoadModulOptionen();
                    }
                    popupContainerEditAddAnsatzvorlagen.Enabled = true;

                }
                catch (Exception ex)
                {
                    // Load errors are shown, and the remaining steps below still run.
                    this.ErrorMessage(ex.Message);
                }
                finally
                {
                    EndUpdate();
                    // Reloaded after every load, which discards any unlock granted earlier.
                    ansatzGesperrt = AnsatzKonfigurationen.Gesperrt;
                    WaitController.Hide();
                }
                // The list is inactive while the VAT choice is applied, then rebuilt once.
                abrechnungsartenListe.Active = false;
                imageComboBoxEditUmsatzsteuer.EditValue = AnsatzKonfigurationen.UstSatzAuswahl;
                AdjustUstAbrechnung();
                abrechnungsartenListe.Active = true;
                abrechnungsartenListe.AbrechnungsHelper.Rebuild();
                
                lastAuftragsID = (int)comboboxAuftrag.SelectedValue;
                GaebImport(false);
                TryEnableGaebExport();
                SetAnsatzDuplizierenButtonEnabled();
                lateDataBindProvider.WriteValues();
                // Property groups are collapsed only when a different Ansatz was loaded, so a
                // reload keeps the user's layout.
                if (lastAnsatzID != AnsatzId)
                {
                    AnsatzkonfigurationCollapseGroups();
                }
                lastAnsatzID = AnsatzId;
                // Column widths are fitted once, the first time bestFit is set.
                if (bestFit == true)
                {
                    bestFit = false;
                    gridViewLeistungen.BestFitColumns();
                }

                if (GEObüroMain.GBEinstellungen.ZuletztGeöffneteRechnungsmoduleWiederherstellen)
                {
                    if (ExistKOBerechnung())
                    {
                        ExpandExistingKOModul();
                    }
                }
            }



            // Adds a new Ansatz when the current element is new and the New command can run.
            // newIsSelected blocks a nested Addnew until the finally resets it.
            if (this.IsCurrentElementNew() && !newIsSelected && ((ICommand)this.FormDetail.NewCommand).CanExecute(-1))
            {
                try
                {
                    newIsSelected = true;
                    Addnew();
                }
                finally
                {
                    newIsSelected = false;
                }
            }
        }

        /// <summary>
        /// Only enables or disables the GAEB buttons.
        /// </summary>
        private void GaebImport(bool enable) => simpleButtonGaebImport.Enabled = enable;
        private void GaebExport(bool enable) => simpleButtonGaebExport.Enabled = enable;
    }
}
