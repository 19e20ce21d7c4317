/*
 * Wraps one full print-list row, as selected by DrucklisteQuery, in typed properties. Column
 * attributes name the database column behind properties whose names differ from it. Status and
 * DruckartId are the writable properties: both skip unchanged values and raise change
 * notifications. A shared DrucklisteItemErrorInfo supplies validation texts and calls back into
 * IsMeldungColumn and IsDruckStatusZurückgestellt.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;

namespace VELVORA.GEObüro.DAL.Drucken
{
    public class DrucklisteItem : DataRowItem, IDrucklisteItem
    {
        /// <summary>
        /// One converter and one error-info instance are shared by all items.
        /// </summary>
        private static readonly DruckStatusConverter druckStatusConverter = new DruckStatusConverter();
        private static readonly DrucklisteItemErrorInfo drucklisteItemErrorInfo = new DrucklisteItemErrorInfo();

        public int DrucklisteId => GetValue<int>("ID");
        [Column("#Benutzer")]
        public int BenutzerId => GetValue<int>("#Benutzer");
        public DruckStatus Status
        {
            get
            {
                // drucken is read as a nullable bool because null is a state of its own, which the
                // converter turns into a DruckStatus.
                var value = GetValue<bool?>("drucken");
                return druckStatusConverter.ConvertToDruckStatus(value);
            }
            set
            {
                if (Status == value) return;
                // The status is converted back so that the column keeps holding a bool or null
                // value.
                var convertedValue = druckStatusConverter.ConvertToBool(value);
                SetValue("drucken", convertedValue);
                OnPropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// Derived in the query from whether a GBDokumentMonitor row exists, so it is read-only.
        /// </summary>
        public bool InBearbeitung => GetValue<bool>("In_Bearbeitung");

        [Column("#Benutzer#Bearbeiter")]
        public int? BenutzerBearbeiterId => GetValue<int?>("#Benutzer#Bearbeiter");
        public string Meldung => GetValue<string>("DruckMeldung");

        [Column("#Druckart")]
        public int DruckartId
        {
            get => GetValue<int>("#Druckart");
            set
            {
                if (DruckartId == value) return;
                SetValue("#Druckart", value);
                OnPropertyChanged(nameof(DruckartId));
            }
        }

        [Column("#Dokument")]
        public int DokumentId => GetValue<int>("#Dokument");
        
        [Column("#Vorgangsart")]
        public int? VorgangsartId => GetValue<int?>("#Vorgangsart");
        public DateTime? DokumentErzeugt => GetValue<DateTime?>("Dokument_erzeugt");
        public DateTime Datum => GetValue<DateTime>("Datum");

        [Column("#Auftrag")]
        public int? AuftragId => GetValue<int?>("#Auftrag");

        [Column("#Adresse")]
        public int? AdressId => GetValue<int?>("#Adresse");

        public bool Dokumentablage => GetValue<bool>("Dokumentablage");

        /// <summary>
        /// This is DruckHost under the alias used by DrucklisteQuery.
        /// </summary>
        public string Ausführender_Computer => GetValue<string>("Ausführender_Computer");

        public DateTime? DruckauftragÜbergeben => GetValue<DateTime?>("Druckauftrag_übergeben");

        [Column("#Benutzer#Übergeben_von")]
        public int? ÜbergebenVonBenutzerId => GetValue<int?>("#Benutzer#Übergeben_von");

        public DrucklisteItem(DataRow row) : base(row)
        {
            // Attaches the shared validator that produces the row and column error texts.
            DataErrorInfo = drucklisteItemErrorInfo;
        }

        public bool IsMeldungColumn(string columnName)
        {
            // The comparison is with the property name "Meldung", not the column name
            // "DruckMeldung".
            return columnName == nameof(Meldung);
        }

        public bool IsDruckStatusZurückgestellt()
        {
            return Status == DruckStatus.Zurückgestellt;
        }
    }
}
