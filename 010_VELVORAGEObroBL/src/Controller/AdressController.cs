/*
 * Creates and looks up address rows through a repository that the injected factory builds from a
 * GEObueroModel on each call. Create works only inside the caller's context. Find can open and
 * dispose its own context when none is passed.
 */
using System;
using System.Linq;
using VELVORA.GEObüro.DAL.EF;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.BL.Controller;

public class AdressController
{
    /// <summary>
    /// Builds an AdresseRepository bound to the given context; the controller keeps no repository
    /// between calls.
    /// </summary>
    private readonly Func<GEObueroModel, AdresseRepository> adresseRepositoryFactory;

    public AdressController(
        Func<GEObueroModel, AdresseRepository> adresseRepository
    )
    {
        this.adresseRepositoryFactory = adresseRepository;
    }

    /// <summary>
    ///     Erstellte einen neuen Datensatz in der Tabelle GBAdresse.
    /// </summary>
    public int Create(
        string? vorname,
        string? nachname,
        string? firma,
        string straße,
        string? hausnr,
        string? plz,
        string? ort,
        string? telefon,
        GEObueroModel dbContext
    )
    {
        return this.adresseRepositoryFactory(dbContext)
            .Create(vorname, nachname, firma, straße, hausnr, plz, ort, telefon)
            .ID;
    }

    public int? Find(
        string? vorname,
        string? nachname,
        string? firma,
        string? straße,
        string? hausnr,
        string? plz,
        string? ort,
        string? telefon,
        GEObueroModel? dbContext = null
    )
    {
        // A context is created here only when the caller passed none. callerController then marks
        // it as owned by this method, so the finally block disposes it while a caller's context
        // stays open.
        var callerController = dbContext == null ? new GEObueroModel() : null;
        try
        {
            dbContext
                ??= callerController
                ?? throw new Exception(
                    $"Problem bei {nameof(dbContext)} in {nameof(AdressController)}"
                );
            var details = new GBAdresse
            {
                Vorname = vorname,
                Nachname = nachname,
                Firma = firma,
                Strasse = straße,
                Hausnr = hausnr,
                PLZ = plz,
                Ort = ort,
            };
            var ids = this.adresseRepositoryFactory(dbContext).Find(details);
            // Returns the first matching ID, or null when the repository returns null or an empty
            // list.
            return ids?.Any() == true ? ids[0] : null;
        }
        finally
        {
            callerController?.Dispose();
        }
    }
}
