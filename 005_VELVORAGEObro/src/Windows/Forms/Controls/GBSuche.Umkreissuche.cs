/*
 * Handles the search control's radius search, its report output and the lookup of an order's
 * section ids. A click on the Google button builds an address from Lage, the selected Gemarkung
 * (read through a joined query) and Gemeinde. It then places a draggable search marker on the map
 * control and writes the marker's coordinates into the radius criterion. Later marker moves reach
 * the same criterion through Controller_MarkerChanged, and setGeocode is where every coordinate
 * update ends up. Report output walks the search tab's control tree to list the criteria before
 * the results grid.
 */
using DevExpress.XtraGrid;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.Trafo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;
using System.Windows.Forms;
using NLog;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBSuche : GBControl, IAuftragControl, IExecutor
    {
        public bool CanExecute(string fieldName)
        {
            // "Auftrag" is always executable here; the main form decides every other field name.
            return (fieldName == "Auftrag") ? true : GEObüroMain.gbform.CanExecute(fieldName);
        }

        public void Execute(string tableName, object id)
        {
            GEObüroMain.gbform.Execute(tableName, id);
        }


        public static bool FormInitialisierung = false;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [Serializable]
        public class SerializableAuftragsfilterItem
        {
            public string _name;
            public object _wert;
            public int _typ;

            public SerializableAuftragsfilterItem()
            { }

            /// <summary>
            /// The argument must be an object array of at least three items (string name, value,
            /// boxed int type); any other shape fails on the casts.
            /// </summary>
            public SerializableAuftragsfilterItem(object o)
            {
                object[] werte = (object[])o;

                _name = (string)werte[0];
                _wert = werte[1];
                _typ = (int)werte[2];
            }
        }

        [TypeConverterAttribute(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
        public enum UnterobjektArt
        {
            [ml_Description(437, "Adressen")]
            Adressen,
            [ml_Description(159, "Aufträge")]
            Aufträge
        }

        /// <summary>
        /// The order's id followed by the ids of its sections (the orders with an Abschnitt whose
        /// main order it is), comma separated, e.g. "12,15,16". A given connector runs the query
        /// inside its open transaction; without one GBDB.Instance does.
        /// </summary>
        public static string GetAuftragIdAndAbschnittIDsAsCsv(int auftragId, IDbConnector connector = null)
        {
            var ids = new List<int> { auftragId };
            // GetSubOrders is lazy, so its query only runs when AddRange enumerates it, and the
            // connector must still be open at that point.
            ids.AddRange(GetSubOrders(auftragId, connector ?? GBDB.Instance));
            return string.Join(",", ids);
        }

        private static IEnumerable<int> GetSubOrders(int auftragId, IDbConnector connector)
        {
            // The id is an int, so interpolating it cannot inject text.
            var sql = $@"
select ID
from GBAuftrag
where abschnitt is not null and #Auftrag#Hauptauftrag={auftragId}";

            // The using declarations dispose the reader and command when iteration ends or the
            // caller stops enumerating early.
            using var cmd = connector.CreateCommand(sql);
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                yield return reader.GetInt32(0);
            }
        }

        private void ReportGenerator_WriteContent(object sender, VELVORA.Core.EventArgs<ReportWriter> e)
        {
            ReportWriter rp = e.Value;

            // Criteria and processing state are only written while the results tab is selected;
            // the results grid is written in every case.
            if (tabSuche.SelectedTabPage == tabErgebnis)
            {
                rp.WriteSubTitel(ml.ml_string(486, "Suchkriterien"));
                rp.OpenTag("table");
                WriteSuchkriterien(tabSuche, rp);
                rp.CloseTag();

                // The processing-state grid is only added for order searches that actually
                // returned processing rows.
                if (suchObjekt.Name == "Auftrag" && gridViewBearbeitungsstand.RowCount > 0)
                {
                    rp.WriteSubTitel(ml.ml_string(1001, "Bearbeitungsstand"));
                    rp.Write(gridControlBearbeitungsstand, false);
                    rp.Write("\n");
                }
            }

            rp.Write(gridControlErgebnisse, false);
        }

        private void WriteSuchkriterien(Control c, ReportWriter rp)
        {
            // The results tab is skipped so that its grids are not reported as criteria.
            if (c == tabErgebnis) return;

            foreach (Control child in c.Controls)
            {
                // Skipping these also skips their children, because the recursion below is never
                // reached for them.
                if (child is GBBasisListe || child is GridControl) continue;

                rp.WritePaar(child, true);
                if (child.Controls.Count > 0) WriteSuchkriterien(child, rp);
            }
        }

        private void Auftrag_googleButton_Click(object sender, EventArgs e)
        {
            this.Auftrag_Umkreissuche.Toleranz.Focus();
            object lage = this.Auftrag_Lage.Text;
            // Anything that is not a string, including null, gives an empty address to start from.
            string strAddress = (lage is string) ? (string)lage : string.Empty;

            // A comma is taken to mean the address already has a place part, so the Gemarkung is
            // only looked up when there is none.
            if (this.Auftrag_Gemarkung.SelectedValue != null && !strAddress.Contains(","))
            {
                // With a null Lage, the Gemarkung name comes back as the first column; otherwise
                // an empty literal is selected so that only the municipality is appended.
                string gemAttr = lage == null ? "GBGemarkung.Name" : "''";
                string strGemarkung =
                      "select " + gemAttr + ",GBGemarkungsGemeinde.Name"
                      + " from GBGemarkung join GBGemarkungsLinks on GBGemarkung.ID=GBGemarkungsLinks.#Gemarkung"
                          + " join GBGemarkungsGemeinde on GBGemarkungsGemeinde.ID=GBGemarkungsLinks.#GemarkungsGemeinde"
                      + " where GBGemarkung.ID=?";
                var command = GBDB.Instance.CreateCommand(strGemarkung);
                var parameter = command.CreateParameter();
                parameter.Value = this.Auftrag_Gemarkung.SelectedValue.ToString();
                command.Parameters.Add(parameter);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        strAddress += reader[0] as string;
                        string gemeindeName = reader[1] as string;
                        if (!string.IsNullOrEmpty(gemeindeName)) strAddress += ", " + gemeindeName;
                    }
                }
            }

            if (this.Auftrag_Gemeinde.Text.Length > 0)
            {
                // For example, "Hauptstr. 5" becomes "Hauptstr. 5, " followed by the Gemeinde
                // text, while an empty address becomes ", " followed by that text.
                if (strAddress.Length == 0 || !strAddress.Contains(","))
                {
                    strAddress += ", " + this.Auftrag_Gemeinde.Text;
                }
            }

            GBVisualisieren visualisieren = GEObüroMain.gbform.GetVisualisierungControl();
            // Without a map control, the address built above is discarded.
            if (visualisieren == null) return;

            visualisieren.VisualisierenController.ResetMap();
            string toolTip = ml.ml_string(4812, "Klicken und ziehen Sie diesen Marker um den\nMittelpunk für die Umkreissuche zu bestimmen.");
            Koordinaten koordinaten;
            visualisieren.VisualisierenController.AddSuchMarker(strAddress, toolTip, out koordinaten);

            // The radius criterion is only replaced when the marker call returns coordinates.
            if (koordinaten != null) setGeocode(koordinaten);

            visualisieren.VisualisierenController.Load(true);
            // Removing the handler before adding it keeps a single subscription across repeated
            // clicks, so each marker move sets the geocode only once.
            visualisieren.VisualisierenController.MarkerPositionChanged -= new EventHandler<MarkerEventArgs>(Controller_MarkerChanged);
            visualisieren.VisualisierenController.MarkerPositionChanged += new EventHandler<MarkerEventArgs>(Controller_MarkerChanged);
        }

        void Controller_MarkerChanged(object sender, MarkerEventArgs e)
        {
            setGeocode(e.Koordinaten);
        }

        void setGeocode(Koordinaten koords)
        {
            // Replaces any previous radius with the new centre and the default radius from the
            // settings. Lage and Gemeinde are cleared so that the point alone defines the
            // location.
            this.Auftrag_Umkreissuche.Umkreis = new UmkreisObjekt(koords.x, koords.y, GEObüroMain.GBEinstellungen.DefaultUmkreisSuche);
            this.Auftrag_Lage.Text = null;
            this.Auftrag_Gemeinde.Text = null;
        }

        public void SetUmkreissucheKoordinaten(Koordinaten koords)
        {
            UserCommunicator uc = new UserCommunicator(null);

            // Other searches clear the tab without asking. For "Auftrag", cancel (null) leaves
            // everything unchanged, "no" keeps the criteria but still sets the centre, and "yes"
            // clears the criteria first.
            bool? result = controller.CurrentSuchName != "Auftrag"
                // we dont want to ask for confirmation if the sucht is not for "Auftrag"
                ? true
                : uc.QuestionCancel("Umkreissuche", "Sollen diese Sucheinstellungen verworfen werden?", false);

            if (result.HasValue)
            {
                if (result.Value) this.clearControl(this.tabSuche);
                setGeocode(koords);
            }
        }

        public bool ExecuteOnDoubleClick => GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick;
    }
}
