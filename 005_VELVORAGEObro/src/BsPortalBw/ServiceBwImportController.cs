/*
 * Turns an application loaded from the ServiceBw file repository (Antrag) into database records.
 * Load first looks up existing address ids for the applicant and the cost bearer, and reads
 * whether the document already belongs to an order. Import then creates the order and links the
 * addresses. It updates the originating Vorgang and adds one section per Bestellung with its
 * parcels, map extracts, authorisations and ordered products. Each of these becomes a Vorgang
 * whose type is looked up by a tag string. All writes share one GEObueroModel context, and most
 * sub-steps run through ExecuteSilent, so a failure is recorded rather than stopping the rest.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Contracts.BsPortalBw;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.BsPortalBw
{
    public class ServiceBwImportController
    {
        private readonly IServiceBwFileRepository repository;
        private readonly AdressController adresseController;
        private readonly AuftragsController auftragsController;
        private readonly VorgangsController vorgangsController;
        private readonly IDbConnector connector;
        private readonly IExecutor executor;
        private readonly IUserCommunicator userCommunicator;
        /// <summary>
        /// Caches Vorgangsart ids by tag name for as long as this controller lives, so each tag
        /// reaches GBVorgangsart at most once, even across several Import calls.
        /// </summary>
        private Dictionary<string, int> tagVorgangsartIds = new Dictionary<string, int>();

        public ServiceBwImportController(IServiceBwFileRepository repository, AdressController adresseController,
            AuftragsController auftragsController, VorgangsController vorgangsController,
            IDbConnector connector, IExecutor executor, IUserCommunicator userCommunicator)
        {
            this.userCommunicator = userCommunicator;
            this.connector = connector;
            this.executor = executor;
            this.vorgangsController = vorgangsController;
            this.auftragsController = auftragsController;
            this.adresseController = adresseController;
            this.repository = repository;
        }

        /// <summary>
        /// A missing cost bearer becomes the very same Kontakt object as the applicant, and
        /// SetKostenträger and AddAdresse later rely on that shared object and its Id. AuftragId
        /// comes from the document id, and the view model blocks import once it has a value.
        /// </summary>
        public Antrag Load()
        {
            var antrag = repository.Load();
            if (!antrag.Antragsteller.Id.HasValue)
            {
                antrag.Antragsteller.Id = FindAdresse(antrag.Antragsteller);
            }
            if (antrag.Kostenträger==null)
            {
                antrag.Kostenträger = antrag.Antragsteller;
            }
            else
            {
                // A separate cost bearer is always looked up again, even if it already carries an
                // Id.
                antrag.Kostenträger.Id = FindAdresse(antrag.Kostenträger);
            }

            antrag.AuftragId = auftragsController.GetAuftragsIdFromDokumentId(antrag.DocId);
            return antrag;
        }

        /// <summary>
        /// Prefers the portal recipient id. Only when that is absent or yields no id does it fall
        /// back to matching name, company, street, house number, postcode, town and phone. A null
        /// result leaves creating the address to AddAdresse.
        /// </summary>
        private int? FindAdresse(Kontakt kontakt)
        {
            int? adressId = null;
            if (kontakt.RecipientId!=null)
            {
                adressId = GetAdressIdByReceipientId(kontakt.RecipientId);
            }
            if (!adressId.HasValue)
            {
                adressId = adresseController.Find(kontakt.Vorname, kontakt.Nachname, kontakt.Firma,
                    kontakt.Adresse?.Straße, kontakt.Adresse?.Hausnr, kontakt.Adresse?.Plz, kontakt.Adresse?.Ort, kontakt.Telefon);
            }
            return adressId;
        }

        private int? GetAdressIdByReceipientId(string recipientId)
        {
            using (var dbContext = new GEObueroModel())
            {
                // The recipient id is embedded as a quoted literal, with EscapeSql doubling each
                // single quote.
                var sql = $@"
SELECT ID
FROM GBAdresse
WHERE RecipientId='{EscapeSql(recipientId)}';
";
                return dbContext.Database.ExecuteScalarAs<int?>(sql);
            }
        }

        private static string EscapeSql(object value)
        {
            // Example: O'Neil becomes O''Neil inside the quoted literal.
            return Convert.ToString(value)?.Replace("'", "''");
        }

        /// <summary>
        /// Every step uses the same context, and the result flags are combined with &amp;=, so
        /// later sections are still attempted after an earlier one fails. The new order id is
        /// returned even when some steps failed; the user then gets one error message and has to
        /// check the order. Exceptions from CreateAuftrag or AddAbschnitt are not wrapped and leave
        /// this method.
        /// </summary>
        public int Import(Antrag antrag)
        {
            int id;
            bool success = true;
            using (var context = new GEObueroModel())
            {
                id = CreateAuftrag(antrag, context);

                success &= CreateAuftragForAntrag(id, antrag, context);

                foreach (var bestellung in antrag.Bestellungen)
                {
                    success &= CreateAbschnittForBestellung(antrag, context, id, bestellung);
                }

                if (antrag.KostenübernahmeErklärung!=null)
                {
                    success &= ExecuteSilent(() => AddKostenübernahmeErklärungDokument(antrag, context, id));
                }

                if (!success)
                {
                    userCommunicator.Error("Fehler beim Import", "Bitte Überprüfen Sie den Auftrag. Während des Imports traten Fehler auf.");
                }

                return id;
            }
        }

        private void AddKostenübernahmeErklärungDokument(Antrag antrag, GEObueroModel context, int id)
        {
            // The declaration document is filed under the Kostenübernahme tag against the cost
            // bearer's address id.
            AddDokumentVorgang(context, antrag.KostenübernahmeErklärung, id, antrag.Kostenträger.Id, null, "Kostenübernahme");
        }

        private bool CreateAuftragForAntrag(int auftragsId, Antrag antrag, GEObueroModel context)
        {
            bool success = true;
            // The non-short-circuit & runs every step whatever the earlier results were. The order
            // matters. The first AddAdresse assigns the applicant's Id, so SetKostenträger can
            // copy it. When both roles are one Kontakt, the second AddAdresse then reuses that
            // address instead of creating another.
            return success
                   & ExecuteSilent(() => AddAdresse(antrag.Antragsteller, auftragsId, 1, context))
                   & ExecuteSilent(() => SetKostenträger(antrag))
                   & ExecuteSilent(() => AddAdresse(antrag.Kostenträger, auftragsId, 4, context))
                   & ExecuteSilent(() => AktualisiereServiceBwVorgang(antrag, context, auftragsId));
        }

        private bool CreateAbschnittForBestellung(Antrag antrag, GEObueroModel context, int id, Bestellung bestellung)
        {
            bool success = true;
            // AuftragsartId.Value throws if no Auftragsart is chosen, and the view model enables
            // import only when one is. The section is created outside ExecuteSilent because every
            // following step needs its id.
            int abschnittId = AddAbschnitt(id, antrag.AuftragsartId.Value, bestellung, context);
            return success
                   & ExecuteSilent(() => AddFlurstück(bestellung.Grundstück.Flurstück, abschnittId, context))
                   & ExecuteSilent(() => AddKartenauschnitt(bestellung.Grundstück.Kartenausschnitt, abschnittId, antrag.Antragsteller.Id.Value, context))
                   & ExecuteSilent(() => AddBerechtigung(bestellung.Berechtigung, abschnittId, antrag.Antragsteller.Id.Value, context))
                   & ExecuteSilent(() => AddBestellungen(bestellung, abschnittId, context));
        }

        /// <summary>
        /// Any exception is swallowed and reported only as false; the exception itself is
        /// discarded.
        /// </summary>
        private bool ExecuteSilent(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public void OpenAuftrag(int id)
        {
            executor.Execute("GBAuftrag", id);
        }

        private void SetKostenträger(Antrag antrag)
        {
            // Copies the applicant's id when both roles are the same object.
            if (antrag.Antragsteller == antrag.Kostenträger)
            {
                antrag.Kostenträger.Id = antrag.Antragsteller.Id;
            }
            if (antrag.Kostenträger == null)
            {
                antrag.Kostenträger = antrag.Antragsteller;
            }
        }

        private void AktualisiereServiceBwVorgang(Antrag antrag, GEObueroModel context, int id)
        {
            // The originating Vorgang is found through the repository's document id. It is then
            // assigned to the new order and the applicant and stamped with the current local time.
            var vorgangId = vorgangsController.GetVorgangFromDokument(repository.DocId, context);
            vorgangsController.Update(vorgangId, id, antrag.Antragsteller.Id, DateTime.Now);
        }

        private int CreateAuftrag(Antrag antrag, GEObueroModel context)
        {
            // The order is saved before the raw UPDATE so that its row exists for the WHERE ID
            // clause. The portal process id goes into the column named by the query constant,
            // escaped like the other literals here.
            var newOrder = auftragsController.CreateAuftrag(antrag.AuftragsartId.Value, null, context);
            newOrder.Notizen = antrag.Mitteilung;
            context.SaveChanges();

            context.Database.ExecuteNonQuery($"UPDATE GBAuftrag SET {Data.Queries.GBAuftrag.BsPortalBw_ProzessId}='{EscapeSql(antrag.ProcessId)}' WHERE ID={newOrder.ID};");

            return newOrder.ID;
        }

        private void AddBerechtigung(Berechtigung berechtigung, int auftragsId, int? adressId, GEObueroModel context)
        {
            if (berechtigung == null) return;
            // Vollmacht stores the uploaded power of attorney as a document Vorgang. The four
            // fixed reasons create a plain Berechtigung Vorgang whose remark is the enum name,
            // e.g. Eigentümer, while Sonstiges uses the free text instead. Any other reason adds
            // nothing.
            switch (berechtigung.AuszugInteresse)
            {
                case Gründe.Vollmacht:
                    AddDokument(berechtigung.VollmachtDokument, "Vollmacht", auftragsId, adressId, "Berechtigung",
                        context);
                    break;
                case Gründe.Eigentümer:
                case Gründe.Recht:
                case Gründe.Erbbauberechtigt:
                case Gründe.Gefahr:
                    AddVorgangFor("Berechtigung", auftragsId, context, adressId,
                        berechtigung.AuszugInteresse.ToString());
                    break;
                case Gründe.Sonstiges:
                    AddVorgangFor("Berechtigung", auftragsId, context, adressId,
                        berechtigung.Sonstiges);
                    break;
            }
        }

        private void AddKartenauschnitt(Kartenausschnitt kartenausschnitt, int auftragsId, int? adressId, GEObueroModel context)
        {
            // Skipped when null; AddDokument also skips it when there is neither file data nor a
            // hint.
            if (kartenausschnitt == null) return;
            AddDokument(kartenausschnitt.Dokument, kartenausschnitt.Hinweis, auftragsId, adressId, "Kartenauschnitt",
                context);
        }

        private void AddDokumentVorgang(GEObueroModel context, DateiAnhang datei, int auftragsId,
            int? kostenträgerId, string hinweis, string serviceBwTag)
        {
            var vorgangsart = GetVorgangsart(serviceBwTag, context);
            // The file name and bytes are passed only when a file exists, and the last argument is
            // a fixed source label.
            vorgangsController.CreateVorgang(context, auftragsId, vorgangsart, kostenträgerId, hinweis, datei?.DateiName, datei?.Daten, "ServiceBW Daten-Übernahme");
        }

        private int GetVorgangsart(string tagName, GEObueroModel context)
        {
            // Example: the first Berechtigung lookup queries the database and stores the id, and
            // later lookups for Berechtigung return it from the dictionary.
            if (tagVorgangsartIds.TryGetValue(tagName, out int id)) return id;

            var vorgangsArtId = GetVorgangsartFromDb(tagName, context);
            tagVorgangsartIds.Add(tagName, vorgangsArtId);
            return vorgangsArtId;
        }

        private int GetVorgangsartFromDb(string serviceBwTag, GEObueroModel dbContext)
        {
            string sql = $"SELECT ID FROM GBVorgangsart WHERE ServiceBw='{EscapeSql(serviceBwTag)}'";
            // The scalar is cast directly to int, so a tag with no matching GBVorgangsart row
            // throws inside the surrounding ExecuteSilent.
            return (int)dbContext.Database.ExecuteScalar(sql);
        }

        private void AddBestellungen(Bestellung auszug, int abschnittId, GEObueroModel context)
        {
            // Text and map extracts are independent, so one Bestellung can produce Vorgänge for
            // both, either or neither.
            if (auszug.TextAuszug!=null)
            {
                CreateTextAuszugVorgänge(auszug, abschnittId, context);
            }

            if (auszug.KartenAuszug!=null)
            {
                CreateKartenauszugVorgänge(auszug.KartenAuszug, abschnittId, context);
            }
        }

        private void CreateKartenauszugVorgänge(KartenAuszug auszug, int abschnittId, GEObueroModel context)
        {
            // Maps format and scale to a tag. For example, Pdf at _1_1000 gives PDF_1_1000 and Pdf
            // without a scale gives PDF, while DXF and NAS ignore the scale. A format or scale not
            // listed creates no Vorgang, but the supplement and map section below are still added.
            switch (auszug.Formate)
            {
                case KartenFormate.Dxf:
                    AddVorgangFor("DXF", abschnittId, context);
                    break;
                case KartenFormate.Nas:
                    AddVorgangFor("NAS", abschnittId, context);
                    break;
                case KartenFormate.Pdf:
                    switch (auszug.Maßstab)
                    {
                        case Maßstäbe._1_500:
                            AddVorgangFor("PDF_1_500", abschnittId, context);
                            break;
                        case Maßstäbe._1_1000:
                            AddVorgangFor("PDF_1_1000", abschnittId, context);
                            break;
                        case Maßstäbe._1_2500:
                            AddVorgangFor("PDF_1_2500", abschnittId, context);
                            break;
                        case null:
                            AddVorgangFor("PDF", abschnittId, context);
                            break;
                    }
                    break;
                case KartenFormate.Papier:
                    switch (auszug.Maßstab)
                    {
                        case Maßstäbe._1_500:
                            AddVorgangFor("Papier_1_500", abschnittId, context);
                            break;
                        case Maßstäbe._1_1000:
                            AddVorgangFor("Papier_1_1000", abschnittId, context);
                            break;
                        case Maßstäbe._1_2500:
                            AddVorgangFor("Papier_1_2500", abschnittId, context);
                            break;
                        case null:
                            AddVorgangFor("Papier", abschnittId, context);
                            break;
                    }
                    break;
            }

            AddErgänzung(auszug, abschnittId, context);

            // This map section is filed without an address id, unlike the one taken from the
            // Grundstück.
            AddKartenauschnitt(auszug.Kartenausschnitt, abschnittId, null, context);
        }

        private void AddErgänzung(KartenAuszug auszug, int abschnittId, GEObueroModel context)
        {
            AddDokument(auszug.ErgänzungDokument, auszug.Ergänzung, abschnittId, null, "Ergänzung", context);
        }

        private void AddDokument(DateiAnhang dateiAnhang, string bemerkung, int auftragsId, int? adressId,
            string serviceBwTag, GEObueroModel context)
        {
            if (!ExistDatenForDokumentVorgang(dateiAnhang, bemerkung)) return;
            AddDokumentVorgang(context, dateiAnhang, auftragsId, adressId, bemerkung, serviceBwTag);
        }

        private bool ExistDatenForDokumentVorgang(DateiAnhang dateiAnhang, string bemerkung)
        {
            // True when there is file data or a non-empty remark; for example, a remark alone
            // still yields a Vorgang without a file.
            return dateiAnhang?.Daten != null || !string.IsNullOrEmpty(bemerkung);
        }

        private void CreateTextAuszugVorgänge(Bestellung auszug, int abschnittId, GEObueroModel context)
        {
            // Each product flag that is set adds its own Vorgang, so one section can receive
            // several.
            if (auszug.TextAuszug.Bestandsnachweis)
            {
                AddVorgangFor("Bestandsnachweis", abschnittId, context);
            }
            if (auszug.TextAuszug.Flurstücksnachweis)
            {
                AddVorgangFor("Flurstücksnachweis", abschnittId, context);
            }
            if (auszug.TextAuszug.Flurstücks_und_Eigentumsnachweis)
            {
                AddVorgangFor("Flurstücks_und_Eigentumsnachweis", abschnittId, context);
            }
            if (auszug.TextAuszug.Flurstücksnachweis_mit_Bodenschätzung)
            {
                AddVorgangFor("Flurstücksnachweis_mit_Bodenschätzung", abschnittId, context);
            }
            if (auszug.TextAuszug.Grundstücksnachweis)
            {
                AddVorgangFor("Grundstücksnachweis", abschnittId, context);
            }
        }

        private void AddVorgangFor(string tagName, int auftragId, GEObueroModel context,
            int? adressId = null, string bemerkung = null)
        {
            var id = GetVorgangsart(tagName, context);
            // Plain Vorgänge carry no file name, no data and no source label.
            vorgangsController.CreateVorgang(context, auftragId, id, adressId, bemerkung, null, null, null);
        }

        private void AddFlurstück(Flurstück flurstück, int abschnittId, GEObueroModel dbContext)
        {
            if (flurstück == null) return;
            auftragsController.AddFlurstück(abschnittId, flurstück.Flurstücksnummer, flurstück.Flur,
                flurstück.GemarkungsName, flurstück.Gemarkungsschlüssel, dbContext);
            // The further parcel numbers are stored as one extra entry that holds the whole
            // string, with the same Flur and Gemarkung.
            if (!string.IsNullOrEmpty(flurstück.Weitere_Flurstücksnummern))
            {
                auftragsController.AddFlurstück(abschnittId, flurstück.Weitere_Flurstücksnummern, flurstück.Flur,
                    flurstück.GemarkungsName, flurstück.Gemarkungsschlüssel, dbContext);
            }
        }

        private int AddAbschnitt(int id, int auftragsartId, Bestellung auszug, GEObueroModel dbContext)
        {
            // A missing parcel gives an empty Gemarkung name, and a missing address gives a null
            // description.
            int abschnittId = auftragsController.CreateAbschnitt(id, auftragsartId, auszug.Grundstück.Flurstück?.GemarkungsName ?? string.Empty,
                auszug.Verwendungszweck, auszug.Grundstück.Adresse?.ToString(), dbContext);
            return abschnittId;
        }

        private void AddAdresse(Kontakt kontakt, int id, int adresstypId, GEObueroModel dbContext)
        {
            // Creates an address only for a contact that still has no Id, then writes the Id back,
            // so a Kontakt shared by two roles is created once.
            int adressId = kontakt.Id ?? CreateAdresse(kontakt, dbContext);
            auftragsController.AddAdresse(id, adresstypId, adressId, dbContext);
            kontakt.Id = adressId;
        }

        private int CreateAdresse(Kontakt kontakt, GEObueroModel dbContext)
        {
            // Unlike FindAdresse, this dereferences Kontakt.Adresse directly, so the address must
            // be present here.
            var adressId = adresseController.Create(kontakt.Vorname, kontakt.Nachname, kontakt.Firma,
                kontakt.Adresse.Straße,
                kontakt.Adresse.Hausnr, kontakt.Adresse.Plz, kontakt.Adresse.Ort, kontakt.Telefon, dbContext);
            return adressId;
        }
    }
}
