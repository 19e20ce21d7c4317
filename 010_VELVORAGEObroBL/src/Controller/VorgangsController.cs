/*
 * Creates, finds and updates Vorgang records of an order. CreateVorgang saves the new row and,
 * when a byte array is given, writes it to a temporary ServiceBw folder. It then hands the file to
 * document storage together with a callback that stores the document ID on the Vorgang and saves
 * again. Updates go through an IVorgang object built by the injected factory.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.BL.Controller;

public class VorgangsController
{
    private readonly IGEObüroParameter parameter;
    private readonly IDokumentenManagement dokumentenManagement;
    private readonly Func<int, IVorgang> vorgang;

    public VorgangsController(IGEObüroParameter parameter,
        IDokumentenManagement dokumentenManagement, Func<int, IVorgang> vorgang)
    {
        this.vorgang = vorgang;
        this.parameter = parameter;
        this.dokumentenManagement = dokumentenManagement;
    }

    /// <summary>
    /// Erstellt einen neuen Vorgang
    /// Hinterlegt optional eine Datei oder alternativ eine Bemerkung
    /// </summary>
    /// <returns>Id des neuen Vorganges</returns>
    public int CreateVorgang(
        GEObueroModel context,
        int auftragsId,
        int vorgangsartId,
        int? adressId = default,
        string? bemerkung = null,
        string? dateiName = null,
        byte[]? dokument = null,
        string? dokumentBemerkung = null)
    {
        var vorgang = new GBVorgang
        {
            C_Auftrag = auftragsId,
            C_Vorgangsart = vorgangsartId,
            C_Adresse = adressId,
            Bemerkung = bemerkung,
            Geplant = DateTime.Now,
            C_Benutzer_Bearbeiter = this.parameter.UserID
        };
        context.GBVorgang.Add(vorgang);
        // Saved before the document step, so the Vorgang row already exists when its document ID
        // is stored.
        context.SaveChanges();
        if (dokument != null)
        {
            var path = this.CreateDirectory();
            var fullpath = this.CreateFile(dateiName, dokument, path);
            var shortname = Path.GetFileNameWithoutExtension(dateiName);
            var extention = Path.GetExtension(dateiName);
            // Passed to the document storage as a callback; it writes the document ID to this
            // Vorgang and saves the context again.
            void SaveDocumentId(int? docId)
            {
                vorgang.C_Dokument = docId;
                context.SaveChanges();
            }
            this.dokumentenManagement.DokumentAblage.Insert(fullpath, shortname, extention,
                                                                  isTemporary: true, dokumentBemerkung,
                                                                  SaveDocumentId);
        }

        return vorgang.ID;
    }

    private string CreateFile(string? dateiName, byte[] dokument, string path)
    {
        // A null dateiName makes Path.Combine throw. A name such as ..\a.pdf resolves outside the
        // folder and is rejected below.
        var fullpath = Path.Combine(path, dateiName);
        var basePath = Path.GetFullPath(path)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        if (!Path.GetFullPath(fullpath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException($"Ungültiger Dateiname '{dateiName}'.", nameof(dateiName));
        }
        // An existing file of the same name is overwritten.
        File.WriteAllBytes(fullpath, dokument);
        return fullpath;
    }

    private string CreateDirectory()
    {
        // Directory.CreateDirectory does nothing when the folder already exists.
        var folder = Path.Combine(this.parameter.TempVerzeichnis, "ServiceBw");
        Directory.CreateDirectory(folder);
        return folder;
    }

    public int GetVorgangFromDokument(int docId, GEObueroModel context)
    {
        // Single throws when no Vorgang, or more than one, references the document.
        return context.GBVorgang
            .AsNoTracking()
            .Where(d => d.C_Dokument == docId)
            .Select(d => d.ID)
            .Single();
    }

    public void Update(int vorgangsId, int auftragsId, int? adressID, DateTime? ende)
    {
        var vorgang = this.vorgang(vorgangsId);
        vorgang.Datum = DateTime.Now;
        // Datum is always set to now and CheckEnde reset; the address and end are only overwritten
        // when given.
        vorgang.CheckEnde = false;
        vorgang.AuftragId = auftragsId;
        if (adressID.HasValue)
        {
            vorgang.AdresseId = adressID.Value;
        }
        if (ende.HasValue)
        {
            vorgang.Ende = ende.Value;
        }
        vorgang.Save();

    }
}
