/*
 * Lets files be dropped onto a control and turns each dropped file into a new row of a task list.
 * The file is first stored in the document archive inside a database transaction. A row is added
 * only when that yields a document ID. FileDragDropInitializer receives two callbacks: one that
 * hands the file to OutlookMailManager.SaveSelectedItem, and one that adds the file to the list.
 * Archiving errors are rolled back and reported to the user, and no row is added in that case.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.IO;
using System;
using System.Data;
using System.Windows.Forms;
using VELVORA.GEObüro.Data.OleDb;
using static VELVORA.GEObüro.Windows.Forms.Controls.GBAuftrag;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class AufgabenlisteDragDropInitializer
    {
        private readonly GBVorgangListe aufgabenliste;
        private readonly IDbConnector dbConnector;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly IUserCommunicator userCommunicator;

        public AufgabenlisteDragDropInitializer(GBVorgangListe aufgabenliste, IDokumentenManagement dokumentenManagement, IDbConnector dbConnector, IUserCommunicator userCommunicator, Control control)
        {
            this.aufgabenliste = aufgabenliste;
            this.dbConnector = dbConnector;
            this.dokumentenManagement = dokumentenManagement;
            this.userCommunicator = userCommunicator;

            new FileDragDropInitializer(file => new OutlookMailManager().SaveSelectedItem(file, out _, out _, out _, out _, out _),
                userCommunicator,
                fileName => AddFilesToAufgabenliste(fileName))
                .Add(control);
        }
        /// <summary>
        /// Fügt gedroppte Dateien zur Aufgabenliste hinzu
        /// </summary>
        /// <param name="fileName">die gedroppte Datei</param>
        private void AddFilesToAufgabenliste(string fileName)
        {
            // The new row is created from the first table of the list's DataSet, so it has that
            // table's columns.
            var aufgabenTable = aufgabenliste.DataSet.Tables[0];
            // The pattern only matches a non-null result, so a failed archive call adds no row.
            if (AddFileToAblage(fileName) is int dokumentId)
            {
                DataRow row = aufgabenTable.NewRow();
                var vorgang = new Vorgang(row);

                vorgang.Datum = DateTime.Now;

                // VorgangsartId is not set above, so this depends on what the fresh row already
                // holds. Values of 0 or less skip the deadline.
                if (vorgang.VorgangsartId > 0)
                {
                    SetFrist(vorgang);
                }

                vorgang.DokumentId = dokumentId;

                // The row joins the table only after the date, deadline and document ID have been
                // set through the Vorgang.
                aufgabenTable.Rows.Add(row);
            }
        }

        private void SetFrist(Vorgang vorgang)
        {
            // A new manager and repository are built for each dropped file, both over the shared
            // GBDB instance.
            VorgangsartManager manager = new VorgangsartManager(
                new Lazy<VorgangsartRepository>(() => new VorgangsartRepository(GBDB.Instance))
            );
            manager.SetAutoFrist(vorgang);
        }

        private int? AddFileToAblage(string fileName)
        {
            // Archiving runs in its own transaction, so a failure is rolled back as a whole.
            dbConnector.BeginTransaction();
            try
            {
                int? id = dokumentenManagement.AddToAblage(fileName, false, DateTime.Now);
                dbConnector.CommitTransaction();

                return id;
            }
            catch (Exception e)
            {
                // The error is shown rather than rethrown. The null result tells the caller to
                // skip adding a row.
                dbConnector.RollbackTransaction();
                userCommunicator.Error("Dateien einlagern", e.Message, e);
                return null;
            }
        }
    }
}
