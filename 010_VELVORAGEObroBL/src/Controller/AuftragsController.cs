/*
 * Creates orders (GBAuftrag), their sections, participant addresses and parcel links in the
 * GEObüro database, mostly on a context the caller passes in. Creating an order draws the next
 * order number from the order type, stores the order, advances the number counter, saves, and then
 * records an order-created Vorgang. Parcel links resolve a Gemarkung by its key and insert a new
 * one with raw SQL when none exists. Some methods only add entities to the caller's context and
 * leave saving to the caller; others open their own context and save immediately.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.EF;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.BL.Controller;

public class AuftragsController
{
    /// <summary>
    /// Combines the order-type and order repositories of one context into an Auftragsart that hands
    /// out and advances order numbers.
    /// </summary>
    private readonly Func<IAuftragsartRepository, IAuftragRepository, Auftragsart> auftragsartFactory;
    private readonly IGEObüroParameter parameter;
    private readonly AbschnittRepository abschnittRepository;
    private readonly Func<GEObueroModel, IAuftragRepository> auftragRepositoryFactory;
    /// <summary>
    /// Takes a context and the ID of the record a Vorgang entry is written for: an order in
    /// CreateAuftrag, a section in CreateAbschnitt.
    /// </summary>
    private readonly Func<GEObueroModel, int, VorgangRepository> vorgangsRepository;
    private readonly Func<GEObueroModel, IAuftragsartRepository> auftragsartRepositoryFactory;

    public AuftragsController(
        Func<IAuftragsartRepository, IAuftragRepository, Auftragsart> auftragsart,
        IGEObüroParameter parameter,
        AbschnittRepository abschnittRepository,
        Func<GEObueroModel, IAuftragRepository> auftragRepository,
        Func<GEObueroModel, IAuftragsartRepository> auftragsartRepository,
        Func<GEObueroModel, int, VorgangRepository> vorgangsRepository
    )
    {
        this.auftragsartRepositoryFactory = auftragsartRepository;
        this.vorgangsRepository = vorgangsRepository;
        this.auftragRepositoryFactory = auftragRepository;
        this.abschnittRepository = abschnittRepository;
        this.parameter = parameter;
        this.auftragsartFactory = auftragsart;
    }

    public GBAuftrag CreateAuftrag(int auftragsartId, string betreff, GEObueroModel dbContext)
    {
        var auftragRepository = this.auftragRepositoryFactory(dbContext);
        var auftragsartRepository = this.auftragsartRepositoryFactory(dbContext);

        var auftragsart = this.auftragsartFactory(auftragsartRepository, auftragRepository);
        var nrRow = auftragsart.GetAuftragsnummerDaten(auftragsartId);
        // A null number row means no order number could be determined, so no order is created.
        if (nrRow == null)
        {
            throw new InvalidOperationException("Es konnte keine Auftragsnummer generiert werden.");
        }
        var entitiy = auftragRepository.CreateBy(nrRow.Nummer, auftragsartId, betreff);

        entitiy.C_Mitarbeiter_verantwortlich = this.parameter.MitarbeiterID;

        // The counter is advanced on the same context with the number data read before the insert,
        // and before SaveChanges is called.
        auftragsart.IncrementAuftragsnummer(
            nrRow.AuftragsartId,
            nrRow.Inkrement,
            nrRow.NächsteNummer
        );
        dbContext.SaveChanges();

        // The Vorgang entry is written only after SaveChanges, using entitiy.ID of the stored
        // order.
        this.vorgangsRepository(dbContext, entitiy.ID).AddAuftragAngelegt();

        return entitiy;
    }

    /// <summary>
    /// Opens its own short-lived context. Returns null when no Vorgang has this document, and
    /// SingleOrDefault throws when several do.
    /// </summary>
    public int? GetAuftragsIdFromDokumentId(int docId)
    {
        using var entities = new GEObueroModel();

        return entities
            .GBVorgang.AsNoTracking()
            .Where(v => v.C_Dokument == docId)
            .Select(v => v.C_Auftrag)
            .SingleOrDefault();
    }

    public int CreateAbschnitt(
        int auftragsId,
        int auftragsartId,
        string name,
        string betreff,
        string lage,
        GEObueroModel dbContext
    )
    {
        var abschnittId = this.abschnittRepository.InsertAbschnittFor(
            auftragsId,
            null,
            name,
            auftragsartId,
            betreff,
            lage,
            dbContext
        );
        // The Gemarkung rows for the section need abschnittId, so they are inserted after the
        // section itself.
        this.abschnittRepository.InsertAbschnittsGemarkungFor(abschnittId, auftragsId, dbContext);

        this.vorgangsRepository(dbContext, abschnittId).AddAbschnittAngelegt();

        return abschnittId;
    }

    /// <summary>
    ///     Erstellt eine Beteiligung
    /// </summary>
    public void AddAdresse(int auftragsId, int adresstypId, int adressId, GEObueroModel dbContext)
    {
        var auftragAdresse = new GBAuftragAdresse
        {
            C_Auftrag = auftragsId,
            C_Adresstyp = adresstypId,
            C_Adresse = adressId,
        };
        // Only adds the link to the context; it is stored when the caller calls SaveChanges.
        dbContext.GBAuftragAdresse.Add(auftragAdresse);
    }

    private int? GetGemarkungOrNull(GEObueroModel context, string gemarkungsschlüssel)
    {
        if (string.IsNullOrEmpty(gemarkungsschlüssel))
        {
            throw new InvalidOperationException("Es wurde kein Gemarkungsschlüssel angegeben.");
        }
        var gemarkungId = context
            .GBGemarkung.AsNoTracking()
            .Where(gemarkung => gemarkung.Schlüssel == gemarkungsschlüssel)
            .Select(gemarkung => gemarkung.ID)
            .SingleOrDefault();
        // SingleOrDefault yields 0 when no Gemarkung has the key, so 0 (and any negative ID)
        // becomes null. Two rows with the same key make SingleOrDefault throw.
        return gemarkungId <= 0 ? null : gemarkungId;
    }

    public void AddFlurstück(
        int auftragId,
        string flurstücksnummer,
        string flur,
        string gemarkungsName,
        string gemarkungsschlüssel,
        GEObueroModel dbContext
    )
    {
        var gemarkungId = GetGemarkungOrNull(dbContext, gemarkungsschlüssel);
        if (!gemarkungId.HasValue)
        {
            // An unknown key creates the Gemarkung first, so the parcel link gets the new ID.
            gemarkungId = CreateGemarkung(dbContext, gemarkungsschlüssel, gemarkungsName);
        }
        this.AddFlurstück(auftragId, flurstücksnummer, flur, gemarkungId.Value, dbContext);
    }

    private int CreateGemarkung(
        GEObueroModel dbContext,
        string gemarkungsschlüssel,
        string gemarkungsName
    )
    {
        var command = @"
INSERT GBGemarkung(Name, Schlüssel)
VALUES (@name, @schluessel);

SELECT coalesce(Scope_Identity(),@@IDENTITY);
";
        // SCOPE_IDENTITY is read as decimal, so the ID is converted: a value of 17 becomes "17"
        // and then 17.
        var id = dbContext.Database
            .SqlQuery<decimal>(
                command,
                new SqlParameter("@name", gemarkungsName ?? string.Empty),
                new SqlParameter("@schluessel", gemarkungsschlüssel ?? string.Empty)
            )
            .Single();

        return int.Parse(id.ToString());
    }

    /// <summary>
    ///     Erstellt eine Beteiligung für ein Flurstück
    /// </summary>
    public void AddFlurstück(int auftragId, string flurstücksnummer, string flur, int gemarkungId)
    {
        // Opens and disposes its own context, and the called overload saves immediately.
        using var dbContext = new GEObueroModel();
        this.AddFlurstück(auftragId, flurstücksnummer, flur, gemarkungId, dbContext);
    }

    private void AddFlurstück(
        int auftragId,
        string flurstücksnummer,
        string flur,
        int gemarkungId,
        GEObueroModel context
    )
    {
        var auftragGemarkung = new GBAuftragGemarkung
        {
            Flurstück = flurstücksnummer,
            Flur = flur,
            C_Auftrag = auftragId,
            C_Gemarkung = gemarkungId,
        };
        context.GBAuftragGemarkung.Add(auftragGemarkung);

        // Saves at once, so when a caller's context is passed, any other pending changes of that
        // context are stored as well.
        context.SaveChanges();
    }

    public void AddFlurstück(int auftragId, int gemarkungId, int adressId)
    {
        // Links an address instead of a parcel number, in its own context that is saved and
        // disposed here.
        using var dbContext = new GEObueroModel();
        var flurstueck = new GBAuftragGemarkung
        {
            C_Auftrag = auftragId,
            C_Gemarkung = gemarkungId,
            C_Adresse = adressId,
        };
        dbContext.GBAuftragGemarkung.Add(flurstueck);
        dbContext.SaveChanges();
    }
}
