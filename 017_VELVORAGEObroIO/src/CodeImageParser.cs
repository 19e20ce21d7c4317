/*
 * Scans a set of images for CODE_128 and QR barcodes and turns their texts into order, address and
 * process-type ids plus a free-text remark. Parse resets the ids, decodes every image and passes
 * each result to ComplementVorgangBy. That method reads "GB:" codes directly, resolves "GBV" codes
 * through the document id model, and appends any other text to Bemerkung. A later code overwrites
 * ids set by an earlier one. The parser owns the images and Dispose releases them, so it cannot
 * parse again afterwards.
 */
using System.Drawing;
using VELVORA.Core.Contracts.Data;
using ZXing;

namespace VELVORA.GEObüro.IO;

public class CodeImageParser : IDisposable
{
    private IList<Image> images;
    private IIdModelReader idModel;

    public int? AuftragsId { get; private set; }
    public int? AdresseId { get; private set; }
    public int? VorgangsartId { get; private set; }
    public int? DokumentId { get; set; }
    public string? Bemerkung { get; private set; }

    public bool CodeFound { get; private set; }
    public CodeImageParser(IList<Image> images, IIdModelReader idModelDokument)
    {
        this.idModel = idModelDokument;
        this.images = images;
    }

    public CodeImageParser Parse()
    {
        // DokumentId and CodeFound are not reset here, so they keep their values from an earlier
        // Parse call.
        AuftragsId = null;
        AdresseId = null;
        VorgangsartId = null;
        Bemerkung = string.Empty;

        BarcodeReader barcodeReader = new()
        {
            AutoRotate = true,
            Options =
            {
                TryInverted = true,
                TryHarder = true,
                PossibleFormats =
                [
                    BarcodeFormat.CODE_128,
                    BarcodeFormat.QR_CODE
                ]
            }
        };
        // Every element of the list is cast to Bitmap, so each image must be a Bitmap.
        foreach (Bitmap bitmap in this.images)
        {
            var results = barcodeReader.DecodeMultiple(bitmap);

            if (results != null)
            {
                foreach (Result result in results)
                {
                    ComplementVorgangBy(result);
                }
            }
        }
        return this;
    }

    public bool FoundIds => AuftragsId != null || AdresseId != null || VorgangsartId != null;

    private void ComplementVorgangBy(Result? result)
    {
        string? text = result?.Text;
        CodeFound |= result != null;
        if (text?.StartsWith("GB:") == true)
        {
            // Empty segments are dropped, so "GB:12||3" yields ["12","3"] and sets AdresseId to 3,
            // whereas "GB:12|-1|3" gives 12, null and 3.
            string[] ids = text.Substring(3).Split("|".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            AuftragsId = Parse(ids, 0);
            AdresseId = Parse(ids, 1);
            VorgangsartId = Parse(ids, 2);
        }
        else if (text?.StartsWith("GBV") == true)
        {
            // The text after "GBV" must be an integer document id. The loaded row supplies the
            // ids, and any value that is not a boxed int becomes null.
            var dokumentId = Convert.ToInt32(text.Substring(3));
            idModel.Load(dokumentId);
            AuftragsId = idModel.GetValue("#Auftrag#FolgeAuftrag") as int?;
            AdresseId = idModel.GetValue("#Adresse#FolgeAdresse") as int?;
            VorgangsartId = idModel.GetValue("#Vorgangsart#FolgeVorgangsart") as int?;
            DokumentId = idModel.GetValue("ID") as int?;
        }
        else if (text != null)
        {
            if (result!.BarcodeFormat == BarcodeFormat.CODE_128)
            {
                text = text.Replace("|", Environment.NewLine);
            }

            if (!string.IsNullOrEmpty(Bemerkung))
                Bemerkung += Environment.NewLine;
            Bemerkung += text;
        }
    }

    private int? Parse(string[] ids, int index)
    {
        // A missing position and the value -1 both yield null, while a non-numeric entry makes
        // int.Parse throw.
        int? parsedId = (ids.Length > index ? int.Parse(ids[index]) : null);
        if (parsedId == -1)
            parsedId = null;
        return parsedId;
    }

    public void Dispose()
    {
        for (int i = 0; i < this.images.Count; i++)
            this.images[i].Dispose();
        this.images = null!;
    }

}
