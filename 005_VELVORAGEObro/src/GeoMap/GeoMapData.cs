/*
 * Gets the map's data from the repository and converts coordinates between the job data's
 * configured system and epsg:4326, which the map uses. Outside design mode, the constructor builds
 * the ProjectionConversion once from the settings. Trafo and ReTrafo use it in both directions, or
 * pass values through unchanged when none was built. SavePosition writes a map point back into a
 * row's coordinate columns through ReTrafo.
 */
using GMap.NET;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ML;
using VELVORA.Trafo;
using System;
using System.Data;
using System.IO;

namespace VELVORA.GEObüro.GeoMap
{
    public class GeoMapData : IGeoMapData
    {
        /// <summary>
        /// This is the target of every conversion; when the job data already use it, no conversion
        /// object is created.
        /// </summary>
        public static readonly string GoogleSystem = "epsg:4326";

        private readonly IGEObüroEinstellungen einstellungen;
        private readonly IGeoMapDatenRepository repository;
        private readonly string summenSpaltenName;
        /// <summary>
        /// This stays null in design mode or when the job data system equals GoogleSystem, and
        /// Trafo and ReTrafo then return the input unchanged.
        /// </summary>
        private ProjectionConversion trafo;

        public GeoMapData(IGeoMapDatenRepository repository, string summenSpaltenName, IGEObüroEinstellungen einstellungen)
        {
            this.einstellungen = einstellungen;
            this.summenSpaltenName = summenSpaltenName;
            this.repository = repository;
            if (System.Windows.Forms.Designer.DesignMode)
                return;
            // Throws ApplicationException when the settings lack a coordinate system or an
            // existing definitions directory, so construction fails in that case.
            InitTrafo();
        }

        #region IGeoMapData Members

        public string GetAuftragsBezeichnung(string lage, int auftragsID)
        {
            var ort = GetOrt(lage, auftragsID);
            if (ort != null)
            {
                // Example: lage "A" with place "B" gives "A, B", an empty lage gives just "B", and
                // a null place leaves lage as it was.
                if (lage.Length > 0)//echte Lage
                    lage += ", ";// ergänze Ort

                lage += ort;
            }
            return lage;
        }

        public string GetAuftragNameFrom(int auftragsId)
        {
            return repository.GetNameFrom((auftragsId));
        }

        public string GetOrt(string lage, int auftragsID)
        {
            // Lookup is skipped only when both are empty or zero; a nonempty lage with ID 0 still
            // queries the repository.
            if (lage.Length == 0 && auftragsID == 0)
                return null;

            return repository.GetOrtFrom(auftragsID);
        }

        public DataRow GetSummenDataRow(object o)
        {
            var row = o is DataRowView ? ((DataRowView)o).Row : o as DataRow;
            // A row whose sum column holds boolean true yields null; DBNull or false keeps the
            // row, and an object that is neither DataRow nor DataRowView yields null.
            if (row != null && row.Table.Columns.Contains(summenSpaltenName) && (true).Equals((row[summenSpaltenName])))
                row = null;
            return row;
        }

        public string GetBüroAdresseLage()
        {
            return repository.GetLageFromBüroAdresse();
        }

        public void SavePosition(PointLatLng position, DataRow r, string rechtswertColumnName, string hochwertColumnName)
        {
            // Existing coordinates are never overwritten: the point is written only when either
            // value is missing and the Rechtswert column is writable.
            if (r.IsNull(rechtswertColumnName) || r.IsNull(hochwertColumnName))
            {
                if (!r.Table.Columns[rechtswertColumnName].ReadOnly)
                {
                    var koords = ReTrafo(position);
                    r[rechtswertColumnName] = koords.x;
                    r[hochwertColumnName] = koords.y;
                }
            }
        }
        #endregion
        private void InitTrafo()
        {
            //Test, ob Einstellungen vorhanden sind
            string auftragsdatenSystem = einstellungen.KoordinatensystemDerAuftragsdaten.Name;
            if (string.IsNullOrEmpty(auftragsdatenSystem))
                throw new ApplicationException(ml.ml_string(2573, "Bitte definieren Sie in den GEObüro-Einstellungen (unter Auftrag) das zu verwendende Koordinatensystem"));

            if (auftragsdatenSystem != GoogleSystem)
            {
                string trafoPfad = einstellungen.TrafoPfad;
                if (string.IsNullOrEmpty(trafoPfad) || !Directory.Exists(trafoPfad))
                    throw new ApplicationException(ml.ml_string(2574, "Bitte definieren Sie in den GEObüro-Einstellungen (unter Auftrag) das Verzeichnis, welches die Koordinatensystemdefinitionen enthält."));
                try
                {
                    this.trafo = new ProjectionConversion(trafoPfad, auftragsdatenSystem, GoogleSystem);
                }
                catch (System.Exception ex)
                {
                    // Any failure while building the conversion is rethrown as
                    // ApplicationException, keeping its message and the original as inner
                    // exception.
                    throw new ApplicationException(ex.Message, ex);
                }
            }
        }

        public PointLatLng Trafo(double rechts, double hoch)
        {
            Koordinaten koords = new Koordinaten() { x = rechts, y = hoch, z = 0 };
            this.trafo?.Trafo(koords);
            // After conversion x holds longitude and y latitude, which is why they are swapped
            // into PointLatLng.
            return new PointLatLng(koords.y, koords.x);
        }

        public Koordinaten ReTrafo(PointLatLng point)
        {
            Koordinaten koords = new Koordinaten();
            // Latitude goes to y and longitude to x to mirror Trafo, and the converted values are
            // read back from koords.
            koords.y = point.Lat;
            koords.x = point.Lng;
            koords.z = 0;
            this.trafo?.ReTrafo(koords);
            return koords;
        }
    }
}
