/*
 * Reads CODE_128 and QR barcodes from a set of images and turns their text into AuftragsId,
 * AdresseId, VorgangsartId, DokumentId and a Bemerkung text. A CodeImageParserProvider subclass
 * supplies the images, and ReadImages wraps them in a parser together with an id-model reader.
 * Parse decodes every image and hands each hit to ComplementVorgangBy, which writes the shared
 * properties, so a later code overwrites ids set by an earlier one. Dispose releases the images
 * and must come after Parse.
 */
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using ZXing;
using ZXing.Common;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.IO
{
    public class CodeImageParser : IDisposable
    {
        #region Member
        private IList<Image> images;

        private IIdModelReader idModel;
        #endregion

        #region Properties
        public int? AuftragsId { get; private set; }
        public int? AdresseId { get; private set; }
        public int? VorgangsartId { get; private set; }

        public int? DokumentId { get; set; }

        public string Bemerkung { get; private set; }

        /// <summary>
        /// Set once any decoded result arrives, even one that yields no ids; Parse does not reset
        /// it, so it stays true across repeated calls.
        /// </summary>
        public bool CodeFound { get; private set; }
        #endregion

        #region Construction
        public CodeImageParser(IList<Image> images, IIdModelReader idModelDokument)
        {
            this.idModel = idModelDokument;
            this.images = images;
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Clears the three ids and Bemerkung, but DokumentId and CodeFound keep values from
        /// earlier calls. The reader also tries rotated and inverted images.
        /// </summary>
        public CodeImageParser Parse()
        {
            AuftragsId = null;
            AdresseId = null;
            VorgangsartId = null;
            Bemerkung = string.Empty;

            BarcodeReader barcodeReader = new BarcodeReader()
            {                
                AutoRotate = true,
                Options = new ZXing.Common.DecodingOptions()
                {
                    TryInverted = true,
                    TryHarder = true,
                    PossibleFormats = new List<BarcodeFormat>()
                }
            };
            barcodeReader.Options.PossibleFormats.Add(BarcodeFormat.CODE_128);
            barcodeReader.Options.PossibleFormats.Add(BarcodeFormat.QR_CODE);

            // Each list entry is cast to Bitmap here, so every image given to the constructor must
            // be a Bitmap.
            foreach (Bitmap image in this.images)
            {
                // DecodeMultiple returns null when an image holds no readable code, hence the
                // check below.
                Result[] results = barcodeReader.DecodeMultiple(image);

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

        private void ComplementVorgangBy(Result result)
        {
            string codedText = result?.Text;
            CodeFound |= result != null;

            // Example: "GB:12|34|56" gives AuftragsId 12, AdresseId 34 and VorgangsartId 56. Empty
            // segments are dropped, so positions shift: "GB:12||56" gives AuftragsId 12, AdresseId
            // 56 and VorgangsartId null.
            if (codedText?.StartsWith("GB:") == true)
            {
                string[] ids = codedText.Substring(3).Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                AuftragsId = Parse(ids, 0);
                AdresseId = Parse(ids, 1);
                VorgangsartId = Parse(ids, 2);
            }
            else if (codedText?.StartsWith("GBV") == true)
            {
                // The text after "GBV" must be a whole number or Convert throws; the loaded record
                // supplies the three ids and DokumentId, and any value that is not an int becomes
                // null.
                int idDokument = Convert.ToInt32(codedText.Substring(3));
                idModel.Load(idDokument);

                AuftragsId = idModel.GetValue("#Auftrag#FolgeAuftrag") as int?;
                AdresseId = idModel.GetValue("#Adresse#FolgeAdresse") as int?;
                VorgangsartId = idModel.GetValue("#Vorgangsart#FolgeVorgangsart") as int?;
                DokumentId = idModel.GetValue("ID") as int?;
            }
            else if (codedText != null)
            {
                // Any other text goes into Bemerkung, with successive codes separated by a
                // newline; for CODE_128 the pipes become line breaks, so "A|B" adds two lines.
                if (result.BarcodeFormat == BarcodeFormat.CODE_128)//Adressdaten
                {
                    codedText = codedText.Replace("|", Environment.NewLine);
                }

                if (!string.IsNullOrEmpty(Bemerkung))
                {
                    Bemerkung += Environment.NewLine;
                }

                Bemerkung += codedText;
            }
        }

        private int? Parse(string[] ids, int index)
        {
            // A missing position yields null and a non-numeric one throws FormatException; -1 is
            // treated as no id.
            int? result = ids.Length > index ? int.Parse(ids[index]) : (int?)null;
            return result != -1 ? result : null;
        }

        public void Dispose()
        {
            // Parse cannot run after this, because the list reference is cleared below.
            for (int i = 0; i < this.images.Count; i++)
            {
                this.images[i].Dispose();
            }
            this.images = null;
        }

        #endregion
    }

    public abstract class CodeImageParserProvider
    {
        protected abstract IList<Image> GetImages();

        /// <summary>
        /// The images are fetched from the subclass at this call, and the parser then owns them and
        /// releases them in its Dispose.
        /// </summary>
        public CodeImageParser ReadImages(VELVORA.Core.Contracts.Data.IDbConnector dbConnector)
        {
            return new CodeImageParser(GetImages(), new IdModelReader(dbConnector, "GBDokument", "ID"));
        }
    }
}
