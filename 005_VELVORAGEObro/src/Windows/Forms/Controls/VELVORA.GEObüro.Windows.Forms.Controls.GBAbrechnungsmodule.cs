/*
 * Part of the Abrechnungsmodule control that brings GEOgraf survey data into the current
 * Abrechnung and forwards menu clicks to the matching Ansatz actions. When its popup opens,
 * GEOgraf XML from the files returned by GetGbuFiles is read into a checked list, and the checked
 * items are split into one list per survey type before Berechnungen are added. ImportGeograf
 * selects an order, starts a new entry and builds Berechnungen from one file. A nested settings
 * class holds persisted layout and default values, and a nested object sums amounts from the
 * current Berechnungen for text symbols.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Forms.Settings;
using Path = System.IO.Path;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Word;
using WordXP = Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using DevExpress.XtraBars;
using System.Security.Cryptography;
using DevExpress.XtraBars.Docking;
using System.Xml.Schema;
using DevExpress.XtraGrid.Columns;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEOgraf.Data;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator,
        VELVORA.GEObüro.Abrechnungsmodule.Forms.IAddBerechnung, IKoStatParameter, IXRechnungParameter
    {
        /// <summary>
        /// Settings persisted for this control; every member defaults to null, so settings that
        /// were never saved come back empty and not as collections.
        /// </summary>
        [Serializable]
        public class AbrechnungsmoduleSettings : BaseSettings
        {
            [DefaultValue(null)]
            public Dictionary<string, object> AnsatzDefaultValues { get; set; }

            [DefaultValue(null)]
            public ArrayList ExpandedItems { get; set; }

            /// <summary>
            /// Layouteinstellungen der DockPanels im Abrechnungsmodule.
            /// </summary>
            [DefaultValue(null)]
            public String DockPanelSettings;

            public int? LabelFavoritId { get; set; }

            public string LeistungsFavoritenGridControl { get; set; }

            public string NebenkostenGridControl { get; set; }

            public string StundenGridControl { get; set; }
        }

        private void buttonGEOgrafObjekteEinfügen_Click(object sender, EventArgs e)
        {
            ((sender as System.Windows.Forms.Control).Parent.Parent as PopupContainerControl).OwnerEdit.ClosePopup();
            this.AddGEOgrafVermessungenToÜbersicht();
        }

        private void popupContainerEditGEOgraf_QueryPopUp(object sender, CancelEventArgs e)
        {
            // Rebuilds the list each time the popup opens, so files are reread and earlier check
            // marks are lost whenever files are found.
            this.FillGEOgrafCheckListBox();
        }

        private void FillGEOgrafVermessungenIntoCheckedListBox(BaseLeistung[] flurstücksVermessungen)
        {
            // A category array may be null; it then adds no items.
            if (flurstücksVermessungen != null)
            {
                foreach (BaseLeistung flurstücksVermessung in flurstücksVermessungen)
                {
                    // The item keeps the BaseLeistung itself as its value, which
                    // CheckedVermessungenToLists later reads back by runtime type.
                    string text = flurstücksVermessung.Beschreibung;
                    CheckedListBoxItem item = new CheckedListBoxItem(flurstücksVermessung, text);
                    this.checkedListBoxControlGEOgrafObjekte.Items.Add(item);
                }
            }
        }

        private IPositionsGeneratorFactory GetGeneratorFactory(string kurzName)
        {
            // Picks the first Abrechnungsmodul whose Kurzname equals the given text; it yields
            // null if none matches or if the match does not implement IPositionsGeneratorFactory.
            var factory = this.abrechnungsartenListe.AbrechnungsHelper.DBAbrechnungsmodule.Where(modul => modul.Kurzname == kurzName).FirstOrDefault();
            return factory as IPositionsGeneratorFactory;
        }

        private void CheckedVermessungenToLists(List<Zerlegung> zerlegungsList, List<Grenzfeststellung> grenzfeststellungList, List<Gebäudeaufnahme> gebäudeaufnahmeList, List<Umlegung> umlegungsList, List<LanggestreckteAnlage> langgestreckteAnlageList)
        {
            // Sorts each checked item into the list for its runtime type; values that match none
            // of the five types are ignored.
            foreach (CheckedListBoxItem item in checkedListBoxControlGEOgrafObjekte.CheckedItems)
            {
                if (item.Value is Zerlegung)
                {
                    zerlegungsList.Add((Zerlegung)item.Value);
                }
                else if (item.Value is Grenzfeststellung)
                {
                    grenzfeststellungList.Add((Grenzfeststellung)item.Value);
                }
                else if (item.Value is Gebäudeaufnahme)
                {
                    gebäudeaufnahmeList.Add((Gebäudeaufnahme)item.Value);
                }
                else if (item.Value is Umlegung)
                {
                    umlegungsList.Add((Umlegung)item.Value);
                }
                else if (item.Value is LanggestreckteAnlage)
                {
                    langgestreckteAnlageList.Add((LanggestreckteAnlage)item.Value);
                }
            }
        }


        private List<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung> GenerateAbrechnungsarten(List<Zerlegung> zerlegungsList, List<Grenzfeststellung> grenzfeststellungList, List<Gebäudeaufnahme> gebäudeaufnahmeList, List<Umlegung> umlegungsList, List<LanggestreckteAnlage> langgestreckteAnlageList)
        {
            return new List<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung>();
        }

        private void AddGEOgrafVermessungenToÜbersicht()
        {
            // Each list is filled by CheckedVermessungenToLists and then passed on as a group.
            List<Zerlegung> zerlegungsList = new List<Zerlegung>();
            List<Grenzfeststellung> grenzfeststellungList = new List<Grenzfeststellung>();
            List<Gebäudeaufnahme> gebäudeaufnahmeList = new List<Gebäudeaufnahme>();
            List<Umlegung> umlegungsList = new List<Umlegung>();
            List<LanggestreckteAnlage> langgestreckteAnlageList = new List<LanggestreckteAnlage>();
            CheckedVermessungenToLists(zerlegungsList, grenzfeststellungList, gebäudeaufnahmeList, umlegungsList, langgestreckteAnlageList);
            var abrechnungsartenList = this.GenerateAbrechnungsarten(zerlegungsList, grenzfeststellungList, gebäudeaufnahmeList, umlegungsList, langgestreckteAnlageList);
            this.abrechnungsartenListe.AddAbrechnungsartBerechnungen(abrechnungsartenList.ToArray());
        }

        private List<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung> GetListAbrechnungsarten(GEOgrafDaten daten, IPositionsGenerator
            generator)
        {
            // The result keeps this order: Gebäudeaufnahmen, Grenzfeststellungen, langgestreckte
            // Anlagen, Umlegungen and then Zerlegungen, whatever order they appear in the file.
            var abrechnungsartenList = new List<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung>();
            abrechnungsartenList.AddRange(generator.CreateGebäudevermessungen(daten.Gebaeudeaufnahmen));
            abrechnungsartenList.AddRange(generator.CreateGrenzfeststellungen(daten.Grenzfeststellungen));
            abrechnungsartenList.AddRange(generator.CreateLanggestreckteAnlagen(daten.LanggestreckteAnlagen));
            abrechnungsartenList.AddRange(generator.CreateUmlegung(daten.Umlegungen));
            abrechnungsartenList.AddRange(generator.CreateZerlegungen(daten.Zerlegungen));
            return abrechnungsartenList;
        }

        public void ImportGeograf(int auftragId, string filePath)
        {
            // The order is selected before Addnew, so the new entry is created under the given
            // order.
            this.comboboxAuftrag.SelectedValue = auftragId;
            this.Addnew();
            // Only one file is read, so only the first parsed data set is used.
            var daten = ReadGeografXml(new string[] { System.IO.File.ReadAllText(filePath) });
            var ersteDaten = daten[0];
            // The GEOgraf Kostenordnung value is matched against the Kurzname of the
            // Abrechnungsmodule, for example a module with Kurzname equal to
            // ersteDaten.KOBundesland.
            var factory = GetGeneratorFactory(ersteDaten.KOBundesland);
            if (factory != null)
            {
                var generator = factory.CreatePositionsGenerator();
                var abrechnungsartenList = GetListAbrechnungsarten(daten[0], generator);
                this.abrechnungsartenListe.AddAbrechnungsartBerechnungen(abrechnungsartenList.ToArray());
            }
            else
            {
                // If no module matches, the new entry stays without imported positions and the
                // user sees the Kostenordnung name in the message.
                ShowErrorMessage(this, string.Format(VELVORA.GEObüro.ML.ml.ml_string(4652, "Daten können nicht importiert werden. Die Kostenordnung '{0}' wird derzeit nicht unterstützt."), ersteDaten.KOBundesland));
            }
        }

        private IEnumerable<GEOgrafDaten> GetGEOgrafDaten()
        {
            // Stays null when GetGbuFiles returns no files, which callers treat as having no data
            // at all.
            GEOgrafDaten[] geografDaten = null;
            var files = GetGbuFiles();
            if (files.Length != 0)
            {
                // Each file is read whole as text, and all texts are handed to the reader in one
                // call.
                string[] xmlDaten = files.Select(file => System.IO.File.ReadAllText(file)).ToArray();
                geografDaten = ReadGeografXml(xmlDaten);
            }
            return geografDaten;
        }

        private GEOgrafDaten[] ReadGeografXml(string[] xmlDaten)
        {
            return new GEOgraf.IO.GEOgrafXmlReader().ReadGEOgrafDaten(xmlDaten);
        }

        private void FillGEOgrafCheckListBox()
        {
            var geografDaten = GetGEOgrafDaten();
            // With no files the list is neither cleared nor refilled, so the items shown last stay
            // visible.
            if (geografDaten != null)
            {
                // BeginUpdate and EndUpdate enclose the clear and all additions, so the list
                // redraws once and not for each item.
                this.checkedListBoxControlGEOgrafObjekte.BeginUpdate();
                this.checkedListBoxControlGEOgrafObjekte.Items.Clear();
                foreach (var daten in geografDaten)
                {
                    //vermessungen
                    var vermessungenList = daten.Zerlegungen;
                    FillGEOgrafVermessungenIntoCheckedListBox(vermessungenList);
                    //gebäudeaufnahme
                    vermessungenList = daten.Gebaeudeaufnahmen;
                    this.FillGEOgrafVermessungenIntoCheckedListBox(vermessungenList);
                    //grenzfeststellung
                    vermessungenList = daten.Grenzfeststellungen;
                    this.FillGEOgrafVermessungenIntoCheckedListBox(vermessungenList);
                    //umlegung
                    vermessungenList = daten.Umlegungen;
                    this.FillGEOgrafVermessungenIntoCheckedListBox(vermessungenList);
                    //langgestreckte Anlage
                    vermessungenList = daten.LanggestreckteAnlagen;
                    this.FillGEOgrafVermessungenIntoCheckedListBox(vermessungenList);
                }
                this.checkedListBoxControlGEOgrafObjekte.EndUpdate();
            }
        }


        public class AbrechnungsObjekt : Objekt
        {
            /// <summary>
            /// Marker text that the rechnungstabelle symbol returns in place of a computed table.
            /// </summary>
            public const string STR_Rechnungstabelle = "[#Rechnungstabelle#]";
            private GBAbrechnungsmodule control;

            protected override string select
            {
                get { return ""; }
            }

            protected override string tablename
            {
                get
                {
                    return "";
                }
            }

            /// <summary>
            /// Maps each symbol name to the method that produces its text; a new array is built on
            /// every read.
            /// </summary>
            protected override ObjektSymbol[] Symbole
            {
                get
                {
                    return new ObjektSymbol[]
                    {
                     new ObjektSymbol("nutzungsrechtinfo", new ResultFunktion(this.NutzungsRechtInfo)),
                     new ObjektSymbol("unterlageninfo",new ResultFunktion(this.UnterlagenInfo)),
                     new ObjektSymbol("rechnungstabelle",new ResultFunktion(this.Rechnungstabelle)),
                    };
                }
            }

            public string Rechnungstabelle(ObjektSymbol s)
            {
                return STR_Rechnungstabelle;
            }

            public AbrechnungsObjekt(GBAbrechnungsmodule control)
            {
                this.control = control;
            }

            public string NutzungsRechtInfo(ObjektSymbol s)
            {
                // Adds the NutzungsRechtInfoBetrag of every current Berechnung that implements
                // INutzungsRechtInfo; if there is none the result is 0 as currency text in the
                // current culture.
                decimal nutzungsrechtbetrag = 0;
                foreach (VELVORA.GEObüro.Abrechnungsmodule.Base.Abrechnungsart art in control.abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen)
                {
                    if (art is INutzungsRechtInfo)
                        nutzungsrechtbetrag += (art as INutzungsRechtInfo).NutzungsRechtInfoBetrag;
                }
                return nutzungsrechtbetrag.ToString("C");
            }

            public string UnterlagenInfo(ObjektSymbol s)
            {
                decimal unterlagenbetrag = 0;
                // Tracks the Berechnungen already counted, so an entry that appears twice in
                // CurrentBerechnungen adds its amount once: the same art listed twice with 50
                // gives 50 and not 100.
                List<Abrechnungsart> arts = new List<Abrechnungsart>();
                foreach (VELVORA.GEObüro.Abrechnungsmodule.Base.Abrechnungsart art in control.abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen)
                {
                    if (art is IUnterlagenInfo && !arts.Contains(art))
                    {
                        unterlagenbetrag += (art as IUnterlagenInfo).UnterlagenInfoBetrag;
                        arts.Add(art);
                    }
                }
                // Formatted with "C", so the currency symbol and separators follow the current
                // culture.
                return unterlagenbetrag.ToString("C");
            }
            public string Rechnungsart(ObjektSymbol s)
            {
                return "";
            }
        }


        private IUserCommunicator GetUserCommunicator()
        {
            return new UserCommunicator(this);
        }

        private void ArtikelstammÖffnen(int id)
        {
            OpenArtikelstamm(id);
        }

        private void DataSource_CurrentAbrechnungsmodulChanged(object sender, CancelEventArgs e)
        {
            // Both flags are recomputed on every module change, so they describe the newly
            // selected module.
            IsÖrf = ExistKOBerechnung();
            ÖrfModul = GetÖRFModul();
        }

        private void BaseAnsatzSaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SaveAnsatzToFile();
        }

        private void LoadFromToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadAnsatzFromFile();
        }

        private void ImportGaebToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ImportGaeb();
        }

        private void ExportToGaeblikeXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ExportGaeb();
        }

        private void DuplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DuplicateAnsatz();
        }

        private void PositionenUpdatenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.VerifyAnsatz();
        }

        private void AllePositionenUpdatenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.VerifyAlleAnsatzDaten();
        }

        private void CollapseExpandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AnsatzDialogeÖffnenUndSchließen();
        }

        private void baseAnsatzEditCssToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditCssFile();
        }

        private void RefreshDetailAusgabeKomplett()
        {
            // Passes true, the full refresh variant of RefreshDetailAusgabe.
            RefreshDetailAusgabe(true);
        }

        private string GetNullText(string fieldName)
        {
            // Yields null when no XRechnung configuration is loaded.
            return xrechnungKonfigration?.GetNullTextForFieldName(fieldName);
        }

        private void ExecuteForFieldName(string fieldName)
        {
            // Does nothing without an XRechnung configuration; otherwise it passes the current
            // order and Kostenträger address IDs along with the field name.
            xrechnungKonfigration?.ExecuteForFieldName(fieldName, this.AuftragsID, this.KostenträgerAdressID);
        }
    }
}
