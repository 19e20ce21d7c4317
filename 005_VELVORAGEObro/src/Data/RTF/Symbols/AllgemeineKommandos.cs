/*
 * Supplies the general template commands that a document-generation engine resolves by name, each
 * handler taking the command's parsed parameters and returning text to insert. Some handlers act
 * instead of insert: the QR and barcode commands render a bitmap with ZXing and hand it to the
 * document, returning an empty string. The vorgangsvorlage command, and either code command with
 * no text given, write the order, address and process-type ids onto the current document's
 * database row and return an import marker built from the document id. In preview mode those
 * commands return fixed placeholder text and leave the database unchanged.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using SchriftNET;
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
    /// <summary>
    /// A command provider with no backing table; its query and table name are null and its ID is
    /// fixed at -1 with a setter that ignores assignments.
    /// </summary>
    public class AllgemeineKommandos : Objekt
    {
        protected override string select { get { return null; } }

        protected override string tablename { get { return null; } }

        /// <summary>
        /// Maps each command name to its handler and the parameter types the parser should read, in
        /// order; a new property array is built on every access.
        /// </summary>
        protected override ObjektSymbol[] Symbole { get { return new ObjektSymbol[] {
			new ObjektSymbol( "frage", Frage, new Symbol.ParamTypen[] { Symbol.ParamTypen.sPARAM_FOLGEWERT_MUSS } ),
			new ObjektSymbol( "ausgabedatei", Ausgabedatei, new Symbol.ParamTypen[] { Symbol.ParamTypen.sPARAM_FOLGEWERT_MUSS }, false ),
			new ObjektSymbol( "voransicht", Voransicht ), 
			new ObjektSymbol( "tempgb", TempGB ), 
			new ObjektSymbol( "nl", NewLine), 
			new ObjektSymbol( "bueroid", BüroId), 
			new ObjektSymbol( "vorgangsvorlage", DokImportCmd, new Symbol.ParamTypen[] { Symbol.ParamTypen.sINT_OPT, Symbol.ParamTypen.sINT_OPT, Symbol.ParamTypen.sINT_OPT }, false),
            new ObjektSymbol( "qrcode", QRCode, new Symbol.ParamTypen[] { Symbol.ParamTypen.sINT, Symbol.ParamTypen.sSTRING_MUSS }, false),
            new ObjektSymbol( "barcode", BarCode, new Symbol.ParamTypen[] { Symbol.ParamTypen.sINT, Symbol.ParamTypen.sINT, Symbol.ParamTypen.sSTRING_MUSS, Symbol.ParamTypen.sINT_OPT, Symbol.ParamTypen.sBOOL_OPT}, false )
		}; } }

        private string NewLine(Objekt.ObjektSymbol s)
        {
            return Environment.NewLine;
        }

        public override int ID { get { return -1; } set { } }

        /// <summary>
        /// Shows a question dialog with the first parameter as its text and yields "J" only when
        /// the dialog returns 1, and "N" for any other result.
        /// </summary>
        public string Frage(Objekt.ObjektSymbol s)
        {
			DialogEventParameters Parameter = new DialogEventParameters();
			Parameter.DialogTyp = DialogEventParameters.DialogTypen.Frage;
			Parameter.Hinweis = s.GetParameter( 0 ).ToString();
			if( s.Schrift.OnDialog( Parameter ) == 1 ) return "J";
			else return "N";
        }

        public string QRCode(Objekt.ObjektSymbol s)
        {
            // The single size parameter sets both width and height, so the QR code is always
            // square.
            int groesse = (int)s.GetParameter(0);
            string content = GetTextFrom(s, 1);
            var options = new QrCodeEncodingOptions
            {
                CharacterSet = "UTF-8",
                Height = groesse,
                Width = groesse,
				DisableECI = true
            };
            var writer = new ZXing.BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = options
            };
            // A pipe in the template text stands for a line break, so "Line A|Line B" is encoded
            // as two lines; the barcode command does the reverse mapping.
            content = content.Replace("|", System.Environment.NewLine);
            Bitmap barcode = writer.Write(content);
            s.Schrift.IncludeImage(barcode);
            return "";
        }

        private string GetTextFrom(Objekt.ObjektSymbol s, int parameterIndex)
        {
            string text;
            // With no text parameter, preview mode yields "0", while a real run records the
            // document's current order and address with no process type (-1) and uses the returned
            // marker, e.g. "GBV42" for document 42.
            if (!s.ParameterDefined(parameterIndex))
            {
                if (s.Schrift.Voransicht)
                    text = "0";
                else
                    text = GetDokImportCmd(s.Schrift.AuftragId, s.Schrift.AdressId, -1, (int)s.Schrift.DocumentID);
            }
            else
            {
                text = (string)s.GetParameter(parameterIndex);
            }

            return text;
        }

        public string DokImportCmd(Objekt.ObjektSymbol s)
        {
            // Preview returns a fixed dummy number so no database write happens while previewing.
            if (s.Schrift.Voransicht)
                return "123456789";
            // Each of the three optional parameters falls back on its own: order and address to
            // the current document's values, the process type to -1, which is stored as NULL.
            var auftragsId = s.ParameterDefined(0) ? (int)s.GetParameter(0) : s.Schrift.AuftragId;
            var adressId = s.ParameterDefined(1) ? (int)s.GetParameter(1) : s.Schrift.AdressId;
            var vorgangsartId = s.ParameterDefined(2) ? (int)s.GetParameter(2) : -1;

            return GetDokImportCmd(auftragsId, adressId, vorgangsartId, (int)s.Schrift.DocumentID);
        }

        private string Compare(string spaltenName, int id)
        {
            if (id < 0)
            {
                return $"{spaltenName} IS NULL";
            }
            else
            {
                return $"{spaltenName} = {id}";
            }
        }

        private string GetDbValue(int id)
        {
            // Negative ids mean "no value": -1 becomes the SQL literal NULL, while 7 becomes "7".
            if (id < 0)
                return "NULL";
            return id.ToString();
        }

        public string GetDokImportCmd(int auftragsId, int adressId, int vorgangsartId, int dokumentId)
        {
            try
            {
                // The update must run before the marker is returned; for the error code checked
                // below, the exception is replaced by a message naming the missing record.
                Update(auftragsId, adressId, vorgangsartId, dokumentId);
            }
            catch (OleDbException ex)
            {
                if (ex.ErrorCode == -2147217873)
                    throw new Exception(CreateFkErrorMessage(ex, auftragsId, adressId, vorgangsartId));
            }

            return $"GBV{dokumentId}";
        }

        private string CreateFkErrorMessage(OleDbException ex, int auftragsId, int adressId, int vorgangsartId)
        {
            string dsname;
            int id;
            // The record type is chosen by searching the database message for a table name;
            // anything that matches neither the order nor the process-type table is reported as an
            // address.
            if (ex.Message.Contains("GBAuftrag"))
            {
                dsname = "Auftrag";
                id = auftragsId;
            }
            else if (ex.Message.Contains("GBVorgangsart"))
            {
                dsname = "Vorgangsart";
                id = vorgangsartId;
            }
            else
            {
                dsname = "Adresse";
                id = adressId;
            }
            return $"{dsname} mit der ID '{id}' existiert nicht.";
        }

        private void Update(int auftragsId, int adressId, int vorgangsartId, int dokumentId)
        {
            // All values are integers formatted by GetDbValue, so each column receives either a
            // number or NULL.
            var script = $@"
UPDATE GBDokument 
SET 
[#Auftrag#FolgeAuftrag]={GetDbValue(auftragsId)},
[#Vorgangsart#FolgeVorgangsart]={GetDbValue(vorgangsartId)},
[#Adresse#FolgeAdresse] = {GetDbValue(adressId)}
WHERE ID={dokumentId}; 
";
            using (var cmd = GBDB.Instance.CreateCommand(script))
            {
                cmd.ExecuteNonQuery();
            }

        }

        public string BarCode(Objekt.ObjektSymbol s)
        {
            var width = (int)s.GetParameter(0);
            var height = (int)s.GetParameter(1);
            // Line breaks are turned into pipes because a Code 128 symbol holds a single line;
            // "A\r\nB" is encoded as "A|B".
            var content = GetTextFrom(s, 2).Replace(System.Environment.NewLine, "|").Replace("\n", "|");
            // Parameter 4 decides whether the human-readable text is printed under the bars; it
            // defaults to true, so PureBarcode is off unless false is passed.
            var typ = s.ParameterDefined(3) ? (int)s.GetParameter(3) : 0;
            var includeBarcodeText = s.ParameterDefined(4) ? (bool)s.GetParameter(4) : true;
            var writer = new ZXing.BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.CODE_128,
            };
            writer.Options.Height = height;
            writer.Options.Width = width;
            writer.Options.PureBarcode = !includeBarcodeText;
            try
            {
                // ZXing kann Zeichenkodierungen nicht korrekt verarbeiten bzw. müsste zu Code_128 Subtyp gemapped werden.
                // z.B. ist das € Symbol w = 0 breit. Bindestriche u.a.
                // Eine Lösung wäre, falsche Zeichen einfach abschneiden.
                content = content
                    .Replace("€", "EUR")
                    .Replace("ä", string.Empty).Replace("Ä", string.Empty)
                    .Replace("ü", string.Empty).Replace("Ü", string.Empty)
                    .Replace("ö", string.Empty).Replace("Ö", string.Empty)
                    .Replace("ß", string.Empty)
                    ;
                var barcode = writer.Write(content);

                // typ 1 rotates the image 90 degrees, typ 2 rotates it 270 degrees, and any other
                // value leaves it unrotated.
                if (typ == 1)
                {
                    barcode.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                else if (typ == 2)
                {
                    barcode.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
                s.Schrift.IncludeImage(barcode);
            }
            catch (Exception ex)
            {
                // Every failure while encoding, rotating or embedding is reported as a bad-size
                // error, with the original exception kept as the inner exception.
                throw new Exception($"Die angegebenen Maße {width}x{height} sind nicht korrekt.", ex);
            }

            return "";
        }

        public string Ausgabedatei(Objekt.ObjektSymbol s)
        {
            // The command works only when the document-storage module is licensed; otherwise it
            // throws a localized error.
            if (GEObüroMain.LizenzManager.Module.BSDOKU)
            {
                string filename = (string)s.GetParameter(0);
                // Testen, ob das Verzeichnis existiert
                var dir = Path.GetDirectoryName(filename);
                if (!Directory.Exists(dir))
                    throw new Exception(string.Format(ML.ml.ml_string(2061, "Das Verzeichnis '{0}' existiert nicht."), dir));

                bool addToList = false;
                // Testen, ob der User die Datei schreiben darf
                try
                {
                    // Creating and closing an empty file checks that the path is writable; the
                    // test file is deleted again at once.
                    using (FileStream file = File.Create(filename))
                    { }
                    addToList = true;
                }
                catch (AccessViolationException)
                {
                    throw;
                }
                finally
                {
                    // The file name is added to the document's output list only after the create
                    // succeeded, so a failed create leaves the list unchanged.
                    if (addToList)
                    {
                        File.Delete(filename);
                        s.Schrift.Ausgabedateien.Add(filename);
					}
                }
            }
            else
            {
                throw new Exception(ML.ml.ml_string(4451, "Für das Kommando \\AUSGABEDATEI muss die Dokumentenablage lizenziert sein."));
            }
            return string.Empty;
        }

        public string Voransicht(Objekt.ObjektSymbol s)
        {
            if (s.Schrift.Voransicht) return "J";
            return "N";
        }

        public string TempGB(Objekt.ObjektSymbol s)
        {
            return GEObüroMain.TempVerzeichnis;
        }

        public string BüroId(Objekt.ObjektSymbol s)
        {
            // If the office address setting does not hold an int, including when it is null, the
            // id falls back to 0.
            return (GEObüroMain.GBEinstellungen.Büroadresse as int? ?? 0).ToString();
        }
    }
}
