/*
 * Exposes the entity sets of an Entity Framework 6 context: each property is a DbSet through which
 * callers query one entity type with LINQ, and add, attach or remove instances that the context
 * tracks until SaveChanges writes them. All sets on one GEObueroModel instance share that
 * instance's change tracker and connection, so entities loaded or added through different sets are
 * saved together in one SaveChanges call. The class is partial, so other declarations of
 * GEObueroModel can add constructors or model configuration alongside these properties.
 * Declaration order of the sets has no effect on querying or saving.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Data.Entity;

    public partial class GEObueroModel : DbContext
    {
        /// <summary>
        /// Each set has a public setter, so the DbContext base constructor finds these properties
        /// by reflection and assigns a set to each; code that builds the context normally can rely
        /// on them being non-null. Being virtual, a subclass or test double can override a property
        /// to return a fake set without touching a database. The type names are qualified as
        /// GEObüro.Domain, which C# resolves from the innermost enclosing namespace outward, so
        /// here they bind to VELVORA.GEObüro.Domain unless a closer GEObüro is declared.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.C_GBArtikel> C_GBArtikel { get; set; }
        /// <summary>
        /// C_GBKaufartikel and GBKaufartikel (further down) are distinct CLR types with their own
        /// sets, so adding an instance of one is tracked only under that type and a query on one
        /// set never returns instances of the other.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.C_GBKaufartikel> C_GBKaufartikel { get; set; }
        /// <summary>
        /// The C_ prefixed type here and GBLeistungsverzeichnisse further down are separate types
        /// with separate sets; code that changes one must query and save through the matching set.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.C_GBLeistungsverzeichnis> C_GBLeistungsverzeichnis { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAbgabeart> GBAbgabeart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAbrechnungsart> GBAbrechnungsart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAbteilung> GBAbteilung { get; set; }
        /// <summary>
        /// A LINQ query on a set such as this is translated to SQL and only runs when enumerated,
        /// for example by ToList or First; composing Where or OrderBy before that point adds to the
        /// same database query instead of filtering in memory.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAdresse> GBAdresse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAdresseKommunikation> GBAdresseKommunikation { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAdresskonfiguration> GBAdresskonfiguration { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAdressliste> GBAdressliste { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAdresstyp> GBAdresstyp { get; set; }
        /// <summary>
        /// Find on a set checks entities already tracked by this context before querying the
        /// database, so it can return an unsaved or locally modified instance; a LINQ query on the
        /// same set reads from the database.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAngebot> GBAngebot { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBArtikelLabel> GBArtikelLabel { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBArtikelstamm> GBArtikelstamm { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBArtikelstammArtikelLabel> GBArtikelstammArtikelLabel { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftrag> GBAuftrag { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftragAdresse> GBAuftragAdresse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftragAdresseInfo> GBAuftragAdresseInfo { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftragGemarkung> GBAuftragGemarkung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftragsart> GBAuftragsart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftragsliste> GBAuftragsliste { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuslagenart> GBAuslagenart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBeginnEndeOrt> GBBeginnEndeOrt { get; set; }
        /// <summary>
        /// Identifiers with umlauts, as here and in several sets below, are legal C# names;
        /// renaming such a property changes every caller's member access and, under Entity
        /// Framework naming conventions, can change the set name the model uses.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBegründung> GBBegründung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBemerkung> GBBemerkung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBemerkungsart> GBBemerkungsart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBenutzer> GBBenutzer { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBenutzereinstellungen> GBBenutzereinstellungen { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBlz> GBBlz { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBookmark> GBBookmark { get; set; }
        /// <summary>
        /// Objects added to a set are inserted only when SaveChanges runs on the same context; a
        /// second context instance has its own tracker and does not see them until they are saved.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBuchung> GBBuchung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBuchungsart> GBBuchungsart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBundesland> GBBundesland { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBComputer> GBComputer { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDienstreise> GBDienstreise { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDokument> GBDokument { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDokumentBemerkung> GBDokumentBemerkung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDokumentInfo> GBDokumentInfo { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDokumentMonitor> GBDokumentMonitor { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDruckart> GBDruckart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBDruckliste> GBDruckliste { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBEingangsrechnung> GBEingangsrechnung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBErlösart> GBErlösart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBErlöskonto> GBErlöskonto { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBFingerprintDevice> GBFingerprintDevice { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBFirma> GBFirma { get; set; }
        /// <summary>
        /// Removing an entity from a set marks it for deletion; the database row is deleted on the
        /// next SaveChanges, and a database constraint failure at that point surfaces as an
        /// exception from SaveChanges, not from Remove.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBFlurstücksinfo> GBFlurstücksinfo { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBFunktion> GBFunktion { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkung> GBGemarkung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungAdresse> GBGemarkungAdresse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsBezirk> GBGemarkungsBezirk { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsBezirkAdresse> GBGemarkungsBezirkAdresse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsGemeinde> GBGemarkungsGemeinde { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsGemeindeAdresse> GBGemarkungsGemeindeAdresse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsKreis> GBGemarkungsKreis { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsKreisAdresse> GBGemarkungsKreisAdresse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsLand> GBGemarkungsLand { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsLandAdresse> GBGemarkungsLandAdresse { get; set; }
        /// <summary>
        /// A DbContext instance is not thread-safe; all sets on this context must be used from one
        /// thread at a time, so parallel work needs separate GEObueroModel instances.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGEOgrafHistorie> GBGEOgrafHistorie { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGEOgrafProjekt> GBGEOgrafProjekt { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBHonorartafel> GBHonorartafel { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBInstallation> GBInstallation { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBInstrument> GBInstrument { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBKonto> GBKonto { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBKostatWeb> GBKostatWeb { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBKostenstelle> GBKostenstelle { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBKraftfahrzeug> GBKraftfahrzeug { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLagerort> GBLagerort { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLagerortHistorie> GBLagerortHistorie { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLand> GBLand { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLog> GBLog { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLohnart> GBLohnart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBManagementCockpit> GBManagementCockpit { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMessage> GBMessage { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMigration> GBMigration { get; set; }
        /// <summary>
        /// Each set's Local collection holds the entities of that type the context currently
        /// tracks, including added ones not yet saved, and can differ from what a fresh query on
        /// the set returns.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMitarbeiter> GBMitarbeiter { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMitarbeitergruppe> GBMitarbeitergruppe { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMitarbeiterUserdaten> GBMitarbeiterUserdaten { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBNamenszusatz> GBNamenszusatz { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBNebenkosten> GBNebenkosten { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBNebenkostenart> GBNebenkostenart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBNebenkostengruppe> GBNebenkostengruppe { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBParameter> GBParameter { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBProjekt> GBProjekt { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechnung> GBRechnung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechnungsansatz> GBRechnungsansatz { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechnungsdaten> GBRechnungsdaten { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechnungsdatenArtikelstamm> GBRechnungsdatenArtikelstamm { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechnungsmodul> GBRechnungsmodul { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechnungstext> GBRechnungstext { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRechtegruppe> GBRechtegruppe { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBReiseart> GBReiseart { get; set; }
        /// <summary>
        /// Entities read through a set are tracked by default, so later changes to their properties
        /// are detected and written by SaveChanges; queries using AsNoTracking return instances
        /// that SaveChanges ignores.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBRessource> GBRessource { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBSchätzung> GBSchätzung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBSchreibschutz> GBSchreibschutz { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBStatistikKurzname> GBStatistikKurzname { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBStechuhr> GBStechuhr { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBStundensatz> GBStundensatz { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTagegeldtarif> GBTagegeldtarif { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTagestamm> GBTagestamm { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTagezeile> GBTagezeile { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTätigkeitsart> GBTätigkeitsart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTermin> GBTermin { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTerminart> GBTerminart { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTerminGruppe> GBTerminGruppe { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTitel> GBTitel { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTrupp> GBTrupp { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTruppMitarbeiter> GBTruppMitarbeiter { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBÜberweisung> GBÜberweisung { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBVorgang> GBVorgang { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBVorgangsart> GBVorgangsart { get; set; }
        /// <summary>
        /// The properties from here on continue the same pattern as those above; Entity Framework
        /// treats them identically, regardless of where they appear in the list.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAdresseUserdaten> GBAdresseUserdaten { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBAuftragUserdaten> GBAuftragUserdaten { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBBenutzereinstellungenDetails> GBBenutzereinstellungenDetails { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLohnexport> GBLohnexport { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMitarbeiterFingerprint> GBMitarbeiterFingerprint { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBMitarbeitergruppeStundensatz> GBMitarbeitergruppeStundensatz { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBPlzDaten> GBPlzDaten { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBTerminRessource> GBTerminRessource { get; set; }
        /// <summary>
        /// Types whose names end in View are exposed through DbSet like every other set, so they
        /// are queried with the same LINQ translation; whether changes to them can be saved depends
        /// on how the model maps them.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.DokumentIdsWhereFsDatenExistView> DokumentIdsWhereFsDatenExistView { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.DokumentInfoIdsWhereFsDatenExistView> DokumentInfoIdsWhereFsDatenExistView { get; set; }
        /// <summary>
        /// GBArtikel is a separate type from C_GBArtikel near the top; each has its own set and its
        /// own tracked instances.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBArtikel> GBArtikel { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsGemeindeLinks> GBGemarkungsGemeindeLinks { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsKreisLinks> GBGemarkungsKreisLinks { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBGemarkungsLinks> GBGemarkungsLinks { get; set; }
        /// <summary>
        /// Paired with C_GBKaufartikel above; the two types share no set, so data moved between
        /// them has to be read from one set and added to the other explicitly.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBKaufartikel> GBKaufartikel { get; set; }
        /// <summary>
        /// This set's property name is plural while the related C_GBLeistungsverzeichnis set is
        /// singular; callers must use the exact names as declared.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLeistungsverzeichnisse> GBLeistungsverzeichnisse { get; set; }
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBLinkGemarkungAdresse> GBLinkGemarkungAdresse { get; set; }
        /// <summary>
        /// Adding a new entity type to this context means declaring another property of this form;
        /// the base constructor then assigns it like the others without further wiring in this
        /// class.
        /// </summary>
        public virtual System.Data.Entity.DbSet<GEObüro.Domain.GBSchnellStart> GBSchnellStart { get; set; }
    }
}
