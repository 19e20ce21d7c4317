/*
 * Moves the artikel of one Rechnungsmodul to and from XML files. Both directions first point the
 * shared ArtikelstammCondition at the module and load the conflict-resolving repository, so the
 * repository holds that module's artikel. Export writes the repository's exporting table together
 * with its schema. Import reads a table from XML, adds one new artikel per row and saves. Import
 * reports success, cancellation, an unsuitable file or any other error to the user instead of
 * throwing.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Conditions;
using VELVORA.GEObüro.Artikelstamm.Konflikte;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.ML;
using System;
using System.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
	/// <summary>
	/// Verwaltung für Import/Export von Leistungsverzeichnissen
	/// </summary>
    public class LeistungsverzeichnisManager
    {
        /// <summary>
        /// Shared with the repository built in the constructor; SetRechnungsmodul on it decides
        /// which artikel Load fetches.
        /// </summary>
        private readonly ArtikelstammCondition artikelstammCondition;
        private readonly ConflictResolvingArtikelstammRepository artikelstammRepository;
        private readonly IUserCommunicator communicator;
        private readonly IDbConnector connector;
        private readonly RechnungsmoduleRepository rechnungsmoduleRepository;

        public LeistungsverzeichnisManager(IDbConnector connector, IUserCommunicator communicator, IArtikelKonfliktCommunicator artikelKonfliktCommunicator, AbrechnungsmodulManager abrechnungsmodulManager, IComponentContext context)
        {
            this.connector = connector;
            this.communicator = communicator;
            rechnungsmoduleRepository = new RechnungsmoduleRepository(connector, abrechnungsmodulManager);
            artikelstammCondition = new ArtikelstammCondition();
            // The repository gets the same condition and module repository instances created just
            // above.
            artikelstammRepository = new ConflictResolvingArtikelstammRepository(connector, artikelstammCondition, artikelKonfliktCommunicator, rechnungsmoduleRepository, context);
        }

        public void Export(IRechnungsmodul modul, string outputFilePath)
        {
            DataTable dataTable = GetLeistungsverzeichnisData(modul);
            // WriteSchema stores the column definitions alongside the rows in the same file.
            dataTable.WriteXml(outputFilePath, XmlWriteMode.WriteSchema);
            communicator.Info(ml.ml_string(1436, "Leistungsverzeichnis exportieren"), string.Format(ml.ml_string(5028, "Das Leistungsverzeichnis \"{0}\" wurde erfolgreich in {1} exportiert."), modul.Name, outputFilePath));
        }

        public void Import(string xmlFilePath, IRechnungsmodul modul)
        {
            try
            {
                // Condition and Load come first, so the repository holds this module's artikel
                // before new ones are attached.
                artikelstammCondition.SetRechnungsmodul(modul.Id, modul.Name, modul.KlassenName);
                artikelstammRepository.Load();

                DataTable leistungsverzeichnis = GetLeistungsverzeichnis(xmlFilePath);

                // The Kurzname constraint is off while the rows are added and saved, and is
                // switched back on only after Save returns.
                artikelstammRepository.SetKurznameConstraint(false);

                UpdateArtikels(leistungsverzeichnis, modul);

                artikelstammRepository.Save();
                artikelstammRepository.SetKurznameConstraint(true);
                communicator.Info(ml.ml_string(1437, "Leistungsverzeichnis importieren"), string.Format(ml.ml_string(5029, "Die Datei \"{0}\" wurde erfolgreich in das Leistungsverzeichnis \"{1}\" importiert."), xmlFilePath, modul.Name));
            }
            catch (NotSupportedException)
            {
                communicator.Info(ml.ml_string(1437, "Leistungsverzeichnis importieren"), ml.ml_string(5030, "Die Datei konnte nicht importiert werden, da es sich nicht um eine Leistungsverzeichnis-XML handelt."));
            }
            catch (OperationCanceledException)
            {
                communicator.Info(ml.ml_string(1437, "Leistungsverzeichnis importieren"), ml.ml_string(5031, "Der Import wurde abgebrochen."));
            }
            catch (Exception ex)
            {
                communicator.Info(ml.ml_string(1437, "Leistungsverzeichnis importieren"), string.Format(ml.ml_string(5032, "Beim Leistungsverzeichnis-Import trat ein Fehler auf:\n\n{0}"), ex.Message));
            }
        }

        /// <summary>
        /// Copies only the listed fields from a row-built Artikel onto a fresh repository artikel.
        /// The module Id, name and class name come from the target module, not from the file.
        /// </summary>
        private void CreateNewArtikel(DataRow row, IRechnungsmodul modul)
        {
            var artikel = new Artikel(row);

            IArtikel newArtikel = artikelstammRepository.CreateNew();

            newArtikel.Änderungsdatum = artikel.Änderungsdatum;
            newArtikel.Benutzeränderung = artikel.Benutzeränderung;
            newArtikel.Einheit = artikel.Einheit;
			newArtikel.Einkaufspreis = artikel.Einkaufspreis;
            newArtikel.Einzelpreis = artikel.Einzelpreis;
            newArtikel.Farbe = artikel.Farbe;
            newArtikel.Format = artikel.Format;
            newArtikel.Icon = artikel.Icon;
            newArtikel.Konfig = artikel.Konfig;
            newArtikel.Kurzname = artikel.Kurzname;
            newArtikel.Paragraph = artikel.Paragraph;
            newArtikel.Umsatzsteuer = artikel.Umsatzsteuer;
            newArtikel.Name = artikel.Name;
            newArtikel.RechnungsmodulId = modul.Id;
            newArtikel.ModulName = modul.Name;
            newArtikel.ModulKlassenname = modul.KlassenName;

            artikelstammRepository.Attach(newArtikel, -1);
        }

        private DataTable GetLeistungsverzeichnis(string xmlFilePath)
        {
            var datenTable = new DataTable();
            datenTable.ReadXml(xmlFilePath);
            // Marks the loaded rows as unchanged.
            datenTable.AcceptChanges();

            // No columns means the file described no table; Import turns this into the "not a
            // Leistungsverzeichnis XML" message.
            if (datenTable.Columns.Count == 0)
            {
                throw new NotSupportedException();
            }

            return datenTable;
        }

        private DataTable GetLeistungsverzeichnisData(IRechnungsmodul modul)
        {
            artikelstammCondition.SetRechnungsmodul(modul.Id, modul.Name, modul.KlassenName);
            artikelstammRepository.Load();
            return artikelstammRepository.ToExportingTable();
        }

        /// <summary>
        /// Every row becomes a new artikel; existing artikel are neither matched nor changed here.
        /// </summary>
        private void UpdateArtikels(DataTable leistungsverzeichnis, IRechnungsmodul modul)
        {
            foreach (DataRow row in leistungsverzeichnis.Rows)
            {
                CreateNewArtikel(row, modul);
            }
        }
    }
}
