/*
 * Gives the program's persisted entities to Entity Framework 6 through one DbContext subclass
 * whose only members here are DbSet properties, one per entity type. Callers create a context
 * instance and query a set with LINQ, which runs as SQL when enumerated. They then add, change or
 * remove tracked entities and call SaveChanges on that same instance to write them back. All sets
 * on one instance share its change tracker and connection, so entities loaded through different
 * sets are tracked together and saved in one call.
 */
namespace VELVORA.GEObüro.Domain {
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Infrastructure;
    
    public partial class GEObueroModel : DbContext
    {
        /// <summary>
        /// Every set is declared virtual with a public getter and setter. EF assigns these
        /// properties itself when the context is constructed, and the virtual modifier lets a
        /// subclass or test double put its own set in their place. Without the public setter EF
        /// could not assign the property, so it would read as null.
        /// </summary>
        public virtual DbSet<C_GBArtikel> C_GBArtikel { get; set; }
        public virtual DbSet<C_GBKaufartikel> C_GBKaufartikel { get; set; }
        public virtual DbSet<C_GBLeistungsverzeichnis> C_GBLeistungsverzeichnis { get; set; }
        /// <summary>
        /// A LINQ query built on any set runs only when enumerated, for example by ToList or First.
        /// Each enumeration sends a new query to the database, but a row whose key this instance
        /// already tracks comes back as that same object, not as a second copy.
        /// </summary>
        public virtual DbSet<GBAbgabeart> GBAbgabeart { get; set; }
        public virtual DbSet<GBAbrechnungsart> GBAbrechnungsart { get; set; }
        public virtual DbSet<GBAbteilung> GBAbteilung { get; set; }
        public virtual DbSet<GBAdresse> GBAdresse { get; set; }
        public virtual DbSet<GBAdresseKommunikation> GBAdresseKommunikation { get; set; }
        public virtual DbSet<GBAdresskonfiguration> GBAdresskonfiguration { get; set; }
        public virtual DbSet<GBAdressliste> GBAdressliste { get; set; }
        public virtual DbSet<GBAdresstyp> GBAdresstyp { get; set; }
        public virtual DbSet<GBAngebot> GBAngebot { get; set; }
        public virtual DbSet<GBArtikelLabel> GBArtikelLabel { get; set; }
        public virtual DbSet<GBArtikelstamm> GBArtikelstamm { get; set; }
        public virtual DbSet<GBArtikelstammArtikelLabel> GBArtikelstammArtikelLabel { get; set; }
        public virtual DbSet<GBAufgabe> GBAufgabe { get; set; }
        public virtual DbSet<GBAufgabenGruppe> GBAufgabenGruppe { get; set; }
        public virtual DbSet<GBAufgabenStatus> GBAufgabenStatus { get; set; }
        public virtual DbSet<GBAuftrag> GBAuftrag { get; set; }
        public virtual DbSet<GBAuftragAdresse> GBAuftragAdresse { get; set; }
        public virtual DbSet<GBAuftragAdresseInfo> GBAuftragAdresseInfo { get; set; }
        public virtual DbSet<GBAuftragGemarkung> GBAuftragGemarkung { get; set; }
        public virtual DbSet<GBAuftragsart> GBAuftragsart { get; set; }
        public virtual DbSet<GBAuftragsliste> GBAuftragsliste { get; set; }
        /// <summary>
        /// Identifiers with umlauts or ß are ordinary C# names, and their exact spelling matters.
        /// GBAuftragsübersichtAnsicht and a form written with "ue" would be two different members,
        /// just as the class name GEObueroModel is spelled differently from the namespace segment
        /// GEObüro.
        /// </summary>
        public virtual DbSet<GBAuftragsübersichtAnsicht> GBAuftragsübersichtAnsicht { get; set; }
        public virtual DbSet<GBAuslagenart> GBAuslagenart { get; set; }
        public virtual DbSet<GBBeginnEndeOrt> GBBeginnEndeOrt { get; set; }
        public virtual DbSet<GBBegründung> GBBegründung { get; set; }
        public virtual DbSet<GBBemerkung> GBBemerkung { get; set; }
        public virtual DbSet<GBBemerkungsart> GBBemerkungsart { get; set; }
        /// <summary>
        /// Entities passed to a set's Add are inserted only when SaveChanges runs on the same
        /// instance. If SaveChanges throws, the tracked changes stay pending on the context, so a
        /// caller that retries must either correct those entities or discard the instance.
        /// </summary>
        public virtual DbSet<GBBenutzer> GBBenutzer { get; set; }
        public virtual DbSet<GBBenutzereinstellungen> GBBenutzereinstellungen { get; set; }
        public virtual DbSet<GBBlz> GBBlz { get; set; }
        public virtual DbSet<GBBookmark> GBBookmark { get; set; }
        public virtual DbSet<GBBuchung> GBBuchung { get; set; }
        public virtual DbSet<GBBuchungsart> GBBuchungsart { get; set; }
        public virtual DbSet<GBBundesland> GBBundesland { get; set; }
        public virtual DbSet<GBComputer> GBComputer { get; set; }
        public virtual DbSet<GBDienstreise> GBDienstreise { get; set; }
        public virtual DbSet<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
        public virtual DbSet<GBDokument> GBDokument { get; set; }
        public virtual DbSet<GBDokumentBemerkung> GBDokumentBemerkung { get; set; }
        public virtual DbSet<GBDokumentInfo> GBDokumentInfo { get; set; }
        public virtual DbSet<GBDokumentMonitor> GBDokumentMonitor { get; set; }
        public virtual DbSet<GBDruckart> GBDruckart { get; set; }
        public virtual DbSet<GBDruckliste> GBDruckliste { get; set; }
        public virtual DbSet<GBEingangsrechnung> GBEingangsrechnung { get; set; }
        public virtual DbSet<GBErlösart> GBErlösart { get; set; }
        public virtual DbSet<GBErlöskonto> GBErlöskonto { get; set; }
        public virtual DbSet<GBFachamtskennnummer> GBFachamtskennnummer { get; set; }
        public virtual DbSet<GBFingerprintDevice> GBFingerprintDevice { get; set; }
        public virtual DbSet<GBFirma> GBFirma { get; set; }
        public virtual DbSet<GBFlurstücksinfo> GBFlurstücksinfo { get; set; }
        public virtual DbSet<GBFunktion> GBFunktion { get; set; }
        public virtual DbSet<GBGemarkung> GBGemarkung { get; set; }
        public virtual DbSet<GBGemarkungAdresse> GBGemarkungAdresse { get; set; }
        public virtual DbSet<GBGemarkungsBezirk> GBGemarkungsBezirk { get; set; }
        public virtual DbSet<GBGemarkungsBezirkAdresse> GBGemarkungsBezirkAdresse { get; set; }
        public virtual DbSet<GBGemarkungsGemeinde> GBGemarkungsGemeinde { get; set; }
        public virtual DbSet<GBGemarkungsGemeindeAdresse> GBGemarkungsGemeindeAdresse { get; set; }
        public virtual DbSet<GBGemarkungsKreis> GBGemarkungsKreis { get; set; }
        public virtual DbSet<GBGemarkungsKreisAdresse> GBGemarkungsKreisAdresse { get; set; }
        public virtual DbSet<GBGemarkungsLand> GBGemarkungsLand { get; set; }
        public virtual DbSet<GBGemarkungsLandAdresse> GBGemarkungsLandAdresse { get; set; }
        public virtual DbSet<GBGEOgrafHistorie> GBGEOgrafHistorie { get; set; }
        public virtual DbSet<GBGEOgrafProjekt> GBGEOgrafProjekt { get; set; }
        public virtual DbSet<GBHonorartafel> GBHonorartafel { get; set; }
        public virtual DbSet<GBInstallation> GBInstallation { get; set; }
        public virtual DbSet<GBInstrument> GBInstrument { get; set; }
        public virtual DbSet<GBKonto> GBKonto { get; set; }
        public virtual DbSet<GBKostatWeb> GBKostatWeb { get; set; }
        public virtual DbSet<GBKostenstelle> GBKostenstelle { get; set; }
        public virtual DbSet<GBKraftfahrzeug> GBKraftfahrzeug { get; set; }
        public virtual DbSet<GBLagerort> GBLagerort { get; set; }
        public virtual DbSet<GBLagerortHistorie> GBLagerortHistorie { get; set; }
        public virtual DbSet<GBLand> GBLand { get; set; }
        /// <summary>
        /// Find on any of these sets looks at the entities this instance already tracks before it
        /// queries. Repeated lookups of the same key on one context can therefore be answered
        /// without another trip to the database.
        /// </summary>
        public virtual DbSet<GBLog> GBLog { get; set; }
        public virtual DbSet<GBLohnart> GBLohnart { get; set; }
        public virtual DbSet<GBManagementCockpit> GBManagementCockpit { get; set; }
        public virtual DbSet<GBMessage> GBMessage { get; set; }
        public virtual DbSet<GBMigration> GBMigration { get; set; }
        public virtual DbSet<GBMitarbeiter> GBMitarbeiter { get; set; }
        public virtual DbSet<GBMitarbeitergruppe> GBMitarbeitergruppe { get; set; }
        public virtual DbSet<GBMitarbeiterUserdaten> GBMitarbeiterUserdaten { get; set; }
        public virtual DbSet<GBNamenszusatz> GBNamenszusatz { get; set; }
        public virtual DbSet<GBNebenkosten> GBNebenkosten { get; set; }
        public virtual DbSet<GBNebenkostenart> GBNebenkostenart { get; set; }
        public virtual DbSet<GBNebenkostengruppe> GBNebenkostengruppe { get; set; }
        public virtual DbSet<GBParameter> GBParameter { get; set; }
        public virtual DbSet<GBProjekt> GBProjekt { get; set; }
        public virtual DbSet<GBRechnung> GBRechnung { get; set; }
        public virtual DbSet<GBRechnungsansatz> GBRechnungsansatz { get; set; }
        public virtual DbSet<GBRechnungsdaten> GBRechnungsdaten { get; set; }
        public virtual DbSet<GBRechnungsdatenArtikelstamm> GBRechnungsdatenArtikelstamm { get; set; }
        public virtual DbSet<GBRechnungsmodul> GBRechnungsmodul { get; set; }
        public virtual DbSet<GBRechnungstext> GBRechnungstext { get; set; }
        public virtual DbSet<GBRechtegruppe> GBRechtegruppe { get; set; }
        public virtual DbSet<GBReiseart> GBReiseart { get; set; }
        public virtual DbSet<GBRessource> GBRessource { get; set; }
        public virtual DbSet<GBSchätzung> GBSchätzung { get; set; }
        public virtual DbSet<GBSchreibschutz> GBSchreibschutz { get; set; }
        public virtual DbSet<GBStatistikKurzname> GBStatistikKurzname { get; set; }
        public virtual DbSet<GBStechuhr> GBStechuhr { get; set; }
        public virtual DbSet<GBStundensatz> GBStundensatz { get; set; }
        public virtual DbSet<GBTagegeldtarif> GBTagegeldtarif { get; set; }
        public virtual DbSet<GBTagestamm> GBTagestamm { get; set; }
        public virtual DbSet<GBTagezeile> GBTagezeile { get; set; }
        public virtual DbSet<GBTätigkeitsart> GBTätigkeitsart { get; set; }
        public virtual DbSet<GBTermin> GBTermin { get; set; }
        public virtual DbSet<GBTerminart> GBTerminart { get; set; }
        public virtual DbSet<GBTerminGruppe> GBTerminGruppe { get; set; }
        public virtual DbSet<GBTitel> GBTitel { get; set; }
        public virtual DbSet<GBTrupp> GBTrupp { get; set; }
        public virtual DbSet<GBTruppMitarbeiter> GBTruppMitarbeiter { get; set; }
        /// <summary>
        /// A context instance, together with all of its sets, must not be used from more than one
        /// thread at a time. Parallel work needs a separate instance for each thread.
        /// </summary>
        public virtual DbSet<GBÜberweisung> GBÜberweisung { get; set; }
        public virtual DbSet<GBVorgang> GBVorgang { get; set; }
        public virtual DbSet<GBVorgangsart> GBVorgangsart { get; set; }
        public virtual DbSet<GBAdresseUserdaten> GBAdresseUserdaten { get; set; }
        public virtual DbSet<GBAuftragUserdaten> GBAuftragUserdaten { get; set; }
        public virtual DbSet<GBBenutzereinstellungenDetails> GBBenutzereinstellungenDetails { get; set; }
        public virtual DbSet<GBLohnexport> GBLohnexport { get; set; }
        public virtual DbSet<GBMitarbeiterFingerprint> GBMitarbeiterFingerprint { get; set; }
        public virtual DbSet<GBMitarbeitergruppeStundensatz> GBMitarbeitergruppeStundensatz { get; set; }
        public virtual DbSet<GBPlzDaten> GBPlzDaten { get; set; }
        public virtual DbSet<GBTerminRessource> GBTerminRessource { get; set; }
        /// <summary>
        /// A set for a new entity type brings that type into the model EF builds for this context.
        /// Its mapping then comes from EF conventions and from any configuration applied to that
        /// model.
        /// </summary>
        public virtual DbSet<DokumentIdsWhereFsDatenExistView> DokumentIdsWhereFsDatenExistView { get; set; }
        public virtual DbSet<DokumentInfoIdsWhereFsDatenExistView> DokumentInfoIdsWhereFsDatenExistView { get; set; }
        /// <summary>
        /// C_GBArtikel and GBArtikel are separate element types exposed by separate properties, and
        /// so are C_GBKaufartikel and GBKaufartikel, and C_GBLeistungsverzeichnis and
        /// GBLeistungsverzeichnisse. A query written against one set yields that set's type, so
        /// code switched from one set to the other must be checked against the other type's
        /// members.
        /// </summary>
        public virtual DbSet<GBArtikel> GBArtikel { get; set; }
        public virtual DbSet<GBGemarkungsGemeindeLinks> GBGemarkungsGemeindeLinks { get; set; }
        public virtual DbSet<GBGemarkungsKreisLinks> GBGemarkungsKreisLinks { get; set; }
        public virtual DbSet<GBGemarkungsLinks> GBGemarkungsLinks { get; set; }
        public virtual DbSet<GBKaufartikel> GBKaufartikel { get; set; }
        public virtual DbSet<GBLeistungsverzeichnisse> GBLeistungsverzeichnisse { get; set; }
        public virtual DbSet<GBLinkGemarkungAdresse> GBLinkGemarkungAdresse { get; set; }
        public virtual DbSet<GBSchnellStart> GBSchnellStart { get; set; }
        /// <summary>
        /// Each set is reached only through its property here, so renaming one, such as
        /// view_mmc_Stunden, breaks every caller that uses it. The underscores, the umlaut and the
        /// mixed case are part of the member name and must be kept exactly as written.
        /// </summary>
        public virtual DbSet<view_mmc_Fehlende_Tagebücher> view_mmc_Fehlende_Tagebücher { get; set; }
        public virtual DbSet<view_mmc_Nebenkosten> view_mmc_Nebenkosten { get; set; }
        public virtual DbSet<view_mmc_Stunden> view_mmc_Stunden { get; set; }
    }
}
