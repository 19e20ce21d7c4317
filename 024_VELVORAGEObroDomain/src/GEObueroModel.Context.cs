/*
 * Configures the Entity Framework 6 Code First model behind the partial GEObueroModel context by
 * overriding OnModelCreating on DbContext. The method gives the DbModelBuilder three kinds of
 * settings. String properties are mapped as non-Unicode columns, a few of them fixed-length.
 * Money-like decimal properties get precision 19 and scale 4. Relationships name the foreign key
 * property, say whether that key may be null and say whether deletes cascade. Most required
 * relationships switch off the cascade delete that Code First would otherwise add, so a referenced
 * row cannot be removed while dependents still point at it. Many-to-many links name their join
 * tables and key columns explicitly.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class GEObueroModel : DbContext
    {

        /// <summary>
        /// EF6 calls this once per context type, when the model is first needed, and caches the
        /// resulting model for the application domain. Every later GEObueroModel instance reuses
        /// that model, so edits here only take effect in a new process. The calls are declarative,
        /// so their order does not change the model, but a relationship configured from both ends
        /// must agree on both ends or model building fails.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without IsUnicode(false), EF6 maps a string property to nvarchar; this call maps it
            // to varchar instead. EF then sends matching non-Unicode parameters in queries, so
            // comparisons against the column need no Unicode conversion. The flip side is that
            // characters the column's code page cannot represent may not come back as written.
            // Every later IsUnicode(false) call in this method applies the same rule to its
            // property.
            modelBuilder.Entity<C_GBArtikel>()
                .Property(e => e.artikelNummer)
                .IsUnicode(false);
    
            modelBuilder.Entity<C_GBArtikel>()
                .Property(e => e.Bezeichnung)
                .IsUnicode(false);

            // EF6's default decimal mapping is (18,2); HasPrecision(19, 4) allows 19 digits in
            // total with 4 after the point, which leaves 15 before it. A price of 1234.5678
            // therefore keeps all four places, where the default would keep only 1234.57. The
            // largest storable magnitude is 999,999,999,999,999.9999. Every HasPrecision(19, 4)
            // call below gives its amount this same range.
            modelBuilder.Entity<C_GBArtikel>()
                .Property(e => e.Einzelpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<C_GBArtikel>()
                .Property(e => e.Einkaufspreis)
                .HasPrecision(19, 4);

            // One-to-many with an optional dependent: C_Artikel on C_GBKaufartikel is the nullable
            // foreign key, and null means the purchase article has no C_GBArtikel. Optional
            // relationships get no cascade delete by convention. If an article is deleted while
            // its C_GBKaufartikel rows are loaded in the same context, EF sets their C_Artikel to
            // null on SaveChanges; rows it does not track are left to the database constraint.
            modelBuilder.Entity<C_GBArtikel>()
                .HasMany(e => e.C_GBKaufartikel)
                .WithOptional(e => e.C_GBArtikel)
                .HasForeignKey(e => e.C_Artikel);

            // C_GBKaufartikel gets the same varchar and decimal(19,4) treatment as its article;
            // its required link to an order is configured through GBAuftrag.C_GBKaufartikel.
            modelBuilder.Entity<C_GBKaufartikel>()
                .Property(e => e.RechPosition)
                .IsUnicode(false);

            modelBuilder.Entity<C_GBKaufartikel>()
                .Property(e => e.Gesamtpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<C_GBKaufartikel>()
                .Property(e => e.Materialanteil)
                .HasPrecision(19, 4);

            modelBuilder.Entity<C_GBLeistungsverzeichnis>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // WithRequired makes C_Leistungsverzeichnis a non-nullable key, so every C_GBArtikel
            // must belong to one C_GBLeistungsverzeichnis. Code First would turn cascade delete on
            // for a required relationship, and WillCascadeOnDelete(false) turns it off. Deleting a
            // Leistungsverzeichnis that still has articles therefore makes SaveChanges fail with a
            // foreign key violation instead of removing the articles with it. The articles must
            // first be deleted or moved to another Leistungsverzeichnis. Every required
            // relationship below that ends in this call behaves the same way.
            modelBuilder.Entity<C_GBLeistungsverzeichnis>()
                .HasMany(e => e.C_GBArtikel)
                .WithRequired(e => e.C_GBLeistungsverzeichnis)
                .HasForeignKey(e => e.C_Leistungsverzeichnis)
                .WillCascadeOnDelete(false);

            // Name and Kurzname of an Abgabeart are both varchar.
            modelBuilder.Entity<GBAbgabeart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBAbgabeart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            // An Auftragsart can exist without an Abgabeart; C_Abgabeart is null then.
            modelBuilder.Entity<GBAbgabeart>()
                .HasMany(e => e.GBAuftragsart)
                .WithOptional(e => e.GBAbgabeart)
                .HasForeignKey(e => e.C_Abgabeart);

            modelBuilder.Entity<GBAbrechnungsart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // GBAbrechnungsart is the required principal of three separate dependents:
            // GBNebenkosten, GBNebenkostenart and GBNebenkostengruppe, each with its own
            // C_Abrechnungsart key. None of the three cascades, so an Abrechnungsart can be
            // deleted only once no row in any of those tables refers to it.
            modelBuilder.Entity<GBAbrechnungsart>()
                .HasMany(e => e.GBNebenkosten)
                .WithRequired(e => e.GBAbrechnungsart)
                .HasForeignKey(e => e.C_Abrechnungsart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAbrechnungsart>()
                .HasMany(e => e.GBNebenkostenart)
                .WithRequired(e => e.GBAbrechnungsart)
                .HasForeignKey(e => e.C_Abrechnungsart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAbrechnungsart>()
                .HasMany(e => e.GBNebenkostengruppe)
                .WithRequired(e => e.GBAbrechnungsart)
                .HasForeignKey(e => e.C_Abrechnungsart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAbteilung>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // GBAbteilung is optional for both order types and employees. Removing a department
            // sets C_Abteilung to null on any dependents loaded in the context instead of deleting
            // them.
            modelBuilder.Entity<GBAbteilung>()
                .HasMany(e => e.GBAuftragsart)
                .WithOptional(e => e.GBAbteilung)
                .HasForeignKey(e => e.C_Abteilung);

            modelBuilder.Entity<GBAbteilung>()
                .HasMany(e => e.GBMitarbeiter)
                .WithOptional(e => e.GBAbteilung)
                .HasForeignKey(e => e.C_Abteilung);

            // The GBAdresse string properties that follow, from Kurzname to Kontoinhaber, are
            // mapped to varchar one at a time. A text property added to GBAdresse later stays
            // nvarchar unless it gets its own IsUnicode(false) entry here.
            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Anrede)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Name1)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Name2)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Name3)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Name4)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Name5)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.PLZ)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Kundennummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.GebName)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.GebOrt)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Postfach)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.PostfachPLZ)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.PostfachOrt)
                .IsUnicode(false);

            // Kreditrahmen is the only GBAdresse property given a precision here; it uses the same
            // decimal(19,4) as the prices.
            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Kreditrahmen)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Kontonr)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Hausnr)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.AnredeAlt)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Steuernummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresse>()
                .Property(e => e.Kontoinhaber)
                .IsUnicode(false);

            // Self-reference that builds an address hierarchy: C_Adresse_übergeordnet holds the
            // parent GBAdresse's key, GBAdresse2 navigates to that parent and GBAdresse1 lists the
            // children. The key is nullable, so top-level addresses hold null. Keep the reference
            // end and the collection end of this key named together as written.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBAdresse1)
                .WithOptional(e => e.GBAdresse2)
                .HasForeignKey(e => e.C_Adresse_übergeordnet);

            // Each GBAdresseKommunikation entry needs an address through C_Adresse. Without
            // cascade, an address that still has communication entries cannot be deleted until
            // those entries are removed.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBAdresseKommunikation)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);
    
            // One-to-zero-or-one with no foreign key property named, so EF6 uses
            // GBAdresseUserdaten's primary key as the foreign key to GBAdresse. An address
            // therefore has at most one Userdaten row, and that row's key equals the address's
            // key. A Userdaten row cannot be saved unless its address exists.
            modelBuilder.Entity<GBAdresse>()
                .HasOptional(e => e.GBAdresseUserdaten)
                .WithRequired(e => e.GBAdresse);

            // GBAuftragAdresse links orders and addresses. Each row needs an address (here), an
            // order (GBAuftrag.GBAuftragAdresse) and an address type
            // (GBAdresstyp.GBAuftragAdresse); all three keys are non-nullable and none cascades.
            // Deleting any of the three principals fails while a link row points at it.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBAuftragAdresse)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            // A GBAuftragGemarkung row may name an address but does not have to.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBAuftragGemarkung)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse);

            // GBDokument's address key is C_Adresse_FolgeAdresse rather than C_Adresse; the
            // GBDokument.GBAdresse navigation follows that key.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBDokument)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse_FolgeAdresse);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBDruckliste)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse);

            // An incoming invoice must name an address but only optionally an order; its order
            // link is configured through GBAuftrag.GBEingangsrechnung.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBEingangsrechnung)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            // Every GBFirma rests on a GBAdresse through C_Adresse, so the address of a company
            // cannot be deleted while the company row exists.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBFirma)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            // Five parallel link entities, for Gemeinde, Land, Bezirk, Gemarkung and Kreis, each
            // tie an address to one region record. Every row needs the address (here), a record of
            // its own region type and an address type through GBAdresstyp. None of these
            // relationships cascades.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBGemarkungsGemeindeAdresse)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBGemarkungsLandAdresse)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBGemarkungsBezirkAdresse)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBGemarkungAdresse)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBGemarkungsKreisAdresse)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            // GBMitarbeiter has two keys into GBAdresse. The required C_Adresse is reached through
            // GBAdresse; the optional C_Adresse_Niederlassung, configured next, is reached through
            // GBAdresse1. Pairing each navigation with its key is what keeps the two links apart.
            // GBAdresse.GBMitarbeiter lists employees by C_Adresse, while GBMitarbeiter1 lists
            // them by C_Adresse_Niederlassung.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBMitarbeiter)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBMitarbeiter1)
                .WithOptional(e => e.GBAdresse1)
                .HasForeignKey(e => e.C_Adresse_Niederlassung);

            // Appointments, transfers and Vorgang records may carry an address but need not; a
            // null C_Adresse leaves them without one.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBTermin)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBÜberweisung)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse);

            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBVorgang)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse);

            // GBAuftragAdresseInfo rows need both an address here and an order through
            // GBAuftrag.GBAuftragAdresseInfo; the representative address is the additional
            // optional key configured just below.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBAuftragAdresseInfo)
                .WithRequired(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse)
                .WillCascadeOnDelete(false);

            // The representative's address has no collection on the address side.
            modelBuilder.Entity<GBAuftragAdresseInfo>()
                .HasOptional(e => e.GBAdresse1)
                .WithMany()
                .HasForeignKey(e => e.C_Adresse_Vertreter);

            // Orders reference an address only through the optional C_Adresse_Schätzung. The
            // order's other address links run through GBAuftragAdresse.
            modelBuilder.Entity<GBAdresse>()
                .HasMany(e => e.GBAuftrag)
                .WithOptional(e => e.GBAdresse)
                .HasForeignKey(e => e.C_Adresse_Schätzung);

            // All three text columns of a communication entry are varchar, including C_Wert, which
            // is a separate column from Wert.
            modelBuilder.Entity<GBAdresseKommunikation>()
                .Property(e => e.Wert)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresseKommunikation>()
                .Property(e => e.C_Wert)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresseKommunikation>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresskonfiguration>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // The Konfiguration text of an address configuration is also varchar, so whatever it
            // holds must fit the column's code page.
            modelBuilder.Entity<GBAdresskonfiguration>()
                .Property(e => e.Konfiguration)
                .IsUnicode(false);

            modelBuilder.Entity<GBAdressliste>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Implicit many-to-many with no entity class for the join; its rows live in
            // GBAdresseAdressliste. MapLeftKey names the column that points at the type this call
            // starts from, so #Adressliste holds the GBAdressliste key and #Adresse holds the
            // GBAdresse key. Adding an address to a list's GBAdresse collection inserts one join
            // row, and removing it deletes that row without touching the address or the list.
            // Exchanging the two key names would point each column at the other table.
            modelBuilder.Entity<GBAdressliste>()
                .HasMany(e => e.GBAdresse)
                .WithMany(e => e.GBAdressliste)
                .Map(m => m.ToTable("GBAdresseAdressliste").MapLeftKey("#Adressliste")
                .MapRightKey("#Adresse"));

            // IsFixedLength together with IsUnicode(false) maps Kurzname to char rather than
            // varchar. SQL Server pads char values with trailing spaces up to the column length,
            // so in a char(4) column "AB" is read back as "AB  ". Code that compares Kurzname
            // values has to allow for that padding.
            modelBuilder.Entity<GBAdresstyp>()
                .Property(e => e.Kurzname)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<GBAdresstyp>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Every GBAuftragAdresse carries a type through C_Adresstyp, so an address type in use
            // there cannot be deleted.
            modelBuilder.Entity<GBAdresstyp>()
                .HasMany(e => e.GBAuftragAdresse)
                .WithRequired(e => e.GBAdresstyp)
                .HasForeignKey(e => e.C_Adresstyp)
                .WillCascadeOnDelete(false);

            // The same GBAdresstyp also types the five region-address link entities. Each of these
            // keys is required and does not cascade, so an address type can be deleted only when
            // none of the six link tables refers to it.
            modelBuilder.Entity<GBAdresstyp>()
                .HasMany(e => e.GBGemarkungsGemeindeAdresse)
                .WithRequired(e => e.GBAdresstyp)
                .HasForeignKey(e => e.C_Adresstyp)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresstyp>()
                .HasMany(e => e.GBGemarkungsLandAdresse)
                .WithRequired(e => e.GBAdresstyp)
                .HasForeignKey(e => e.C_Adresstyp)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresstyp>()
                .HasMany(e => e.GBGemarkungsBezirkAdresse)
                .WithRequired(e => e.GBAdresstyp)
                .HasForeignKey(e => e.C_Adresstyp)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresstyp>()
                .HasMany(e => e.GBGemarkungAdresse)
                .WithRequired(e => e.GBAdresstyp)
                .HasForeignKey(e => e.C_Adresstyp)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAdresstyp>()
                .HasMany(e => e.GBGemarkungsKreisAdresse)
                .WithRequired(e => e.GBAdresstyp)
                .HasForeignKey(e => e.C_Adresstyp)
                .WillCascadeOnDelete(false);

            // An offer's amount uses the shared money precision. GBAngebot depends on an order, on
            // a Vorgang through GBVorgang.GBAngebot, and optionally on a GBRechnungsdaten row.
            modelBuilder.Entity<GBAngebot>()
                .Property(e => e.Betrag)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBArtikelLabel>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // A GBArtikelstammArtikelLabel row may name a label through C_ArtikelLabel or leave it
            // null.
            modelBuilder.Entity<GBArtikelLabel>()
                .HasMany(e => e.GBArtikelstammArtikelLabel)
                .WithOptional(e => e.GBArtikelLabel)
                .HasForeignKey(e => e.C_ArtikelLabel);

            // In the GBArtikelstamm settings that follow, Kurzname, Name, Einheit and Paragraph
            // are varchar and the two prices are decimal(19,4).
            modelBuilder.Entity<GBArtikelstamm>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBArtikelstamm>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBArtikelstamm>()
                .Property(e => e.Einzelpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBArtikelstamm>()
                .Property(e => e.Einkaufspreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBArtikelstamm>()
                .Property(e => e.Einheit)
                .IsUnicode(false);

            modelBuilder.Entity<GBArtikelstamm>()
                .Property(e => e.Paragraph)
                .IsUnicode(false);

            // GBRechnungsdatenArtikelstamm may refer back to a master article through
            // C_Artikelstamm. Null is allowed, so such rows can exist without a master entry.
            modelBuilder.Entity<GBArtikelstamm>()
                .HasMany(e => e.GBRechnungsdatenArtikelstamm)
                .WithOptional(e => e.GBArtikelstamm)
                .HasForeignKey(e => e.C_Artikelstamm);

            // Each GBHonorartafel row belongs to exactly one master article through a required key
            // that does not cascade.
            modelBuilder.Entity<GBArtikelstamm>()
                .HasMany(e => e.GBHonorartafel)
                .WithRequired(e => e.GBArtikelstamm)
                .HasForeignKey(e => e.C_Artikelstamm)
                .WillCascadeOnDelete(false);

            // Self-referencing many-to-many through GBArtikelstammLinks. The left key
            // #Artikelstamm holds the entry whose GBArtikelstamm1 collection lists the link, and
            // the right key #Artikelstamm#Unter holds the entry that appears in that collection.
            // GBArtikelstamm2 reads the same table the other way round. For example, if A's
            // GBArtikelstamm1 contains B, the table holds the row (#Artikelstamm = A,
            // #Artikelstamm#Unter = B), and B's GBArtikelstamm2 contains A.
            modelBuilder.Entity<GBArtikelstamm>()
                .HasMany(e => e.GBArtikelstamm1)
                .WithMany(e => e.GBArtikelstamm2)
                .Map(m => m.ToTable("GBArtikelstammLinks").MapLeftKey("#Artikelstamm")
                .MapRightKey("#Artikelstamm#Unter"));

            // Task group and status own the task collections; the three user keys (editor,
            // creator, last editor) and the company have no collection on the other side.
            modelBuilder.Entity<GBAufgabenGruppe>()
                .HasMany(e => e.GBAufgabe)
                .WithRequired(e => e.GBAufgabenGruppe)
                .HasForeignKey(e => e.C_AufgabenGruppe)
                .WillCascadeOnDelete(false);

            // A task must belong to a group but may have no status; C_AufgabenStatus is null then.
            modelBuilder.Entity<GBAufgabenStatus>()
                .HasMany(e => e.GBAufgabe)
                .WithOptional(e => e.GBAufgabenStatus)
                .HasForeignKey(e => e.C_AufgabenStatus);

            // Each of the three user keys is configured from the GBAufgabe side with its own
            // numbered navigation. GBBenutzer follows C_Benutzer_Bearbeiter, GBBenutzer1 follows
            // C_Benutzer_Erstellt_von and GBBenutzer2 follows C_Benutzer_Bearbeitet_von. Naming
            // each navigation together with its key keeps the three links apart.
            modelBuilder.Entity<GBAufgabe>()
                .HasOptional(e => e.GBBenutzer)
                .WithMany()
                .HasForeignKey(e => e.C_Benutzer_Bearbeiter);

            // Of the three user keys, only the creator key is required. With cascade off, a user
            // who created tasks cannot be deleted while those tasks exist; the other two keys
            // simply allow null.
            modelBuilder.Entity<GBAufgabe>()
                .HasRequired(e => e.GBBenutzer1)
                .WithMany()
                .HasForeignKey(e => e.C_Benutzer_Erstellt_von)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAufgabe>()
                .HasOptional(e => e.GBBenutzer2)
                .WithMany()
                .HasForeignKey(e => e.C_Benutzer_Bearbeitet_von);

            // The task's company link is optional.
            modelBuilder.Entity<GBAufgabe>()
                .HasOptional(e => e.GBFirma)
                .WithMany()
                .HasForeignKey(e => e.C_Firma);

            // In the GBAuftrag settings that follow, the text fields from Nummer to
            // XRechnungVergabenummer are varchar. The numeric values Gebäudewert, Bodenwert,
            // Nebenkosten, Festpreis and Normalherstellungskosten are decimal(19,4).
            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Nummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Abschnittname)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Objekt)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Lage)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Gebäudewert)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Bodenwert)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.TechnikPfad)
                .IsUnicode(false);

            // The decimal Nebenkosten property is a plain column on the order. It is separate from
            // the GBNebenkosten rows that link to the order through the required C_Auftrag key
            // configured below.
            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Nebenkosten)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Festpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.Normalherstellungskosten)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.WMSName)
                .IsUnicode(false);

            // The six XRechnung reference fields are stored as varchar like the other text
            // columns.
            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.XRechnungProjektnummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.XRechnungProjektname)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.XRechnungVertragsnummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.XRechnungGeschäftsnummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.XRechnungBestellnummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftrag>()
                .Property(e => e.XRechnungVergabenummer)
                .IsUnicode(false);

            // A C_GBKaufartikel row needs an order here, while its article link stays optional. A
            // purchase article can therefore be saved with an order and no article, but never
            // without an order.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.C_GBKaufartikel)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // Offers keep only the order key, without a navigation back to the order.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBAngebot)
                .WithRequired()
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // Self-reference on orders: C_Auftrag_Hauptauftrag links a sub-order to its main
            // order. GBAuftrag2 is the main order and GBAuftrag1 lists the sub-orders; null marks
            // an order that has no main order.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBAuftrag1)
                .WithOptional(e => e.GBAuftrag2)
                .HasForeignKey(e => e.C_Auftrag_Hauptauftrag);

            // This is the order end of the GBAuftragAdresse link; an order that has address links
            // cannot be deleted until they are removed.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBAuftragAdresse)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // A GBAuftragGemarkung row belongs to one order and one GBGemarkung, both required;
            // its address and Flurstücksinfo links are optional.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBAuftragGemarkung)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // This uses the same shared-primary-key shape as the address user data:
            // GBAuftragUserdaten's key is the order's key, so an order has at most one such row.
            modelBuilder.Entity<GBAuftrag>()
                .HasOptional(e => e.GBAuftragUserdaten)
                .WithRequired(e => e.GBAuftrag);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBBemerkung)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBDienstreise)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag);

            // GBDokument refers to orders through C_Auftrag_FolgeAuftrag, not through a key named
            // C_Auftrag.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBDokument)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag_FolgeAuftrag);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBDruckliste)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBEingangsrechnung)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag);

            // A GBLagerortHistorie row must name an order, while its Lagerort and its user are
            // optional.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBLagerortHistorie)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // GBNebenkosten rows must name an order, an Abrechnungsart and a Nebenkostenart. They
            // may also name a Vorgang and a GBRechnungsdatenArtikelstamm row. Deleting any of the
            // required principals fails while cost rows still refer to it.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBNebenkosten)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // A GBRechnung needs an order, a company (GBFirma.GBRechnung) and a Vorgang
            // (GBVorgang.GBRechnung); its Kostenstelle and Rechnungsdaten links are optional.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBRechnung)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBRechnungsansatz)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBRechnungsdaten)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBRechnungstext)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // A Schätzung needs both an order and a Mitarbeitergruppe; the group side is
            // configured through GBMitarbeitergruppe.GBSchätzung.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBSchätzung)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // A GBTagezeile may exist without an order, but it must have an employee and a
            // Tätigkeitsart, both configured from those types below.
            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBTagezeile)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBTermin)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBVorgang)
                .WithOptional(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag);

            modelBuilder.Entity<GBAuftrag>()
                .HasMany(e => e.GBAuftragAdresseInfo)
                .WithRequired(e => e.GBAuftrag)
                .HasForeignKey(e => e.C_Auftrag)
                .WillCascadeOnDelete(false);

            // Flur, Flurstück, Grundbuchblatt and Buchungsnr are string properties stored as
            // varchar. A value such as "007" keeps its leading zeros, and the database orders
            // these values as text.
            modelBuilder.Entity<GBAuftragGemarkung>()
                .Property(e => e.Flur)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragGemarkung>()
                .Property(e => e.Flurstück)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragGemarkung>()
                .Property(e => e.Grundbuchblatt)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragGemarkung>()
                .Property(e => e.Buchungsnr)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // nächste_Nummer, erste_Nummer, letzte_Nummer and the two Inkrement properties are
            // strings mapped to varchar, so the database compares and sorts them as text: "10"
            // sorts before "9". Any arithmetic on them has to parse the text first.
            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.nächste_Nummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.erste_Nummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.letzte_Nummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Inkrement_je_Auftrag)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Inkrement_je_Jahr)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Schätzung)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Finanzposition)
                .IsUnicode(false);

            // C_Auftragsdaten and Planung are varchar text as well.
            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.C_Auftragsdaten)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragsart>()
                .Property(e => e.Planung)
                .IsUnicode(false);

            // Every order has an order type through C_Auftragsart, so a type that still has orders
            // cannot be deleted.
            modelBuilder.Entity<GBAuftragsart>()
                .HasMany(e => e.GBAuftrag)
                .WithRequired(e => e.GBAuftragsart)
                .HasForeignKey(e => e.C_Auftragsart)
                .WillCascadeOnDelete(false);

            // GBAuftragsart has two independent optional self-references. C_Auftragsart_Abschnitt
            // pairs GBAuftragsart2, the referenced type, with the collection GBAuftragsart1.
            // C_Auftragsart_Auftragsnummernzähler pairs GBAuftragsart3 with GBAuftragsart11. The
            // numbers on the two ends do not line up, so check the pairing here before using one
            // of these navigations.
            modelBuilder.Entity<GBAuftragsart>()
                .HasMany(e => e.GBAuftragsart1)
                .WithOptional(e => e.GBAuftragsart2)
                .HasForeignKey(e => e.C_Auftragsart_Abschnitt);

            modelBuilder.Entity<GBAuftragsart>()
                .HasMany(e => e.GBAuftragsart11)
                .WithOptional(e => e.GBAuftragsart3)
                .HasForeignKey(e => e.C_Auftragsart_Auftragsnummernzähler);

            // Three implicit join tables attach Mitarbeitergruppe, Tätigkeitsart and Vorgangsart
            // sets to an order type. In each, the left key #Auftragsart points at GBAuftragsart
            // and the right key points at the other type.
            modelBuilder.Entity<GBAuftragsart>()
                .HasMany(e => e.GBMitarbeitergruppe)
                .WithMany(e => e.GBAuftragsart)
                .Map(m => m.ToTable("GBAuftragsartMitarbeitergruppe").MapLeftKey("#Auftragsart")
                .MapRightKey("#Mitarbeitergruppe"));

            modelBuilder.Entity<GBAuftragsart>()
                .HasMany(e => e.GBTätigkeitsart)
                .WithMany(e => e.GBAuftragsart)
                .Map(m => m.ToTable("GBAuftragsartTätigkeitsart").MapLeftKey("#Auftragsart")
                .MapRightKey("#Tätigkeitsart"));

            modelBuilder.Entity<GBAuftragsart>()
                .HasMany(e => e.GBVorgangsart)
                .WithMany(e => e.GBAuftragsart)
                .Map(m => m.ToTable("GBAuftragsartVorgangsart").MapLeftKey("#Auftragsart")
                .MapRightKey("#Vorgangsart"));

            modelBuilder.Entity<GBAuftragsliste>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Orders are grouped into lists through GBAuftragAuftragsliste, with #Auftragsliste as
            // the left key and #Auftrag as the right key. Changing membership touches only join
            // rows.
            modelBuilder.Entity<GBAuftragsliste>()
                .HasMany(e => e.GBAuftrag)
                .WithMany(e => e.GBAuftragsliste)
                .Map(m => m.ToTable("GBAuftragAuftragsliste").MapLeftKey("#Auftragsliste")
                .MapRightKey("#Auftrag"));

            modelBuilder.Entity<GBAuslagenart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuslagenart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // An Auslagenart is optional on each GBDienstreiseMitarbeiter row.
            modelBuilder.Entity<GBAuslagenart>()
                .HasMany(e => e.GBDienstreiseMitarbeiter)
                .WithOptional(e => e.GBAuslagenart)
                .HasForeignKey(e => e.C_Auslagenart);

            modelBuilder.Entity<GBBeginnEndeOrt>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBBeginnEndeOrt>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // GBDienstreiseMitarbeiter has two required keys into GBBeginnEndeOrt:
            // C_BeginnEndeOrt_BeginnOrt with navigation GBBeginnEndeOrt, and
            // C_BeginnEndeOrt_EndeOrt with navigation GBBeginnEndeOrt1. Both keys may point at the
            // same place. A place used as either start or end on any row cannot be deleted.
            modelBuilder.Entity<GBBeginnEndeOrt>()
                .HasMany(e => e.GBDienstreiseMitarbeiter)
                .WithRequired(e => e.GBBeginnEndeOrt)
                .HasForeignKey(e => e.C_BeginnEndeOrt_BeginnOrt)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBBeginnEndeOrt>()
                .HasMany(e => e.GBDienstreiseMitarbeiter1)
                .WithRequired(e => e.GBBeginnEndeOrt1)
                .HasForeignKey(e => e.C_BeginnEndeOrt_EndeOrt)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBBegründung>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBBegründung>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBBegründung>()
                .HasMany(e => e.GBDienstreise)
                .WithOptional(e => e.GBBegründung)
                .HasForeignKey(e => e.C_Begründung);

            modelBuilder.Entity<GBBemerkungsart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBBemerkungsart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Every remark needs a Bemerkungsart; the type cannot be deleted while remarks use it.
            modelBuilder.Entity<GBBemerkungsart>()
                .HasMany(e => e.GBBemerkung)
                .WithRequired(e => e.GBBemerkungsart)
                .HasForeignKey(e => e.C_Bemerkungsart)
                .WillCascadeOnDelete(false);

            // The GBBenutzer text fields, including Diktatzeichen, Unterschrift and TapiAddress,
            // are varchar.
            modelBuilder.Entity<GBBenutzer>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBBenutzer>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBBenutzer>()
                .Property(e => e.Diktatzeichen)
                .IsUnicode(false);

            modelBuilder.Entity<GBBenutzer>()
                .Property(e => e.Unterschrift)
                .IsUnicode(false);

            modelBuilder.Entity<GBBenutzer>()
                .Property(e => e.TapiAddress)
                .IsUnicode(false);

            // Three optional keys on GBAdresse point at users. C_Benutzer__angelegt pairs with
            // GBBenutzer and GBAdresse, C_Benutzer__geändert with GBBenutzer1 and GBAdresse1, and
            // C_Benutzer__anonymisiert with GBBenutzer2 and GBAdresse2. Deleting a user nulls
            // these keys on loaded addresses. The double underscores are part of the property
            // names.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer__angelegt);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBAdresse1)
                .WithOptional(e => e.GBBenutzer1)
                .HasForeignKey(e => e.C_Benutzer__geändert);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBAdresse2)
                .WithOptional(e => e.GBBenutzer2)
                .HasForeignKey(e => e.C_Benutzer__anonymisiert);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBBemerkung)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer_Bearbeiter);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBBookmark)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer);

            // A GBDokumentMonitor row needs the user in C_Benutzer_Bearbeiter and a
            // GBDokumentInfo, configured through GBDokumentInfo below. Neither side cascades.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBDokumentMonitor)
                .WithRequired(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer_Bearbeiter)
                .WillCascadeOnDelete(false);

            // A GBDokumentInfo row needs a user here and a GBDokument through
            // GBDokument.GBDokumentInfo.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBDokumentInfo)
                .WithRequired(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer)
                .WillCascadeOnDelete(false);

            // A GBDruckart may belong to a user, to a computer (GBComputer.GBDruckart), to both or
            // to neither. The two nullable keys are independent of each other.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBDruckart)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer);

            // GBDruckliste reaches GBBenutzer twice. C_Benutzer pairs with GBBenutzer and
            // GBDruckliste here; C_Benutzer_Übergeben_von pairs with GBBenutzer1 and GBDruckliste1
            // further down.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBDruckliste)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBEingangsrechnung)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer_Prüfer);

            // KostatWeb rows need a user and a GBRechnungsdaten row, and neither link cascades.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBKostatWeb)
                .WithRequired(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBLagerortHistorie)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer);

            // GBMessage also has two user keys. C_Benutzer_Sender pairs with GBBenutzer and the
            // collection GBMessage, while C_Benutzer pairs with GBBenutzer1 and GBMessage1. The
            // string property Sender on GBMessage is a separate text column, not one of these
            // keys.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBMessage)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer_Sender);

            // An employee may be linked to a user through C_Benutzer; null leaves the employee
            // without one.
            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBMitarbeiter)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBVorgang)
                .WithOptional(e => e.GBBenutzer)
                .HasForeignKey(e => e.C_Benutzer_Bearbeiter);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBMessage1)
                .WithOptional(e => e.GBBenutzer1)
                .HasForeignKey(e => e.C_Benutzer);

            modelBuilder.Entity<GBBenutzer>()
                .HasMany(e => e.GBDruckliste1)
                .WithOptional(e => e.GBBenutzer1)
                .HasForeignKey(e => e.C_Benutzer_Übergeben_von);

            modelBuilder.Entity<GBBenutzereinstellungen>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Unlike the neighbouring required relationships, this one does not call
            // WillCascadeOnDelete(false), so Code First's cascade for required relationships stays
            // in force. Deleting a GBBenutzereinstellungen row also deletes its loaded
            // GBBenutzereinstellungenDetails rows, and the constraint cascades in the database
            // when EF created the schema.
            modelBuilder.Entity<GBBenutzereinstellungen>()
                .HasMany(e => e.GBBenutzereinstellungenDetails)
                .WithRequired(e => e.GBBenutzereinstellungen)
                .HasForeignKey(e => e.C_Benutzereinstellungen);

            modelBuilder.Entity<GBBlz>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Name and BIC of a GBBlz row are varchar.
            modelBuilder.Entity<GBBlz>()
                .Property(e => e.BIC)
                .IsUnicode(false);

            modelBuilder.Entity<GBBookmark>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBBookmark>()
                .Property(e => e.TableName)
                .IsUnicode(false);

            // A GBBuchung needs a company (GBFirma.GBBuchung) and an account in C_Konto
            // (GBKonto.GBBuchung1). Its Buchungsart, Gegenkonto, Kostenstelle, Eingangsrechnung,
            // Nebenkosten and Rechnung keys are all optional. Betrag uses the shared
            // decimal(19,4).
            modelBuilder.Entity<GBBuchung>()
                .Property(e => e.Betrag)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBBuchung>()
                .Property(e => e.Belegnr)
                .IsUnicode(false);

            modelBuilder.Entity<GBBuchung>()
                .Property(e => e.Buchungstext)
                .IsUnicode(false);

            modelBuilder.Entity<GBBuchung>()
                .Property(e => e.RechnungsNr)
                .IsUnicode(false);

            modelBuilder.Entity<GBBuchungsart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBBuchungsart>()
                .HasMany(e => e.GBBuchung)
                .WithOptional(e => e.GBBuchungsart)
                .HasForeignKey(e => e.C_Buchungsart);

            // LandKurzname, Kurzname and Name of a Bundesland are varchar; addresses reference a
            // Bundesland optionally through C_Bundesland.
            modelBuilder.Entity<GBBundesland>()
                .Property(e => e.LandKurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBBundesland>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBBundesland>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBBundesland>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBBundesland)
                .HasForeignKey(e => e.C_Bundesland);

            modelBuilder.Entity<GBComputer>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBComputer>()
                .Property(e => e.TapiAddress)
                .IsUnicode(false);

            modelBuilder.Entity<GBComputer>()
                .HasMany(e => e.GBDruckart)
                .WithOptional(e => e.GBComputer)
                .HasForeignKey(e => e.C_Computer);

            // A GBDienstreise needs a Gemarkung, a vehicle and a Reiseart, all configured from
            // those types, and may carry an order, a Begründung and an instrument. It owns its
            // GBDienstreiseMitarbeiter rows through the required C_Dienstreise key without
            // cascade. A trip that still has such rows cannot be deleted directly.
            modelBuilder.Entity<GBDienstreise>()
                .Property(e => e.Bemerkung)
                .IsUnicode(false);

            modelBuilder.Entity<GBDienstreise>()
                .HasMany(e => e.GBDienstreiseMitarbeiter)
                .WithRequired(e => e.GBDienstreise)
                .HasForeignKey(e => e.C_Dienstreise)
                .WillCascadeOnDelete(false);

            // Auslagen on each GBDienstreiseMitarbeiter row is a decimal(19,4) amount.
            modelBuilder.Entity<GBDienstreiseMitarbeiter>()
                .Property(e => e.Auslagen)
                .HasPrecision(19, 4);
    
            // Name and Dokumenttyp of a document are varchar.
            modelBuilder.Entity<GBDokument>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBDokument>()
                .Property(e => e.Dokumenttyp)
                .IsUnicode(false);

            // GBDokumentInfo rows belong to one GBDokument through the required C_Dokument.
            // Together with the optional C_DokumentInfo_Original key below, the two tables refer
            // to each other.
            modelBuilder.Entity<GBDokument>()
                .HasMany(e => e.GBDokumentInfo)
                .WithRequired(e => e.GBDokument)
                .HasForeignKey(e => e.C_Dokument)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBDokument>()
                .HasMany(e => e.GBDruckliste)
                .WithOptional(e => e.GBDokument)
                .HasForeignKey(e => e.C_Dokument);

            modelBuilder.Entity<GBDokument>()
                .HasMany(e => e.GBVorgang)
                .WithOptional(e => e.GBDokument)
                .HasForeignKey(e => e.C_Dokument);

            modelBuilder.Entity<GBDokumentBemerkung>()
                .HasMany(e => e.GBBenutzer)
                .WithOptional(e => e.GBDokumentBemerkung)
                .HasForeignKey(e => e.C_DokumentBemerkung_Dokumentbemerkung_lesen);

            modelBuilder.Entity<GBDokumentBemerkung>()
                .HasMany(e => e.GBBenutzer1)
                .WithOptional(e => e.GBDokumentBemerkung1)
                .HasForeignKey(e => e.C_DokumentBemerkung_Dokumentbemerkung_schreiben);

            // GBDokument.C_DokumentInfo_Original is an optional key back into GBDokumentInfo,
            // navigated by GBDokumentInfo1 and listed in GBDokument1. A GBDokumentInfo in turn
            // requires its GBDokument. A new document and a new info that point at each other in
            // one SaveChanges therefore form a cycle that EF6 cannot order. Setting the optional
            // key in a later save avoids the cycle.
            modelBuilder.Entity<GBDokumentInfo>()
                .HasMany(e => e.GBDokument1)
                .WithOptional(e => e.GBDokumentInfo1)
                .HasForeignKey(e => e.C_DokumentInfo_Original);

            modelBuilder.Entity<GBDokumentInfo>()
                .HasMany(e => e.GBDokumentMonitor)
                .WithRequired(e => e.GBDokumentInfo)
                .HasForeignKey(e => e.C_DokumentInfo)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBDruckart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // The Konfig text of a print type is varchar.
            modelBuilder.Entity<GBDruckart>()
                .Property(e => e.Konfig)
                .IsUnicode(false);

            // Documents and print list entries may each name a GBDruckart or leave the key null.
            modelBuilder.Entity<GBDruckart>()
                .HasMany(e => e.GBDokument)
                .WithOptional(e => e.GBDruckart)
                .HasForeignKey(e => e.C_Druckart);

            modelBuilder.Entity<GBDruckart>()
                .HasMany(e => e.GBDruckliste)
                .WithOptional(e => e.GBDruckart)
                .HasForeignKey(e => e.C_Druckart);

            // DruckHost and DruckMeldung are varchar. The print list's links to address, order,
            // the two users, document and print type are all optional.
            modelBuilder.Entity<GBDruckliste>()
                .Property(e => e.DruckHost)
                .IsUnicode(false);

            modelBuilder.Entity<GBDruckliste>()
                .Property(e => e.DruckMeldung)
                .IsUnicode(false);

            modelBuilder.Entity<GBEingangsrechnung>()
                .Property(e => e.Rechnungsnr)
                .IsUnicode(false);

            // Bookings may point at an incoming invoice through C_Eingangsrechnung.
            modelBuilder.Entity<GBEingangsrechnung>()
                .HasMany(e => e.GBBuchung)
                .WithOptional(e => e.GBEingangsrechnung)
                .HasForeignKey(e => e.C_Eingangsrechnung);

            // Kapitel, Buchungstyp and Text of a GBErlösart are varchar.
            modelBuilder.Entity<GBErlösart>()
                .Property(e => e.Kapitel)
                .IsUnicode(false);

            modelBuilder.Entity<GBErlösart>()
                .Property(e => e.Buchungstyp)
                .IsUnicode(false);

            modelBuilder.Entity<GBErlösart>()
                .Property(e => e.Text)
                .IsUnicode(false);

            modelBuilder.Entity<GBErlöskonto>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // GBErlöskonto sits between master articles and accounts. A master article may name an
            // Erlöskonto, which may in turn name a GBKonto; both links are optional.
            modelBuilder.Entity<GBErlöskonto>()
                .HasMany(e => e.GBArtikelstamm)
                .WithOptional(e => e.GBErlöskonto)
                .HasForeignKey(e => e.C_Erlöskonto);

            modelBuilder.Entity<GBFingerprintDevice>()
                .Property(e => e.DeviceInstanceId)
                .IsUnicode(false);

            modelBuilder.Entity<GBFingerprintDevice>()
                .Property(e => e.DeviceName)
                .IsUnicode(false);

            // Each GBMitarbeiterFingerprint row needs a device through C_GBFingerPrintDevice and
            // an employee through C_Mitarbeiter; neither link cascades.
            modelBuilder.Entity<GBFingerprintDevice>()
                .HasMany(e => e.GBMitarbeiterFingerprint)
                .WithRequired(e => e.GBFingerprintDevice)
                .HasForeignKey(e => e.C_GBFingerPrintDevice)
                .WillCascadeOnDelete(false);

            // The GBFirma text fields, including Lizenzname, Stammnummer and GläubigerID, are
            // varchar.
            modelBuilder.Entity<GBFirma>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBFirma>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBFirma>()
                .Property(e => e.Lizenzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBFirma>()
                .Property(e => e.Stammnummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBFirma>()
                .Property(e => e.GläubigerID)
                .IsUnicode(false);

            // GBFirma is the required principal of seven dependents configured here: orders, order
            // types, bookings, vehicles, employees, transfers and invoices. None of them cascades,
            // so a company can be deleted only after all seven sets are empty.
            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBAuftrag)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBAuftragsart)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBBuchung)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBKraftfahrzeug)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBMitarbeiter)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBÜberweisung)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFirma>()
                .HasMany(e => e.GBRechnung)
                .WithRequired(e => e.GBFirma)
                .HasForeignKey(e => e.C_Firma)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBFlurstücksinfo>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBFlurstücksinfo>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // GBAuftragGemarkung may name a Flurstücksinfo through C_Flurstücksinfo.
            modelBuilder.Entity<GBFlurstücksinfo>()
                .HasMany(e => e.GBAuftragGemarkung)
                .WithOptional(e => e.GBFlurstücksinfo)
                .HasForeignKey(e => e.C_Flurstücksinfo);

            modelBuilder.Entity<GBFunktion>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // An address may name a Funktion through C_Funktion.
            modelBuilder.Entity<GBFunktion>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBFunktion)
                .HasForeignKey(e => e.C_Funktion);

            modelBuilder.Entity<GBGemarkung>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Bodenrichtwert uses decimal(19,4); the Schlüssel of the Gemarkung that follows is
            // varchar.
            modelBuilder.Entity<GBGemarkung>()
                .Property(e => e.Bodenrichtwert)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBGemarkung>()
                .Property(e => e.Schlüssel)
                .IsUnicode(false);

            // GBAuftragGemarkung, GBDienstreise and GBGemarkungAdresse rows all require a
            // Gemarkung. A Gemarkung cannot be deleted while any of them refers to it.
            modelBuilder.Entity<GBGemarkung>()
                .HasMany(e => e.GBAuftragGemarkung)
                .WithRequired(e => e.GBGemarkung)
                .HasForeignKey(e => e.C_Gemarkung)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGemarkung>()
                .HasMany(e => e.GBDienstreise)
                .WithRequired(e => e.GBGemarkung)
                .HasForeignKey(e => e.C_Gemarkung)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGemarkung>()
                .HasMany(e => e.GBGemarkungAdresse)
                .WithRequired(e => e.GBGemarkung)
                .HasForeignKey(e => e.C_Gemarkung)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGemarkungsBezirk>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // These calls build the region hierarchy. GBGemarkungsLand sits above Bezirk, Kreis,
            // Gemeinde and Gemarkung; Bezirk above Kreis, Gemeinde and Gemarkung; Kreis above
            // Gemeinde and Gemarkung; Gemeinde above Gemarkung. Every one of these keys is
            // optional, and a lower record holds a separate key for each higher level. A
            // Gemarkung, for example, carries C_GemarkungsLand, C_GemarkungsBezirk,
            // C_GemarkungsKreis and C_GemarkungsGemeinde side by side, and this mapping does not
            // tie those keys to one another.
            modelBuilder.Entity<GBGemarkungsBezirk>()
                .HasMany(e => e.GBGemarkung)
                .WithOptional(e => e.GBGemarkungsBezirk)
                .HasForeignKey(e => e.C_GemarkungsBezirk);

            modelBuilder.Entity<GBGemarkungsBezirk>()
                .HasMany(e => e.GBGemarkungsKreis)
                .WithOptional(e => e.GBGemarkungsBezirk)
                .HasForeignKey(e => e.C_GemarkungsBezirk);

            modelBuilder.Entity<GBGemarkungsBezirk>()
                .HasMany(e => e.GBGemarkungsGemeinde)
                .WithOptional(e => e.GBGemarkungsBezirk)
                .HasForeignKey(e => e.C_GemarkungsBezirk);

            // Each region level also has its own address link table, and that table's region key
            // is required.
            modelBuilder.Entity<GBGemarkungsBezirk>()
                .HasMany(e => e.GBGemarkungsBezirkAdresse)
                .WithRequired(e => e.GBGemarkungsBezirk)
                .HasForeignKey(e => e.C_GemarkungsBezirk)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGemarkungsGemeinde>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // The Schlüssel of a Gemeinde is varchar, like the Gemarkung's Schlüssel.
            modelBuilder.Entity<GBGemarkungsGemeinde>()
                .Property(e => e.Schlüssel)
                .IsUnicode(false);

            modelBuilder.Entity<GBGemarkungsGemeinde>()
                .HasMany(e => e.GBGemarkung)
                .WithOptional(e => e.GBGemarkungsGemeinde)
                .HasForeignKey(e => e.C_GemarkungsGemeinde);

            modelBuilder.Entity<GBGemarkungsGemeinde>()
                .HasMany(e => e.GBGemarkungsGemeindeAdresse)
                .WithRequired(e => e.GBGemarkungsGemeinde)
                .HasForeignKey(e => e.C_GemarkungsGemeinde)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGemarkungsKreis>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBGemarkungsKreis>()
                .HasMany(e => e.GBGemarkung)
                .WithOptional(e => e.GBGemarkungsKreis)
                .HasForeignKey(e => e.C_GemarkungsKreis);

            modelBuilder.Entity<GBGemarkungsKreis>()
                .HasMany(e => e.GBGemarkungsGemeinde)
                .WithOptional(e => e.GBGemarkungsKreis)
                .HasForeignKey(e => e.C_GemarkungsKreis);

            modelBuilder.Entity<GBGemarkungsKreis>()
                .HasMany(e => e.GBGemarkungsKreisAdresse)
                .WithRequired(e => e.GBGemarkungsKreis)
                .HasForeignKey(e => e.C_GemarkungsKreis)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGemarkungsLand>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBGemarkungsLand>()
                .HasMany(e => e.GBGemarkung)
                .WithOptional(e => e.GBGemarkungsLand)
                .HasForeignKey(e => e.C_GemarkungsLand);

            modelBuilder.Entity<GBGemarkungsLand>()
                .HasMany(e => e.GBGemarkungsBezirk)
                .WithOptional(e => e.GBGemarkungsLand)
                .HasForeignKey(e => e.C_GemarkungsLand);

            modelBuilder.Entity<GBGemarkungsLand>()
                .HasMany(e => e.GBGemarkungsGemeinde)
                .WithOptional(e => e.GBGemarkungsLand)
                .HasForeignKey(e => e.C_GemarkungsLand);

            modelBuilder.Entity<GBGemarkungsLand>()
                .HasMany(e => e.GBGemarkungsKreis)
                .WithOptional(e => e.GBGemarkungsLand)
                .HasForeignKey(e => e.C_GemarkungsLand);

            modelBuilder.Entity<GBGemarkungsLand>()
                .HasMany(e => e.GBGemarkungsLandAdresse)
                .WithRequired(e => e.GBGemarkungsLand)
                .HasForeignKey(e => e.C_GemarkungsLand)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBGEOgrafHistorie>()
                .HasMany(e => e.GBVorgang)
                .WithOptional(e => e.GBGEOgrafHistorie)
                .HasForeignKey(e => e.C_GEOgrafHistorie);

            // A GEOgraf history row needs a GEOgraf project; Vorgang rows may point at a history
            // row through GBGEOgrafHistorie.GBVorgang.
            modelBuilder.Entity<GBGEOgrafProjekt>()
                .HasMany(e => e.GBGEOgrafHistorie)
                .WithRequired(e => e.GBGEOgrafProjekt)
                .HasForeignKey(e => e.C_GEOgrafProjekt)
                .WillCascadeOnDelete(false);

            // Kapitel, iniVar and Wert of an installation entry are varchar.
            modelBuilder.Entity<GBInstallation>()
                .Property(e => e.Kapitel)
                .IsUnicode(false);

            modelBuilder.Entity<GBInstallation>()
                .Property(e => e.iniVar)
                .IsUnicode(false);

            modelBuilder.Entity<GBInstallation>()
                .Property(e => e.Wert)
                .IsUnicode(false);
    
            modelBuilder.Entity<GBInstrument>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // An instrument is optional for both trips and vehicles.
            modelBuilder.Entity<GBInstrument>()
                .HasMany(e => e.GBDienstreise)
                .WithOptional(e => e.GBInstrument)
                .HasForeignKey(e => e.C_Instrument);

            modelBuilder.Entity<GBInstrument>()
                .HasMany(e => e.GBKraftfahrzeug)
                .WithOptional(e => e.GBInstrument)
                .HasForeignKey(e => e.C_Instrument);

            modelBuilder.Entity<GBKonto>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBKonto>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // GBAdresse has two optional account keys: C_Konto pairs with GBKonto and GBAdresse,
            // and C_Konto_Kreditor pairs with GBKonto1 and GBAdresse1.
            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBKonto)
                .HasForeignKey(e => e.C_Konto);

            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBAdresse1)
                .WithOptional(e => e.GBKonto1)
                .HasForeignKey(e => e.C_Konto_Kreditor);

            // An order type may name an account through C_Konto_Erlöskonto.
            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBAuftragsart)
                .WithOptional(e => e.GBKonto)
                .HasForeignKey(e => e.C_Konto_Erlöskonto);

            // GBBuchung's two account keys differ in both nullability and naming. The optional
            // C_Konto_Gegenkonto pairs with GBKonto and the collection GBBuchung, while the
            // required C_Konto pairs with GBKonto1 and GBBuchung1. GBKonto.GBBuchung therefore
            // lists bookings by their Gegenkonto, not by C_Konto. An account named in C_Konto
            // cannot be deleted while bookings refer to it.
            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBBuchung)
                .WithOptional(e => e.GBKonto)
                .HasForeignKey(e => e.C_Konto_Gegenkonto);

            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBBuchung1)
                .WithRequired(e => e.GBKonto1)
                .HasForeignKey(e => e.C_Konto)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBErlöskonto)
                .WithOptional(e => e.GBKonto)
                .HasForeignKey(e => e.C_Konto);

            // GBRechnungsmodul likewise has two optional account keys: C_Abschlagskonto pairs with
            // GBKonto and GBRechnungsmodul, and C_Konto pairs with GBKonto1 and GBRechnungsmodul1.
            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBRechnungsmodul)
                .WithOptional(e => e.GBKonto)
                .HasForeignKey(e => e.C_Abschlagskonto);

            modelBuilder.Entity<GBKonto>()
                .HasMany(e => e.GBRechnungsmodul1)
                .WithOptional(e => e.GBKonto1)
                .HasForeignKey(e => e.C_Konto);

            // Kurzname, Name and Beschreibung of a Kostenstelle are varchar; bookings, incoming
            // invoices and invoices may each name one Kostenstelle.
            modelBuilder.Entity<GBKostenstelle>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBKostenstelle>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBKostenstelle>()
                .Property(e => e.Beschreibung)
                .IsUnicode(false);

            modelBuilder.Entity<GBKostenstelle>()
                .HasMany(e => e.GBBuchung)
                .WithOptional(e => e.GBKostenstelle)
                .HasForeignKey(e => e.C_Kostenstelle);

            modelBuilder.Entity<GBKostenstelle>()
                .HasMany(e => e.GBEingangsrechnung)
                .WithOptional(e => e.GBKostenstelle)
                .HasForeignKey(e => e.C_Kostenstelle);

            modelBuilder.Entity<GBKostenstelle>()
                .HasMany(e => e.GBRechnung)
                .WithOptional(e => e.GBKostenstelle)
                .HasForeignKey(e => e.C_Kostenstelle);

            modelBuilder.Entity<GBKraftfahrzeug>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Each trip needs a vehicle. A vehicle itself needs a company and may name an
            // instrument and an employee through C_Mitarbeiter_Fahrer.
            modelBuilder.Entity<GBKraftfahrzeug>()
                .HasMany(e => e.GBDienstreise)
                .WithRequired(e => e.GBKraftfahrzeug)
                .HasForeignKey(e => e.C_Kraftfahrzeug)
                .WillCascadeOnDelete(false);
    
            modelBuilder.Entity<GBLagerort>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBLagerort>()
                .HasMany(e => e.GBAuftrag)
                .WithOptional(e => e.GBLagerort)
                .HasForeignKey(e => e.C_Lagerort);

            // Lagerort rows nest through C_Lagerort_übergeordnet: GBLagerort2 is the parent,
            // GBLagerort1 lists the children, and the key is null at the top. Orders and history
            // rows may each name a Lagerort.
            modelBuilder.Entity<GBLagerort>()
                .HasMany(e => e.GBLagerort1)
                .WithOptional(e => e.GBLagerort2)
                .HasForeignKey(e => e.C_Lagerort_übergeordnet);

            modelBuilder.Entity<GBLagerort>()
                .HasMany(e => e.GBLagerortHistorie)
                .WithOptional(e => e.GBLagerort)
                .HasForeignKey(e => e.C_Lagerort);

            modelBuilder.Entity<GBLand>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBLand>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // SAPid is a char column like GBAdresstyp.Kurzname, so values read back carry trailing
            // spaces up to the column length.
            modelBuilder.Entity<GBLand>()
                .Property(e => e.SAPid)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<GBLand>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBLand)
                .HasForeignKey(e => e.C_Land);

            modelBuilder.Entity<GBLohnart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Each Lohnexport row requires a Lohnart and may name an employee.
            modelBuilder.Entity<GBLohnart>()
                .HasMany(e => e.GBLohnexport)
                .WithRequired(e => e.GBLohnart)
                .HasForeignKey(e => e.C_Lohnart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBManagementCockpit>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Sender, Tabelle and Host of a message are varchar.
            modelBuilder.Entity<GBMessage>()
                .Property(e => e.Sender)
                .IsUnicode(false);

            modelBuilder.Entity<GBMessage>()
                .Property(e => e.Tabelle)
                .IsUnicode(false);

            modelBuilder.Entity<GBMessage>()
                .Property(e => e.Host)
                .IsUnicode(false);

            // In the GBMitarbeiter settings that follow, the text fields from Name to SV_Schlüssel
            // are varchar and KostenProStd is decimal(19,4).
            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.Raum)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.Telefon)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.Handy)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.Fax)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.Email)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.KostenProStd)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.SV_Nummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .Property(e => e.SV_Schlüssel)
                .IsUnicode(false);

            // GBAuftrag has two optional keys into GBMitarbeiter. C_Mitarbeiter_VorOrtTermin pairs
            // with GBMitarbeiter and GBAuftrag, and C_Mitarbeiter_verantwortlich pairs with
            // GBMitarbeiter1 and GBAuftrag1.
            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBAuftrag)
                .WithOptional(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter_VorOrtTermin);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBAuftrag1)
                .WithOptional(e => e.GBMitarbeiter1)
                .HasForeignKey(e => e.C_Mitarbeiter_verantwortlich);

            // An employee is the required principal of several record types:
            // DienstreiseMitarbeiter, Fingerprint, Stechuhr, Tagestamm, Tagezeile and
            // TruppMitarbeiter rows, plus the appointments they created. None of these
            // relationships cascades, so an employee with any such record cannot be deleted.
            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBDienstreiseMitarbeiter)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBKraftfahrzeug)
                .WithOptional(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter_Fahrer);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBLohnexport)
                .WithOptional(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBMitarbeiterFingerprint)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBStechuhr)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBTagestamm)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBTagezeile)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBTruppMitarbeiter)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter)
                .WillCascadeOnDelete(false);

            // This uses the shared-key one-to-zero-or-one shape again, so an employee has at most
            // one GBMitarbeiterUserdaten row, keyed by the employee's key.
            modelBuilder.Entity<GBMitarbeiter>()
                .HasOptional(e => e.GBMitarbeiterUserdaten)
                .WithRequired(e => e.GBMitarbeiter);

            // GBTermin has a required creator key, C_Mitarbeiter_erzeugt_von, paired with
            // GBMitarbeiter and GBTermin. It also has an optional C_Mitarbeiter_geändert_von,
            // paired with GBMitarbeiter1 and GBTermin1.
            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBTermin)
                .WithRequired(e => e.GBMitarbeiter)
                .HasForeignKey(e => e.C_Mitarbeiter_erzeugt_von)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeiter>()
                .HasMany(e => e.GBTermin1)
                .WithOptional(e => e.GBMitarbeiter1)
                .HasForeignKey(e => e.C_Mitarbeiter_geändert_von);

            modelBuilder.Entity<GBMitarbeitergruppe>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeitergruppe>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Each employee belongs to exactly one Mitarbeitergruppe, and a group with employees
            // cannot be deleted.
            modelBuilder.Entity<GBMitarbeitergruppe>()
                .HasMany(e => e.GBMitarbeiter)
                .WithRequired(e => e.GBMitarbeitergruppe)
                .HasForeignKey(e => e.C_Mitarbeitergruppe)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBMitarbeitergruppe>()
                .HasMany(e => e.GBSchätzung)
                .WithRequired(e => e.GBMitarbeitergruppe)
                .HasForeignKey(e => e.C_Mitarbeitergruppe)
                .WillCascadeOnDelete(false);

            // A GBTagezeile may name a group in C_Mitarbeitergruppe_abrechnen_als; null means no
            // group is set on that line.
            modelBuilder.Entity<GBMitarbeitergruppe>()
                .HasMany(e => e.GBTagezeile)
                .WithOptional(e => e.GBMitarbeitergruppe)
                .HasForeignKey(e => e.C_Mitarbeitergruppe_abrechnen_als);

            // Groups and Stundensatz entries are paired through the explicit entity
            // GBMitarbeitergruppeStundensatz, not an implicit join table. Unlike the join tables
            // above, it can carry its own columns, StundensatzInnen and StundensatzAussen. Both of
            // its keys are required.
            modelBuilder.Entity<GBMitarbeitergruppe>()
                .HasMany(e => e.GBMitarbeitergruppeStundensatz)
                .WithRequired(e => e.GBMitarbeitergruppe)
                .HasForeignKey(e => e.C_Mitarbeitergruppe)
                .WillCascadeOnDelete(false);

            // Kündigungsfrist and Personalkennung are strings stored as varchar text, not as
            // numeric or date columns.
            modelBuilder.Entity<GBMitarbeiterUserdaten>()
                .Property(e => e.Kündigungsfrist)
                .IsUnicode(false);

            modelBuilder.Entity<GBMitarbeiterUserdaten>()
                .Property(e => e.Personalkennung)
                .IsUnicode(false);

            modelBuilder.Entity<GBNamenszusatz>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // A Nebenkosten Betrag is decimal(19,4); bookings may refer to a Nebenkosten row
            // through C_Nebenkosten.
            modelBuilder.Entity<GBNebenkosten>()
                .Property(e => e.Betrag)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBNebenkosten>()
                .HasMany(e => e.GBBuchung)
                .WithOptional(e => e.GBNebenkosten)
                .HasForeignKey(e => e.C_Nebenkosten);

            modelBuilder.Entity<GBNebenkostenart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBNebenkostenart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBNebenkostenart>()
                .Property(e => e.Positionsnr_Rechnung)
                .IsUnicode(false);

            // The Preis of a Nebenkostenart is decimal(19,4), while its Positionsnr_Rechnung is
            // text.
            modelBuilder.Entity<GBNebenkostenart>()
                .Property(e => e.Preis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBNebenkostenart>()
                .HasMany(e => e.GBNebenkosten)
                .WithRequired(e => e.GBNebenkostenart)
                .HasForeignKey(e => e.C_Nebenkostenart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBNebenkostengruppe>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBNebenkostengruppe>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBNebenkostengruppe>()
                .Property(e => e.Positionsnr_Rechnung)
                .IsUnicode(false);

            // A Nebenkostenart may belong to a Nebenkostengruppe; a null key leaves it outside any
            // group.
            modelBuilder.Entity<GBNebenkostengruppe>()
                .HasMany(e => e.GBNebenkostenart)
                .WithOptional(e => e.GBNebenkostengruppe)
                .HasForeignKey(e => e.C_Nebenkostengruppe);

            modelBuilder.Entity<GBParameter>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBProjekt>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // An order may belong to a project through C_Projekt.
            modelBuilder.Entity<GBProjekt>()
                .HasMany(e => e.GBAuftrag)
                .WithOptional(e => e.GBProjekt)
                .HasForeignKey(e => e.C_Projekt);

            modelBuilder.Entity<GBRechnung>()
                .Property(e => e.koLand)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnung>()
                .Property(e => e.Buchungszeichen)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnung>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnung>()
                .HasMany(e => e.GBBuchung)
                .WithOptional(e => e.GBRechnung)
                .HasForeignKey(e => e.C_Rechnung);

            // GBRechnung has two optional self-references. C_Rechnung_angerechnet_in pairs
            // GBRechnung2 with GBRechnung1, and C_Rechnung_storniert pairs GBRechnung3 with
            // GBRechnung11. As with the order types, the numbers on the two ends do not match, so
            // use the pairs written here.
            modelBuilder.Entity<GBRechnung>()
                .HasMany(e => e.GBRechnung1)
                .WithOptional(e => e.GBRechnung2)
                .HasForeignKey(e => e.C_Rechnung_angerechnet_in);

            modelBuilder.Entity<GBRechnung>()
                .HasMany(e => e.GBRechnung11)
                .WithOptional(e => e.GBRechnung3)
                .HasForeignKey(e => e.C_Rechnung_storniert);

            modelBuilder.Entity<GBRechnungsansatz>()
                .Property(e => e.Ansatzname)
                .IsUnicode(false);

            // Ansatzname and Daten of a Rechnungsansatz are varchar text.
            modelBuilder.Entity<GBRechnungsansatz>()
                .Property(e => e.Daten)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnungsdaten>()
                .Property(e => e.Ansatzname)
                .IsUnicode(false);

            // Offers and invoices refer to a GBRechnungsdaten row through nullable keys. KostatWeb
            // and GBRechnungsdatenArtikelstamm rows refer to it through required keys. Those
            // required rows must be removed before the Rechnungsdaten row can be deleted.
            modelBuilder.Entity<GBRechnungsdaten>()
                .HasMany(e => e.GBAngebot)
                .WithOptional(e => e.GBRechnungsdaten)
                .HasForeignKey(e => e.C_Rechnungsdaten);

            modelBuilder.Entity<GBRechnungsdaten>()
                .HasMany(e => e.GBKostatWeb)
                .WithRequired(e => e.GBRechnungsdaten)
                .HasForeignKey(e => e.C_Rechnungsdaten)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBRechnungsdaten>()
                .HasMany(e => e.GBRechnung)
                .WithOptional(e => e.GBRechnungsdaten)
                .HasForeignKey(e => e.C_Rechnungsdaten);

            modelBuilder.Entity<GBRechnungsdaten>()
                .HasMany(e => e.GBRechnungsdatenArtikelstamm)
                .WithRequired(e => e.GBRechnungsdaten)
                .HasForeignKey(e => e.C_Rechnungsdaten)
                .WillCascadeOnDelete(false);

            // GBRechnungsdatenArtikelstamm keeps its own Einzelpreis, Einkaufspreis, Name and
            // Paragraph columns beside its optional link to GBArtikelstamm. These values are
            // stored per row rather than read through the master link.
            modelBuilder.Entity<GBRechnungsdatenArtikelstamm>()
                .Property(e => e.Einzelpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBRechnungsdatenArtikelstamm>()
                .Property(e => e.Einkaufspreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBRechnungsdatenArtikelstamm>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnungsdatenArtikelstamm>()
                .Property(e => e.Paragraph)
                .IsUnicode(false);

            // Cost rows and day lines may each point at one of these rows.
            modelBuilder.Entity<GBRechnungsdatenArtikelstamm>()
                .HasMany(e => e.GBNebenkosten)
                .WithOptional(e => e.GBRechnungsdatenArtikelstamm)
                .HasForeignKey(e => e.C_RechnungsdatenArtikelstamm);

            modelBuilder.Entity<GBRechnungsdatenArtikelstamm>()
                .HasMany(e => e.GBTagezeile)
                .WithOptional(e => e.GBRechnungsdatenArtikelstamm)
                .HasForeignKey(e => e.C_RechnungsdatenArtikelstamm);

            modelBuilder.Entity<GBRechnungsmodul>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnungsmodul>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // C_Klassenname and C_Name of a Rechnungsmodul are varchar.
            modelBuilder.Entity<GBRechnungsmodul>()
                .Property(e => e.C_Klassenname)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechnungsmodul>()
                .Property(e => e.C_Name)
                .IsUnicode(false);

            // Every master article needs a Rechnungsmodul through C_Rechnungsmodul.
            modelBuilder.Entity<GBRechnungsmodul>()
                .HasMany(e => e.GBArtikelstamm)
                .WithRequired(e => e.GBRechnungsmodul)
                .HasForeignKey(e => e.C_Rechnungsmodul)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBRechtegruppe>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBRechtegruppe>()
                .Property(e => e.Konfig)
                .IsUnicode(false);

            // Every user belongs to one Rechtegruppe through C_Rechtegruppe, so a group that still
            // has users cannot be deleted.
            modelBuilder.Entity<GBRechtegruppe>()
                .HasMany(e => e.GBBenutzer)
                .WithRequired(e => e.GBRechtegruppe)
                .HasForeignKey(e => e.C_Rechtegruppe)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBReiseart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBReiseart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Haushaltsstelle, Kostenstelle and Sachkonto on GBReiseart are plain text columns;
            // Kostenstelle here is not a key to GBKostenstelle.
            modelBuilder.Entity<GBReiseart>()
                .Property(e => e.Haushaltsstelle)
                .IsUnicode(false);

            modelBuilder.Entity<GBReiseart>()
                .Property(e => e.Kostenstelle)
                .IsUnicode(false);

            modelBuilder.Entity<GBReiseart>()
                .Property(e => e.Sachkonto)
                .IsUnicode(false);

            modelBuilder.Entity<GBReiseart>()
                .HasMany(e => e.GBDienstreise)
                .WithRequired(e => e.GBReiseart)
                .HasForeignKey(e => e.C_Reiseart)
                .WillCascadeOnDelete(false);

            // GBTerminRessource is an explicit link entity with required keys to GBRessource
            // (here) and to GBTermin (through GBTermin.GBTerminRessource).
            modelBuilder.Entity<GBRessource>()
                .HasMany(e => e.GBTerminRessource)
                .WithRequired(e => e.GBRessource)
                .HasForeignKey(e => e.C_Ressource)
                .WillCascadeOnDelete(false);

            // The Stundensatz of a Schätzung is decimal(19,4).
            modelBuilder.Entity<GBSchätzung>()
                .Property(e => e.Stundensatz)
                .HasPrecision(19, 4);

            // Tabelle and Spalte of a Schreibschutz entry are stored as varchar text.
            modelBuilder.Entity<GBSchreibschutz>()
                .Property(e => e.Tabelle)
                .IsUnicode(false);

            modelBuilder.Entity<GBSchreibschutz>()
                .Property(e => e.Spalte)
                .IsUnicode(false);

            modelBuilder.Entity<GBStatistikKurzname>()
                .Property(e => e.Tabelle)
                .IsUnicode(false);

            modelBuilder.Entity<GBStatistikKurzname>()
                .Property(e => e.StatistikKurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBStechuhr>()
                .Property(e => e.Info)
                .IsUnicode(false);

            modelBuilder.Entity<GBStundensatz>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // An address may name a Stundensatz, while every order must name one.
            modelBuilder.Entity<GBStundensatz>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBStundensatz)
                .HasForeignKey(e => e.C_Stundensatz);

            modelBuilder.Entity<GBStundensatz>()
                .HasMany(e => e.GBAuftrag)
                .WithRequired(e => e.GBStundensatz)
                .HasForeignKey(e => e.C_Stundensatz)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBStundensatz>()
                .HasMany(e => e.GBMitarbeitergruppeStundensatz)
                .WithRequired(e => e.GBStundensatz)
                .HasForeignKey(e => e.C_Stundensatz)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBTagegeldtarif>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // The Formel of a Tagegeldtarif is stored as varchar text.
            modelBuilder.Entity<GBTagegeldtarif>()
                .Property(e => e.Formel)
                .IsUnicode(false);

            modelBuilder.Entity<GBTagegeldtarif>()
                .HasMany(e => e.GBMitarbeiter)
                .WithOptional(e => e.GBTagegeldtarif)
                .HasForeignKey(e => e.C_Tagegeldtarif);

            // All six amounts on GBTagestamm use decimal(19,4).
            modelBuilder.Entity<GBTagestamm>()
                .Property(e => e.TGsteuerfrei)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBTagestamm>()
                .Property(e => e.TGsteuerpflichtig)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBTagestamm>()
                .Property(e => e.Zulage1)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBTagestamm>()
                .Property(e => e.Zulage2)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBTagestamm>()
                .Property(e => e.Zulage3)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBTagestamm>()
                .Property(e => e.Auslagen)
                .HasPrecision(19, 4);

            // C_Kosten on GBTagezeile is decimal(19,4).
            modelBuilder.Entity<GBTagezeile>()
                .Property(e => e.C_Kosten)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBTätigkeitsart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBTätigkeitsart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Every day line needs a Tätigkeitsart, while a Terminart names one only optionally.
            modelBuilder.Entity<GBTätigkeitsart>()
                .HasMany(e => e.GBTagezeile)
                .WithRequired(e => e.GBTätigkeitsart)
                .HasForeignKey(e => e.C_Tätigkeitsart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBTätigkeitsart>()
                .HasMany(e => e.GBTerminart)
                .WithOptional(e => e.GBTätigkeitsart)
                .HasForeignKey(e => e.C_Tätigkeitsart);

            modelBuilder.Entity<GBTermin>()
                .Property(e => e.Betreff)
                .IsUnicode(false);
    
            modelBuilder.Entity<GBTermin>()
                .Property(e => e.Ort)
                .IsUnicode(false);

            // This is the appointment end of the GBTerminRessource link; an appointment with
            // resource rows cannot be deleted until they are removed.
            modelBuilder.Entity<GBTermin>()
                .HasMany(e => e.GBTerminRessource)
                .WithRequired(e => e.GBTermin)
                .HasForeignKey(e => e.C_Termin)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBTerminart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBTerminart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Every appointment needs a Terminart.
            modelBuilder.Entity<GBTerminart>()
                .HasMany(e => e.GBTermin)
                .WithRequired(e => e.GBTerminart)
                .HasForeignKey(e => e.C_Terminart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBTerminGruppe>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Resources join groups through GBRessourceTerminGruppe, with left key #TerminGruppe
            // for GBTerminGruppe and right key #Ressource.
            modelBuilder.Entity<GBTerminGruppe>()
                .HasMany(e => e.GBRessource)
                .WithMany(e => e.GBTerminGruppe)
                .Map(m => m.ToTable("GBRessourceTerminGruppe").MapLeftKey("#TerminGruppe")
                .MapRightKey("#Ressource"));

            modelBuilder.Entity<GBTitel>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<GBTitel>()
                .Property(e => e.Adelstitel)
                .IsUnicode(false);

            modelBuilder.Entity<GBTitel>()
                .Property(e => e.akademischer_Titel)
                .IsUnicode(false);

            // GBAdresse has two optional title keys: C_Titel pairs with GBTitel and GBAdresse, and
            // C_Titel_Titel2 pairs with GBTitel1 and GBAdresse1.
            modelBuilder.Entity<GBTitel>()
                .HasMany(e => e.GBAdresse)
                .WithOptional(e => e.GBTitel)
                .HasForeignKey(e => e.C_Titel);

            modelBuilder.Entity<GBTitel>()
                .HasMany(e => e.GBAdresse1)
                .WithOptional(e => e.GBTitel1)
                .HasForeignKey(e => e.C_Titel_Titel2);

            modelBuilder.Entity<GBTrupp>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Appointments may name a Trupp. GBTruppMitarbeiter rows require both a Trupp and an
            // employee.
            modelBuilder.Entity<GBTrupp>()
                .HasMany(e => e.GBTermin)
                .WithOptional(e => e.GBTrupp)
                .HasForeignKey(e => e.C_Trupp);

            modelBuilder.Entity<GBTrupp>()
                .HasMany(e => e.GBTruppMitarbeiter)
                .WithRequired(e => e.GBTrupp)
                .HasForeignKey(e => e.C_Trupp)
                .WillCascadeOnDelete(false);

            // The text fields of a transfer are varchar, and its Betrag is decimal(19,4).
            modelBuilder.Entity<GBÜberweisung>()
                .Property(e => e.Empfänger)
                .IsUnicode(false);

            modelBuilder.Entity<GBÜberweisung>()
                .Property(e => e.Betrag)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBÜberweisung>()
                .Property(e => e.Konto)
                .IsUnicode(false);

            modelBuilder.Entity<GBÜberweisung>()
                .Property(e => e.BLZ)
                .IsUnicode(false);

            modelBuilder.Entity<GBÜberweisung>()
                .Property(e => e.Verwendungszweck)
                .IsUnicode(false);

            modelBuilder.Entity<GBÜberweisung>()
                .Property(e => e.SequenceType)
                .IsUnicode(false);

            // GBVorgang is the required principal for offers and invoices and an optional one for
            // incoming invoices, Nebenkosten rows and appointments.
            modelBuilder.Entity<GBVorgang>()
                .HasMany(e => e.GBAngebot)
                .WithRequired(e => e.GBVorgang)
                .HasForeignKey(e => e.C_Vorgang)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBVorgang>()
                .HasMany(e => e.GBEingangsrechnung)
                .WithOptional(e => e.GBVorgang)
                .HasForeignKey(e => e.C_Vorgang);

            modelBuilder.Entity<GBVorgang>()
                .HasMany(e => e.GBNebenkosten)
                .WithOptional(e => e.GBVorgang)
                .HasForeignKey(e => e.C_Vorgang);

            modelBuilder.Entity<GBVorgang>()
                .HasMany(e => e.GBRechnung)
                .WithRequired(e => e.GBVorgang)
                .HasForeignKey(e => e.C_Vorgang)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBVorgang>()
                .HasMany(e => e.GBTermin)
                .WithOptional(e => e.GBVorgang)
                .HasForeignKey(e => e.C_Vorgang);

            // Vorgang rows nest through C_Vorgang_übergeordnet: GBVorgang2 is the parent,
            // GBVorgang1 lists the children, and the key is null at the top.
            modelBuilder.Entity<GBVorgang>()
                .HasMany(e => e.GBVorgang1)
                .WithOptional(e => e.GBVorgang2)
                .HasForeignKey(e => e.C_Vorgang_übergeordnet);

            modelBuilder.Entity<GBVorgangsart>()
                .Property(e => e.Kurzname)
                .IsUnicode(false);

            modelBuilder.Entity<GBVorgangsart>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // C_kalender of a Vorgangsart is varchar.
            modelBuilder.Entity<GBVorgangsart>()
                .Property(e => e.C_kalender)
                .IsUnicode(false);

            // Documents name a Vorgangsart through C_Vorgangsart_FolgeVorgangsart. A Tätigkeitsart
            // may name one, and every Vorgang must. The self-reference below pairs GBVorgangsart2
            // with GBVorgangsart1 through C_Vorgangsart_Folgevorgang.
            modelBuilder.Entity<GBVorgangsart>()
                .HasMany(e => e.GBDokument)
                .WithOptional(e => e.GBVorgangsart)
                .HasForeignKey(e => e.C_Vorgangsart_FolgeVorgangsart);

            modelBuilder.Entity<GBVorgangsart>()
                .HasMany(e => e.GBTätigkeitsart)
                .WithOptional(e => e.GBVorgangsart)
                .HasForeignKey(e => e.C_Vorgangsart);

            modelBuilder.Entity<GBVorgangsart>()
                .HasMany(e => e.GBVorgang)
                .WithRequired(e => e.GBVorgangsart)
                .HasForeignKey(e => e.C_Vorgangsart)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<GBVorgangsart>()
                .HasMany(e => e.GBVorgangsart1)
                .WithOptional(e => e.GBVorgangsart2)
                .HasForeignKey(e => e.C_Vorgangsart_Folgevorgang);
    
            // Text and mehr_Text of the order user data are varchar.
            modelBuilder.Entity<GBAuftragUserdaten>()
                .Property(e => e.Text)
                .IsUnicode(false);

            modelBuilder.Entity<GBAuftragUserdaten>()
                .Property(e => e.mehr_Text)
                .IsUnicode(false);
    
            modelBuilder.Entity<GBBenutzereinstellungenDetails>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // Control and DataType of a settings detail are stored as text.
            modelBuilder.Entity<GBBenutzereinstellungenDetails>()
                .Property(e => e.Control)
                .IsUnicode(false);

            modelBuilder.Entity<GBBenutzereinstellungenDetails>()
                .Property(e => e.DataType)
                .IsUnicode(false);
    
            // Menge is a string stored as varchar, so quantities are kept as text.
            modelBuilder.Entity<GBLohnexport>()
                .Property(e => e.Menge)
                .IsUnicode(false);
    
            // ComputerName of a fingerprint row is varchar.
            modelBuilder.Entity<GBMitarbeiterFingerprint>()
                .Property(e => e.ComputerName)
                .IsUnicode(false);
    
            // Both rates on GBMitarbeitergruppeStundensatz are decimal(19,4).
            modelBuilder.Entity<GBMitarbeitergruppeStundensatz>()
                .Property(e => e.StundensatzInnen)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBMitarbeitergruppeStundensatz>()
                .Property(e => e.StundensatzAussen)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<GBPlzDaten>()
                .Property(e => e.ORT_NAME)
                .IsUnicode(false);

            modelBuilder.Entity<GBPlzDaten>()
                .Property(e => e.ORTSTEIL_NAME)
                .IsUnicode(false);

            // POSTLEITZAHL is char like the other fixed-length columns, so shorter values come
            // back padded with spaces.
            modelBuilder.Entity<GBPlzDaten>()
                .Property(e => e.POSTLEITZAHL)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<GBPlzDaten>()
                .Property(e => e.STRASSE_NAME)
                .IsUnicode(false);
    
            // GBArtikel gets the same column settings as C_GBArtikel; no relationship of GBArtikel
            // is configured in this method.
            modelBuilder.Entity<GBArtikel>()
                .Property(e => e.artikelNummer)
                .IsUnicode(false);

            modelBuilder.Entity<GBArtikel>()
                .Property(e => e.Bezeichnung)
                .IsUnicode(false);

            modelBuilder.Entity<GBArtikel>()
                .Property(e => e.Einzelpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBArtikel>()
                .Property(e => e.Einkaufspreis)
                .HasPrecision(19, 4);
    
            // GBKaufartikel has the same column settings as C_GBKaufartikel, again with no
            // relationships configured here.
            modelBuilder.Entity<GBKaufartikel>()
                .Property(e => e.RechPosition)
                .IsUnicode(false);

            modelBuilder.Entity<GBKaufartikel>()
                .Property(e => e.Gesamtpreis)
                .HasPrecision(19, 4);

            modelBuilder.Entity<GBKaufartikel>()
                .Property(e => e.Materialanteil)
                .HasPrecision(19, 4);
    
            // lvName of GBLeistungsverzeichnisse is varchar.
            modelBuilder.Entity<GBLeistungsverzeichnisse>()
                .Property(e => e.lvName)
                .IsUnicode(false);
    
            // Caption, SearchText and TableName of a GBSchnellStart entry are varchar.
            modelBuilder.Entity<GBSchnellStart>()
                .Property(e => e.Caption)
                .IsUnicode(false);

            modelBuilder.Entity<GBSchnellStart>()
                .Property(e => e.SearchText)
                .IsUnicode(false);

            modelBuilder.Entity<GBSchnellStart>()
                .Property(e => e.TableName)
                .IsUnicode(false);
        }
    }
}
