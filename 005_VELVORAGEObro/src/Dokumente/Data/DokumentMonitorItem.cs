using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Dokumente.Data
{
    /// <summary>
    /// Represents one row of the <see cref="DokumentMonitorRepository"/>
    /// </summary>
    public class DokumentMonitorItem : DataRowItem, IDokumentMonitorItem
    {

        #region Properties

        /// <summary>
        /// ID
        /// </summary>
        public int Id => GetValue<int>("ID");

        /// <summary>
        /// #Dokument
        /// </summary>
        public int DokumentId => GetValue<int>("#Dokument");


        /// <summary>
        /// #Benutzer#Bearbeiter
        /// </summary>
        public int BenutzerId => GetValue<int>("#Benutzer#Bearbeiter");

        /// <summary>
        /// Datum
        /// </summary>
        public DateTime Datum => GetValue<DateTime>("Datum");

        /// <summary>
        /// Dateipfad
        /// </summary>
        public string Dateipfad => GetValue<string>("Dateipfad");

        /// <summary>
        /// Überwachung_aktiv
        /// </summary>
        /// <remarks>
        /// Controls if file lock should be enabled ("Dateisperre")
        /// </remarks>
        public bool DateiSperre
        {
            // The database column is "Überwachung_aktiv", while the property is exposed as
            // DateiSperre.
            get => GetValue<bool>("Überwachung_aktiv");
            set
            {
                // Leave unchanged values alone, so the row does not become modified and no change
                // notification is raised.
                if (DateiSperre == value)
                {
                    return;
                }

                // Write to the row before notifying, so bound views that re-read DateiSperre see
                // the new value.
                SetValue("Überwachung_aktiv", value);
                OnPropertyChanged(nameof(DateiSperre));
            }
        }

        /// <summary>
        /// Computer
        /// </summary>
        public string Computer => GetValue<string>("Computer");

        /// <summary>
        /// #Auftrag
        /// </summary>
        public int? AuftragId => GetValue<int?>("#Auftrag");

        /// <summary>
        /// #Adresse
        /// </summary>
        public int? AdressId => GetValue<int?>("#Adresse");

        /// <summary>
        /// #Vorgangsart
        /// </summary>
        public int? VorgangsartId => GetValue<int?>("#Vorgangsart");

        /// <summary>
        /// Korrespondenznr
        /// </summary>
        public string Korrespondenznr => GetValue<string>("Korrespondenznr");

        /// <summary>
        /// Frist
        /// </summary>
        public DateTime? Frist => GetValue<DateTime?>("Frist");

        /// <summary>
        /// Name
        /// </summary>
        public string Name => GetValue<string>("Name");


        #endregion

        #region Constructors

        /// <inheritdoc />
        public DokumentMonitorItem(DataRow row) : base(row)
        {
        }

        #endregion
    }
}
