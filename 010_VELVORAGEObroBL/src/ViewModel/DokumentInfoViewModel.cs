/*
 * Wraps one stored document record for display, exposing its fields with fallbacks for when no
 * record is set, and checks the stored data against its signature. The check runs once in the
 * constructor. Data marked as compressed is unpacked using the temp path. A signature is then
 * computed over the data and compared with the stored one. The result drives the image link shown
 * for each version.
 */
#region

using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Domain;
using PropertyChanged;
using System;
using System.ComponentModel.DataAnnotations;
using VELVORA.GEObüro.IO;

#endregion

namespace VELVORA.GEObüro.BL.ViewModel;

[AddINotifyPropertyChangedInterface]
public class DokumentInfoViewModel
{
    private readonly GBDokumentInfo dokumentInfo;
    private readonly string tempPath;

    /// <summary>
    ///     Initializes a new instance of the DokumentInfoViewModel class.
    /// </summary>
    public DokumentInfoViewModel()
    {
    }

    /// <summary>
    ///     Initializes a new instance of the DokumentInfoViewModel class.
    /// </summary>
    public DokumentInfoViewModel(GBDokumentInfo dokumentInfo, int version, string tempPath)
    {
        Version = version;
        this.dokumentInfo = dokumentInfo;
        this.tempPath = tempPath;
        // Valid is assigned only through this call, so it reflects the data as it was at
        // construction time.
        Validate();
    }

    public byte[] Daten => dokumentInfo.C_FSDaten;

    public int ID => dokumentInfo?.ID ?? -1;
    /// <summary>
    /// Version is padded to two digits, so ID 42 with version 3 gives
    /// &lt;href=42&gt;#03&lt;/href&gt;.
    /// </summary>
    public string IdLink => $"<href={ID}>#{Version:00}</href>";


    /// <summary>
    /// Records without stored data get an empty string; otherwise the image name follows Valid.
    /// </summary>
    public string ValidImageLink => Versioniert ? "<image=" + GetImageName() + ">" : "";
    public DokumentStatus Status => (DokumentStatus?)dokumentInfo?.C_Status ?? DokumentStatus.None;
    [StringLength(500)]
    public string Bemerkung => dokumentInfo?.Bemerkung;
    public DateTime Datum => dokumentInfo?.Datum ?? DateTime.Now;
    public int BenutzerId => dokumentInfo?.C_Benutzer ?? -1;
    public int Version { get; }
    public string Signatur => dokumentInfo.Signatur;
    public int DokumentId => dokumentInfo?.C_Dokument ?? -1;
    public bool Versioniert => dokumentInfo.C_FSDaten != null;
    public bool? Valid { get; private set; }


    private string GetImageName()
    {
        // No result gives validate, a match gives valid and a mismatch gives invalid.
        return !Valid.HasValue ? "validate" : Valid.Value ? "valid" : "invalid";
    }


    private void Validate()
    {
        if (Versioniert)
        {
            byte[] daten = null;
            try
            {
                daten = dokumentInfo.Compressed
                    ? Zip.DeCompress(dokumentInfo.C_FSDaten, tempPath)
                    : dokumentInfo.C_FSDaten;
            }
            catch (Exception)
            {
                //fail silent
            }

            // If decompression throws, the catch leaves daten null, and that null is what gets
            // signed here.
            var signatur = Crypt.CreateSignature(daten);
            Valid = signatur == dokumentInfo.Signatur;
        }
        else
        {
            // Without stored data there is nothing to compare, so the state stays undecided rather
            // than false.
            Valid = null;
        }
    }
}
