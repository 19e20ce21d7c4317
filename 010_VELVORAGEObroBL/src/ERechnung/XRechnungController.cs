/*
 * Builds electronic invoices (XRechnung or ZUGFeRD XML) with the s2industries.ZUGFeRD library. Its
 * inputs are invoice data loaded through a repository and lazily resolved parameters that supply
 * the buyer, the order, the positions and the totals. A caller first gets the data from
 * CreateXRechnungData, then calls one of the public Create…ToAblageAndDruckliste methods. That
 * method verifies the data, fills an InvoiceDescriptor section by section, saves it to a temp
 * file, stores the file in the document archive and, for the default output format, queues a print
 * job. The buyer's configured output format decides the XML syntax, standard version and profile,
 * whether line status codes are written, and whether the archive entry is recorded as XRechnung or
 * ZUGFeRD. The public static invoice type fields are shared by all instances and decide which
 * invoice types get a billing period and payment terms.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.DAL.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.IO.XRechnungen.Enums;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using XRechnungAdresse = VELVORA.GEObüro.Contracts.Data.ERechnung.IXRechnungAdresse;
using InvoiceType = s2industries.ZUGFeRD.InvoiceType;

namespace VELVORA.GEObüro.BL.ERechnung
{
    /// <summary>
    /// Keeps only injected collaborators in fields; each invoice is carried through the private
    /// helpers in the InvoiceDescriptor passed between them, so no per-invoice state outlives a
    /// call.
    /// </summary>
    public class XRechnungController
    {
        /// <summary>
        /// These static type fields are mutable and shared across all instances; the Default
        /// constants below hold their starting values. Vorschuss and Rechnung both start as
        /// InvoiceType.Rechnung, so IsRechnungsType and the library cannot tell the two apart
        /// unless one field is reassigned.
        /// </summary>
        public static InvoiceType StornoType = InvoiceType.StornoRechnung;
        public static InvoiceType RechnungType = InvoiceType.Rechnung;
        public static InvoiceType VorschussType = InvoiceType.Rechnung;
        public static InvoiceType AbschlagType = InvoiceType.Teilrechnung;
        public static InvoiceType SchlussRechnungType = InvoiceType.Schlussrechnung;
        public const InvoiceType DefaultStornoType = InvoiceType.StornoRechnung;
        public const InvoiceType DefaultRechnungType = InvoiceType.Rechnung;
        public const InvoiceType DefaultVorschussType = InvoiceType.Rechnung;
        public const InvoiceType DefaultAbschlagType = InvoiceType.Teilrechnung;
        public const InvoiceType DefaultSchlussRechnungType = InvoiceType.Schlussrechnung;
        /// <summary>
        /// Fallbacks that GetVersion and GetProfile use when the output format is null or is not
        /// listed in their switch.
        /// </summary>
        private const ZUGFeRDVersion defaultZUGFeRDVersion = ZUGFeRDVersion.Version23;
        private const Profile defaultZUGFeRDProfile = Profile.Comfort;
        public static string BT83BuchzeichenVerwendungszweck = null;
        private readonly IXRechnungDataRepository repository;
        /// <summary>
        /// Lazy, so the parameter object is resolved on the first .Value access. It supplies the
        /// buyer address, order id, positions and totals for every invoice built here.
        /// </summary>
        private readonly Lazy<IXRechnungParameter> parameter;
        private readonly IDbConnector connector;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly IUserCommunicator communicator;
        private readonly IGEObüroParameter geobüroParameter;
        /// <summary>
        /// Captured once at construction, so generated files always go to the directory configured
        /// at that moment.
        /// </summary>
        private readonly string tempDirectory;
        private IDruckManager druckManager;
        private XRechnungsDataVerifier xRechnungsDataVerifier;

        public XRechnungController(
            IXRechnungDataRepository repository,
            IDbConnector connector,
            IDokumentenManagement dokumentenManagement,
            IUserCommunicator communicator,
            IGEObüroParameter geobüroParameter,
            IDruckManager druckManager,
            XRechnungsDataVerifier xRechnungsDataVerifier,
            Lazy<IXRechnungParameter> parameter)
        {
            this.parameter = parameter;
            this.connector = connector;
            this.repository = repository;
            this.dokumentenManagement = dokumentenManagement;
            this.communicator = communicator;
            this.geobüroParameter = geobüroParameter;
            this.tempDirectory = geobüroParameter.TempVerzeichnis;
            this.druckManager = druckManager;
            this.xRechnungsDataVerifier = xRechnungsDataVerifier;
        }

        public bool HasAdresseXRechnungAusgabe()
        {
            // Checks the buyer taken from the parameters, not the buyer of any loaded invoice
            // data.
            return repository.HasAdresseXRechnungAusgabe(parameter.Value.BuyerAdressId);
        }

        public void Verify(IXRechnungData xRechnungData)
        {
            xRechnungsDataVerifier.VerifyCreation(xRechnungData);
        }

        public void CreateRechnungToAblageAndDruckliste(IXRechnungData xrechnungData)
        {
            // A plain invoice passes no name part, so its file name has no suffix, e.g. "eRechnung
            // (R-100) (...).xml".
            CreateERechnungToAblageAndDruckliste(xrechnungData, RechnungType);
        }

        public void CreateVorschussToAblageAndDruckliste(IXRechnungData xrechnungData)
        {
            CreateERechnungToAblageAndDruckliste(xrechnungData, VorschussType, "-Vorschuss");
        }

        public void CreateStornierungToAblageAndDruckliste(IXRechnungData xrechnungData)
        {
            CreateERechnungToAblageAndDruckliste(xrechnungData, StornoType, "-Storno");
        }

        public void CreateAbschlagToAblageAndDruckliste(IXRechnungData xrechnungData)
        {
            CreateERechnungToAblageAndDruckliste(xrechnungData, AbschlagType, "-Abschlag");
        }

        public void CreateSchlussrechnungToAblageAndDruckliste(IXRechnungData xrechnungData)
        {
            CreateERechnungToAblageAndDruckliste(xrechnungData, SchlussRechnungType, "-Schlussrechnung");
        }

        /// <summary>
        /// Verification runs before anything is built, so invalid data fails before a file is
        /// written or archived. Every exception, including verification and version errors, is
        /// rethrown as one generic Exception with the original as InnerException, so callers must
        /// inspect the inner exception to tell causes apart.
        /// </summary>
        private void CreateERechnungToAblageAndDruckliste(IXRechnungData xrechnungData, InvoiceType invoiceType, string namePart = "")
        {
            try
            {
                Verify(xrechnungData);
                AusgabeFormat ausgabeFormat = GetAusgabeFormat(xrechnungData);
                string ausgabeFormatText = GetAusgabeFormatText(ausgabeFormat);

                // Returns the full temp path that AttachXRechnungToVorgang then stores or uses to
                // overwrite the archived document.
                string filePath = CreateERechnungFile(xrechnungData, ausgabeFormat, namePart, invoiceType);
                int dokumentId = AttachXRechnungToVorgang(filePath, xrechnungData.RechnungsId, ausgabeFormatText, ausgabeFormat);
                // Only the default output format (None) is added to the print list; all other
                // formats are only archived.
                if (ausgabeFormat == AusgabeFormat.None)
                {
                    AddToDruckliste(dokumentId, xrechnungData.AuftragsId, parameter.Value.BuyerAdressId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Erstellen der E-Rechnung trat ein Fehler auf.", ex);
            }
        }

        private DateTime? GetRechnungsFristFor(int rechnungsId)
        {
            return repository.GetRechnungsFristFor(rechnungsId);
        }

        private void AddToDruckliste(int dokumentId, int auftragsId, int adressId)
        {
            druckManager.AddDruckAuftrag(objTypeId: dokumentId, auftragsId: auftragsId, adressId: adressId, ansichtTyp: "E");
        }

        /// <summary>
        /// An explicit seller address id takes precedence over the one in the parameters; the buyer
        /// and order always come from the parameters, and tryUsePostfach is passed to the
        /// repository unchanged.
        /// </summary>
        public IXRechnungData CreateXRechnungData(Func<bool> tryUsePostfach, int? sellerAdressId = null)
        {
            int effectiveSellerAdressId = sellerAdressId.HasValue ? sellerAdressId.GetValueOrDefault() : parameter.Value.SellerAdressId;

            repository.LoadFor(effectiveSellerAdressId, parameter.Value.BuyerAdressId, parameter.Value.AuftragId, tryUsePostfach);
            // The repository exposes the loaded data as a property, so LoadFor must run before it
            // is read.
            XRechnungData result = repository.XRechnungData;
            result.AuftragsId = parameter.Value.AuftragId;
            return result;
        }

        /// <summary>
        /// Header fields are filled first, then parties, positions, totals, dates and payment data,
        /// then the conditional billing period and payment terms, and references last. The file is
        /// saved only after every step has succeeded. Positions, tax breakdown and totals come from
        /// the parameters, not from xrechnungData.
        /// </summary>
        protected internal string CreateERechnungFile(
            IXRechnungData xrechnungData,
            AusgabeFormat ausgabeFormat, string namePart,
            InvoiceType invoiceType = InvoiceType.Rechnung)
        {
            //Alle Angaben müssen korrekt gesetzt sein. Sonst löst er eine Exception aus.
            InvoiceDescriptor descriptor = InvoiceDescriptor.CreateInvoice(xrechnungData.Rechnungsnummer, xrechnungData.Rechnungsdatum, CurrencyCodes.EUR, xrechnungData.Verwendungszweck);
            descriptor.AddNote($"Generator: {geobüroParameter.ProductName} {geobüroParameter.ProductVersion}");

            var converter = TypeDescriptor.GetConverter(xrechnungData.Rechnungsart);
            descriptor.Type = invoiceType;

            // Uses the buyer's configured business process identifier, or the default from
            // GetGeschäftsprozesstyp when none is set.
            descriptor.BusinessProcess = GetGeschäftsprozesstyp(xrechnungData.BuyerInfo);
            descriptor.OrderNo = xrechnungData.Bestellnummer;
            descriptor.SellerOrderReferencedDocument.ID = xrechnungData.Auftragsnummer;

            // The buyer's Leitweg-ID is written as the buyer reference.
            descriptor.ReferenceOrderNo = xrechnungData.BuyerInfo.LeitwegId;
            AddBemerkung(xrechnungData.Bemerkung, xrechnungData.Bemerkungsart, descriptor);
            // The managing director text goes in as a note with subject code REG.
            AddReg(xrechnungData.SellerInfo.Geschäftsführer, descriptor);
            AddProjektNummer(xrechnungData.AuftragInfo.Projektnummer, xrechnungData.AuftragInfo.Projektname, descriptor);
            AddVertragsNummer(xrechnungData.Vertragsnummer, descriptor);
            AddGeschäftsNummer(xrechnungData.Geschäftsnummer, descriptor);
            
            AddBuyer(xrechnungData, descriptor);
            AddSeller(xrechnungData, descriptor);
            // Needs the output format so that AddPositionen can decide whether line status codes
            // are allowed.
            AddRechnungspositionenUndUst(descriptor, ausgabeFormat);

            AddSummen(descriptor);
            SetLeistungsdatum(xrechnungData, descriptor);
            SetZahlungsmittel(xrechnungData, descriptor);
            AddKontoDatenDesZahlungsempfängers(xrechnungData, descriptor);

            SetLieferinfos(xrechnungData, descriptor);

            // Storno is not in IsRechnungsType, so a cancellation invoice gets neither a billing
            // period nor payment terms.
            if (IsRechnungsType(invoiceType))
            {
                SetAbrechnungszeitraum(
                    xrechnungData.AbrechnungszeitraumVon,
                    xrechnungData.AbrechnungszeitraumBis, descriptor);
                var zahlungsbedingung = GetZahlungsbedingung(xrechnungData, parameter.Value);
                AddFälligkeitsDatum(xrechnungData, descriptor, zahlungsbedingung);
            }
            AddVergabenummer(xrechnungData, descriptor);

            // May throw FailedException when several invoices are referenced and the format's
            // version is not 2.3; this happens after the descriptor is built but before any file
            // is written.
            AddReferencedRechnungen(xrechnungData, descriptor, ausgabeFormat);

            string filePath = GetTempFilePath(descriptor, ausgabeFormat, namePart);

            WriteFile(descriptor, filePath, ausgabeFormat);

            return filePath;
        }

        /// <summary>
        /// Records the award number as an additional referenced document with the tender type code;
        /// null or empty values add nothing.
        /// </summary>
        private void AddVergabenummer(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            if (string.IsNullOrEmpty(xrechnungData.Vergabenummer))
            {
                return;
            }

            var vergabenummer = new AdditionalReferencedDocument()
            {
                ID = xrechnungData.Vergabenummer,
                TypeCode = AdditionalReferencedDocumentTypeCode.ValidatedPricedTender
            };
            desc.GetAdditionalReferencedDocuments().Add(vergabenummer);
        }

        /// <summary>
        /// A ship-to party is written only when a delivery name exists; every other delivery field
        /// may then be null.
        /// </summary>
        private void SetLieferinfos(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            if (string.IsNullOrEmpty(xrechnungData.LieferinfoName))
            {
                return;
            }
            desc.ShipTo = new Party();
            desc.ShipTo.Name = xrechnungData.LieferinfoName;

            // The location identifier is written only when its scheme has a value; the ID itself
            // is not checked.
            if (xrechnungData.LieferinfoKennungOrt.HasValue)
            {
                desc.ShipTo.GlobalID = new GlobalID();
                desc.ShipTo.GlobalID.SchemeID = xrechnungData.LieferinfoKennungOrt;
                desc.ShipTo.GlobalID.ID = xrechnungData.LieferinfoKennungOrtID;
            }

            desc.ShipTo.Street = xrechnungData.LieferinfoStraßeHausnummer;
            desc.ShipTo.City = xrechnungData.LieferinfoOrt;
            // Germany is assumed when no delivery country is given.
            desc.ShipTo.Country = xrechnungData.LieferinfoLand ?? CountryCodes.DE;
            desc.ShipTo.Postcode = xrechnungData.LieferinfoPlz;
            desc.ShipTo.AddressLine3 = xrechnungData.LieferinfoAdresszusatz2;
            desc.ShipTo.ContactName = xrechnungData.LieferinfoAdresszusatz1;
        }

        /// <summary>
        /// Returns the address's own process identifier when it is set, otherwise a fixed Peppol
        /// billing process identifier.
        /// </summary>
        public static string GetGeschäftsprozesstyp(IXRechnungAdresse xRechnungAdresse)
        {
            if (!string.IsNullOrEmpty(xRechnungAdresse.Geschäftsprozesstyp))
            {
                return xRechnungAdresse.Geschäftsprozesstyp;
            }
            return "urn:fdc:peppol.eu:2017:poacc:billing:01:1.0";
        }

        /// <summary>
        /// Compares against the static fields at call time, so reassigning one of them changes
        /// which types count as invoices.
        /// </summary>
        private bool IsRechnungsType(InvoiceType invoiceType)
        {
            return invoiceType == RechnungType ||
                   invoiceType == AbschlagType ||
                   invoiceType == SchlussRechnungType ||
                   invoiceType == VorschussType;
        }

        /// <summary>
        /// A null collection adds no reference at all; a non-null one is first checked against the
        /// format version, then added.
        /// </summary>
        private void AddReferencedRechnungen(
            IXRechnungData xrechnungData,
            InvoiceDescriptor desc,
            AusgabeFormat ausgabeFormat)
        {
            if (xrechnungData.ReferencedRechnungen == null)
            {
                return;
            }
            VerifyVersionToReferencedRechnungen(xrechnungData, ausgabeFormat);
            AddReferencedRechnungen(xrechnungData, desc);
        }

        /// <summary>
        /// Writes a semicolon-separated list to the system temp folder, not to the configured
        /// tempDirectory. The file name is fixed, so each call overwrites the previous file. Dates
        /// use the current culture's short date pattern, and the interpolated amounts are also
        /// formatted with the current culture.
        /// </summary>
        private string WriteToFile(IEnumerable<IReferencedRechnung> referencedRechnungen)
        {
            const string InvoiceReferencedDocumentFileName = "InvoiceReferencedDocument.csv";
            string filename = InvoiceReferencedDocumentFileName;
            string fullPath = Path.Combine(Path.GetTempPath(), filename);
            using (StreamWriter outputFile = File.CreateText(fullPath))
            {
                outputFile.WriteLine("Nummer;Datum;Netto;Ust");
                foreach (IReferencedRechnung referenzierteRechnung in referencedRechnungen)
                {
                    outputFile.WriteLine(
                        $"{referenzierteRechnung.ReferencedRechnungsNummer};{referenzierteRechnung.ReferencedRechnungsDatum.ToShortDateString()};{referenzierteRechnung.NettoBetrag};{referenzierteRechnung.UstBetrag}");
                }
                // Returning inside the using block still disposes the writer, so the file is
                // flushed and closed before AttachFile reads it.
                return fullPath;
            }
        }

        /// <summary>
        /// With more than one reference, the list goes into an attached CSV and a PMD note points
        /// to it. With exactly one, it becomes a native invoice reference. A non-null but empty
        /// collection makes First throw InvalidOperationException, which the caller wraps.
        /// </summary>
        private void AddReferencedRechnungen(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            if (ExistsAbschläge(xrechnungData))
            {
                string fileName = WriteToFile(xrechnungData.ReferencedRechnungen);
                AttachFile(desc, fileName);
                AddBemerkung("Referenzierte Rechnungen siehe Anhang '" + Path.GetFileName(fileName) + "'", XRechnungBemerkungsart.Zahlungsbedingungen, desc);
            }
            else
            {
                IReferencedRechnung singleRechung = GetAbschlag(xrechnungData);
                AddRechnungsNummerToERechnug(desc, singleRechung);
            }
        }

        /// <summary>
        /// Reads the CSV back at once and embeds its bytes. The attachment's name is the file name,
        /// its ID is the name without extension, and its issue date is the current time.
        /// </summary>
        private void AttachFile(InvoiceDescriptor desc, string fileName)
        {
            desc.AddAdditionalReferencedDocument("InvoiceReferencedDocuments",
                s2industries.ZUGFeRD.AdditionalReferencedDocumentTypeCode.ReferenceDocument,
                DateTime.Now,
                Path.GetFileNameWithoutExtension(fileName),
                null,
                File.ReadAllBytes(fileName),
                Path.GetFileName(fileName));
        }

        /// <summary>
        /// Despite the name, counts all referenced invoices of any kind; two or more count as true.
        /// </summary>
        private static bool ExistsAbschläge(IXRechnungData xrechnungData)
        {
            return xrechnungData.ReferencedRechnungen.Count() > 1;
        }

        private IReferencedRechnung GetAbschlag(IXRechnungData xrechnungData)
        {
            return xrechnungData.ReferencedRechnungen.First();
        }

        private void AddRechnungsNummerToERechnug(InvoiceDescriptor desc, IReferencedRechnung item)
        {
            desc.AddInvoiceReferencedDocument(item.ReferencedRechnungsNummer, item.ReferencedRechnungsDatum);
        }

        /// <summary>
        /// Checks the version only when more than one invoice is referenced. Because GetVersion
        /// maps StormBox12 and StormBox16 to version 2.0, those formats reject multiple references.
        /// </summary>
        private void VerifyVersionToReferencedRechnungen(IXRechnungData xrechnungData, AusgabeFormat ausgabeFormat)
        {
            if (!IsMoreThanOneReferencedRechnungen(xrechnungData))
            {
                return;
            }
            if (!IsERechnungsVersionCompatibleWithMoreThanOneReferencedRechnungen(ausgabeFormat))
            {
                ThrowWrongVersionForMultReferencedRechnungen();
            }
        }

        private void ThrowWrongVersionForMultReferencedRechnungen()
        {
            throw new FailedException("Es werden mehr als eine Rechnung referenziert. Bitte wählen Sie ein Zielausgabeformat mit mindestens der Version 2.3.");
        }

        private bool IsERechnungsVersionCompatibleWithMoreThanOneReferencedRechnungen(AusgabeFormat ausgabeFormat)
        {
            return GetVersion(ausgabeFormat) == ZUGFeRDVersion.Version23;
        }

        private bool IsMoreThanOneReferencedRechnungen(IXRechnungData xrechnungData)
        {
            return GetReferencedRechnungenCount(xrechnungData) > 1;
        }

        private int GetReferencedRechnungenCount(IXRechnungData xrechnungData)
        {
            return xrechnungData.ReferencedRechnungen.Count();
        }

        /// <summary>
        /// Puts the generated name under the temp directory captured in the constructor.
        /// </summary>
        private string GetTempFilePath(InvoiceDescriptor desc, AusgabeFormat ausgabeFormat, string namePart)
        {
            var filename = GetFileName(desc, ausgabeFormat, namePart);
            return Path.Combine(tempDirectory, filename);
        }

        /// <summary>
        /// Example: namePart "-Storno", invoice number "R-100" and format text T give
        /// "eRechnung-Storno (R-100) (T).xml", so files of the same number and format overwrite
        /// each other.
        /// </summary>
        private string GetFileName(InvoiceDescriptor descr, AusgabeFormat ausgabeFormat, string namePart)
        {
            string ausgabeFormatText = GetAusgabeFormatText(ausgabeFormat);
            return "eRechnung" + namePart + " (" + descr.InvoiceNo + ") (" + ausgabeFormatText + ")" + ".xml";
        }

        /// <summary>
        /// Null-safe overload: null data gives null instead of throwing.
        /// </summary>
        public string GetAusgabeFormatText(IXRechnungData xRechnungData)
        {
            if (xRechnungData == null)
            {
                return null;
            }
            AusgabeFormat ausgabeFormat = GetAusgabeFormat(xRechnungData);
            return GetAusgabeFormatText(ausgabeFormat);
        }

        /// <summary>
        /// Converts through the enum's TypeDescriptor converter; the same text also becomes the
        /// archive note in AttachXRechnungToVorgang.
        /// </summary>
        public string GetAusgabeFormatText(AusgabeFormat ausgabeFormat)
        {
            var converter = TypeDescriptor.GetConverter(typeof(AusgabeFormat));
            return converter.ConvertToString(ausgabeFormat);
        }

        private void SetAbrechnungszeitraum(DateTime? abrechnungszeitraumVon, DateTime? abrechnungzeitraumBis, InvoiceDescriptor desc)
        {
            desc.BillingPeriodStart = abrechnungszeitraumVon;
            desc.BillingPeriodEnd = abrechnungzeitraumBis;
        }

        /// <summary>
        /// Deletes any existing file first so that Save always writes a fresh document to the path.
        /// </summary>
        private void WriteFile(InvoiceDescriptor desc, string filePath, AusgabeFormat? ausgabeFormat)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            var profile = GetProfile(ausgabeFormat);
            var version = GetVersion(ausgabeFormat);
            var xmlFormat = GetXmlFormat(ausgabeFormat);
            desc.Save(filePath, version, profile, xmlFormat);
        }

        /// <summary>
        /// Only AZVX2 is written in UBL syntax; every other format, null included, uses CII.
        /// </summary>
        private ZUGFeRDFormats GetXmlFormat(AusgabeFormat? ausgabeFormat)
        {
            if (ausgabeFormat == AusgabeFormat.AZVX2)
            {
                return ZUGFeRDFormats.UBL;
            }
            return ZUGFeRDFormats.CII;
        }

        /// <summary>
        /// StormBox12 and StormBox16 map to version 2.0, the other listed formats to 2.3. Null or
        /// unlisted values fall back to defaultZUGFeRDVersion (2.3).
        /// </summary>
        private s2industries.ZUGFeRD.ZUGFeRDVersion GetVersion(AusgabeFormat? xRechnungAusgabeFormat)
        {
            if (xRechnungAusgabeFormat != null)
            {
                switch (xRechnungAusgabeFormat)
                {
                    case AusgabeFormat.PDFRechnungUndXmlRechnung:
                    case AusgabeFormat.None:
                    case AusgabeFormat.XmlRechnungOhneEN16931:
                    case AusgabeFormat.AZVX2:
                        return ZUGFeRDVersion.Version23;
                    case AusgabeFormat.StormBox12:
                    case AusgabeFormat.StormBox16:
                        return ZUGFeRDVersion.Version20;
                }
            }
            return defaultZUGFeRDVersion;
        }

        /// <summary>
        /// XmlRechnungOhneEN16931 and StormBox12 use Basic, PDFRechnungUndXmlRechnung and
        /// StormBox16 use Comfort, and None and AZVX2 use the XRechnung profile. Anything else
        /// falls back to Comfort.
        /// </summary>
        private Profile GetProfile(AusgabeFormat? xRechnungAusgabeFormat)
        {
            if (xRechnungAusgabeFormat != null)
            {
                switch (xRechnungAusgabeFormat)
                {
                    case AusgabeFormat.XmlRechnungOhneEN16931:
                    case AusgabeFormat.StormBox12:
                        return Profile.Basic;
                    case AusgabeFormat.PDFRechnungUndXmlRechnung:
                    case AusgabeFormat.StormBox16:
                        return Profile.Comfort;
                    case AusgabeFormat.None:
                    case AusgabeFormat.AZVX2:
                        return Profile.XRechnung;
                }
            }
            return defaultZUGFeRDProfile;
        }

        public AusgabeFormat GetAusgabeFormat(IXRechnungData xRechnungData)
        {
            return GetAusgabeFormat(xRechnungData.BuyerInfo.XRechnungAusgabeFormat);
        }

        private AusgabeFormat GetAusgabeFormat(int? xRechnungAusgabeFormat)
        {
            // Converting a null int? to the enum throws InvalidOperationException. An integer with
            // no matching enum member is cast unchecked and then falls through to the defaults in
            // GetVersion and GetProfile.
            return (AusgabeFormat)xRechnungAusgabeFormat;
        }

        /// <summary>
        /// Payment means are set only when the buyer has a payment type that converts to a library
        /// type code; otherwise nothing is written.
        /// </summary>
        private void SetZahlungsmittel(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            var zahlungsmittelTypeCode = GetZahlungsartTypeCode(xrechnungData.BuyerInfo.ZahlungsartEnum);
            if (zahlungsmittelTypeCode != null)
            {
                desc.SetPaymentMeans(zahlungsmittelTypeCode.Value, xrechnungData.BuyerInfo.ZahlungsartText);
            }
        }

        private PaymentMeansTypeCodes? GetZahlungsartTypeCode(Zahlungsart? zahlungsart)
        {
            return zahlungsart?.ToTypeCode();
        }

        /// <summary>
        /// Passes only account number, BIC and account holder; the three nulls leave the other
        /// account fields empty.
        /// </summary>
        private void AddKontoDatenDesZahlungsempfängers(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            desc.AddCreditorFinancialAccount(xrechnungData.SellerInfo.KontoNr, xrechnungData.SellerInfo.BIC, null, null, null, xrechnungData.SellerInfo.Kontoinhaber);
        }

        /// <summary>
        /// Totals are taken ready-made from the parameters and are not recomputed from the lines,
        /// so they must agree with the positions and tax groups written elsewhere.
        /// </summary>
        private void AddSummen(InvoiceDescriptor desc)
        {
            var xRechnungSummen = parameter.Value.XRechnungSummen;
            desc.SetTotals(xRechnungSummen.SummeNetto, xRechnungSummen.SummeDokumentenAbgaben,
                            xRechnungSummen.SummeNettoNachlässe, xRechnungSummen.SummeUstBasis,
                            xRechnungSummen.SummeUst, xRechnungSummen.SummeRechnungGesamt,
                            xRechnungSummen.BetragBereitsGezahlt,
                            xRechnungSummen.BetragAusstehend, null);
        }

        /// <summary>
        /// Abschlag positions are excluded from both the lines and the tax breakdown. The filtered
        /// query is deferred and is enumerated several times (numbering, lines, tax groups), so the
        /// underlying position list must not change during the call.
        /// </summary>
        private void AddRechnungspositionenUndUst(InvoiceDescriptor desc, AusgabeFormat ausgabeFormat)
        {
            IEnumerable<IXRechnungRechnungsposition> nurRechnungspositionenOhneAbschlag = parameter.Value.Rechnungspositionen.Where(p => p.IsAbschlag == false);
            AddPositionen(desc, nurRechnungspositionenOhneAbschlag, ausgabeFormat);
            AddUmsatzsteuern(desc, nurRechnungspositionenOhneAbschlag);
        }

        private void AddUmsatzsteuern(InvoiceDescriptor desc,
            IEnumerable<IXRechnungRechnungsposition> rechnungspositionen)
        {
            // Groups positions by tax rate and sums BetragBerechnen as the taxable base of each
            // group.
            var steuern = from rp in rechnungspositionen
                              group rp by rp.UstSatz
                              into g
                              select new { UstSatz = g.Key, Betrag = g.Sum(k => k.BetragBerechnen) };
            foreach (var steuerg in steuern)
            {
                // Example: two positions of 100 at 19% and one of 50 at 0% give base 200, tax 200
                // * 19 / 100 = 38, category S, and base 50, tax 0, category Z. The tax amount is
                // passed without rounding.
                desc.AddApplicableTradeTax(steuerg.Betrag, steuerg.UstSatz, steuerg.Betrag * steuerg.UstSatz / 100,
                        TaxTypes.VAT, steuerg.UstSatz == Decimal.Zero ? TaxCategoryCodes.Z : TaxCategoryCodes.S);
            }
        }

        /// <summary>
        /// Assigns hierarchical line numbers in input order. The first position with parent ident P
        /// gives P number "1" and the position itself "1.1"; the next position under P gets "1.2",
        /// and a new parent Q gets "2" with its first position "2.1". A position whose Ident equals
        /// its parent ident keeps the parent's plain number, and a duplicate Ident keeps its first
        /// number.
        /// </summary>
        private Dictionary<string, string> GeneratePositionsNummern(IEnumerable<IXRechnungRechnungsposition> rechnungspositionen)
        {
            var generatedPostionsNr = new Dictionary<string, string>();
            int parentPosNummer = 0;
            Dictionary<string, int> mainPosNummer = new Dictionary<string, int>();
            foreach (var rp in rechnungspositionen)
            {
                string parentIdent = rp.GetParentIdent();
                if (!generatedPostionsNr.TryGetValue(parentIdent, out string parentNr))
                {
                    parentPosNummer++;
                    mainPosNummer.Add(parentIdent, 0);
                    parentNr = $"{parentPosNummer}";
                    generatedPostionsNr[parentIdent] = parentNr;
                }

                if (!generatedPostionsNr.ContainsKey(rp.Ident))
                {
                    int mainPos = mainPosNummer[parentIdent];
                    mainPos++;
                    mainPosNummer[parentIdent] = mainPos;
                    string numberWithIndex = $"{parentNr}.{mainPos}";
                    generatedPostionsNr.Add(rp.Ident, numberWithIndex);
                }
            }
            return generatedPostionsNr;
        }

        /// <summary>
        /// Writes every position as a line. Before the first sub-position of a parent whose own
        /// main position was not written just before it, a zero-valued header line is inserted, so
        /// each group in the output starts with a parent line.
        /// </summary>
        private void AddPositionen(InvoiceDescriptor desc, IEnumerable<IXRechnungRechnungsposition> rechnungspositionen, AusgabeFormat ausgabeFormat)
        {
            Dictionary<string, string> identPositionsnummern = GeneratePositionsNummern(rechnungspositionen);

            string lastParentIdent = null;
            var writtenParentIdents = new List<string>();
            foreach (var rp in rechnungspositionen)
            {
                // A position with no ParentIdent is a main service; remembering its parent ident
                // stops its directly following sub-positions from triggering a header line.
                bool isHauptleistung = rp.ParentIdent == null;
                if (isHauptleistung)
                {
                    lastParentIdent = rp.GetParentIdent();
                }
                else
                {
                    // A header is written only when the parent differs from the last one seen and
                    // has not had a header yet, so each parent gets at most one header.
                    if (SollÜberschriftErzeugtWerden(lastParentIdent, writtenParentIdents, rp))
                    {
                        lastParentIdent = AddÜberschrift(desc, identPositionsnummern, writtenParentIdents, rp, ausgabeFormat);
                    }
                }
                AddPositionMitBetrag(desc, identPositionsnummern, rp, isHauptleistung, ausgabeFormat);
            }
        }

        private void AddPositionMitBetrag(InvoiceDescriptor desc, Dictionary<string, string> identPositionsnummern,
            IXRechnungRechnungsposition rechnungsposition, bool isHauptleistung, AusgabeFormat ausgabeFormat)
        {
            // Throws KeyNotFoundException if the ident was not numbered by
            // GeneratePositionsNummern, so both methods must receive the same positions.
            string lineId = identPositionsnummern[rechnungsposition.Ident];
            var positionenItem = AddTradeLineItem(desc, lineId, rechnungsposition);
            if (!isHauptleistung)
            {
                string parentIdent = rechnungsposition.GetParentIdent();
                string parentLineId = identPositionsnummern[parentIdent];
                // Sub-positions point to their parent's line number and are marked as technically
                // changed where the format allows line status codes.
                positionenItem.SetParentLineId(parentLineId);
                SetLineStatus(ausgabeFormat, positionenItem, LineStatusCodes.Changed, LineStatusReasonCodes.TechnicalModification);
            }
        }

        private void SetLineStatus(AusgabeFormat ausgabeFormat, TradeLineItem item, LineStatusCodes lineStatus, LineStatusReasonCodes lineStatusReason)
        {
            //StormBox und XML-Rechnung ohne EN16931 unterstützen keine Statusänderung von Zeilen
            if (ausgabeFormat == AusgabeFormat.PDFRechnungUndXmlRechnung || ausgabeFormat == AusgabeFormat.None)
            {
                item.SetLineStatus(lineStatus, lineStatusReason);
            }
        }

        /// <summary>
        /// Builds the header line from the sub-position's data, so tax category and rate come from
        /// the sub-position, then resets quantity, prices and total to zero. Its line id is the
        /// parent's number, the same id the sub-positions reference as their parent line. Returns
        /// the parent ident so the caller can update its last seen parent.
        /// </summary>
        private string AddÜberschrift(InvoiceDescriptor desc, Dictionary<string, string> identPositionsnummern,
            List<string> writtenParentIdents, IXRechnungRechnungsposition rechnungsposition, AusgabeFormat ausgabeFormat)
        {
            string parentIdent = rechnungsposition.GetParentIdent();
            string parentLineId = identPositionsnummern[parentIdent];
            var überschrift = AddTradeLineItem(desc, parentLineId, rechnungsposition);
            überschrift.Name = rechnungsposition.ParentName;
            überschrift.Description = XRechnungZUGFerdController.Überschrift;
            überschrift.BilledQuantity = 0;
            überschrift.NetUnitPrice = 0;
            überschrift.GrossUnitPrice = 0;
            SetLineStatus(ausgabeFormat, überschrift, LineStatusCodes.LineDeleted, LineStatusReasonCodes.New);
            überschrift.AssociatedDocument.Notes.Add(new s2industries.ZUGFeRD.Note(XRechnungZUGFerdController.Überschrift));
            // Must be reset explicitly because AddTradeLineItem already computed the total from
            // the sub-position's original price and quantity.
            überschrift.LineTotalAmount = 0;

            writtenParentIdents.Add(parentIdent);
            return parentIdent;
        }

        private bool SollÜberschriftErzeugtWerden(string lastParentIdent, List<string> writtenParentIdents, IXRechnungRechnungsposition rechnungsposition)
        {
            // Compares the raw ParentIdent, while the numbering and header code use
            // GetParentIdent().
            return lastParentIdent != rechnungsposition.ParentIdent
                                           && !writtenParentIdents.Contains(rechnungsposition.ParentIdent);
        }

        /// <summary>
        /// Prices are passed as absolute values and the sign is carried by the quantity (see
        /// GetAnzahlFrom). A 0% rate gets tax category Z, every other rate gets S.
        /// </summary>
        private TradeLineItem AddTradeLineItem(InvoiceDescriptor desc, string lineId, IXRechnungRechnungsposition rechnungsposition)
        {
            var unitCode = GetQuantityCode(rechnungsposition);
          
            var item = desc.AddTradeLineItem(lineId, rechnungsposition.Titel, GetRabattiertenEinzelPreis(rechnungsposition), unitCode,
                                     billedQuantity: GetAnzahlFrom(rechnungsposition), taxType: TaxTypes.VAT, categoryCode: rechnungsposition.UstSatz == Decimal.Zero ? TaxCategoryCodes.Z : TaxCategoryCodes.S, taxPercent: rechnungsposition.UstSatz, description: rechnungsposition.Beschreibung, grossUnitPrice: GetUnrabattiertenEinzelPreis(rechnungsposition), unitQuantity: rechnungsposition.EinheitStückzahl);

            SetNettoGesamtPreisBT131(item);
            return item;
        }

        private QuantityCodes GetQuantityCode(IXRechnungRechnungsposition rechnungsposition)
        {
            // Falls back to C62 when no unit is given; any other integer is cast to QuantityCodes
            // without a range check.
            if (rechnungsposition.UnitCodeInt == null)
            {
                return QuantityCodes.C62;
            }
            return (QuantityCodes)rechnungsposition.UnitCodeInt.Value;
        }

        /// <summary>
        /// Einzelpreis * Anzahl == Gesamtpreis WICHTIG!!
        /// no error (previously was a warning) A field BT-131 can now have negative values and with a field value 0 is allowed
        /// </summary>
        /// <param name="item"></param>
        private void SetNettoGesamtPreisBT131(TradeLineItem item)
        {
            // Example: net unit price 12.50 and billed quantity 4 give a line total of 50.00; with
            // quantity -4 it is -50.00.
            item.LineTotalAmount = item.NetUnitPrice * item.BilledQuantity;
        }

        private Decimal GetUnrabattiertenEinzelPreis(IXRechnungRechnungsposition rechnungsposition)
        {
            return GetPreisOhneVorzeichen(rechnungsposition.EinzelpreisUnrabattiert);
        }

        private Decimal GetRabattiertenEinzelPreis(IXRechnungRechnungsposition rechnungsposition)
        {
            return GetPreisOhneVorzeichen(rechnungsposition.EinzelpreisRabattiert);
        }

        private Decimal GetPreisOhneVorzeichen(Decimal price)
        {
            // Strips the sign so that unit prices are never negative; the sign is moved into the
            // quantity instead.
            return Math.Abs(price);
        }

        private Decimal GetAnzahlFrom(IXRechnungRechnungsposition rechnungsposition)
        {
            // Example: discounted price -50 and quantity 2 give quantity -2, unit price 50 and
            // line total -100. A price of 0 makes the quantity 0.
            return rechnungsposition.AnzahlInRechnungGestellt * Math.Sign(rechnungsposition.EinzelpreisRabattiert);
        }

        public static string SellerContact(IXRechnungData xrechnungData)
        {
            // Uses the seller's person name when one exists, otherwise the company name.
            return GetContactName(xrechnungData.SellerInfo) ?? xrechnungData.SellerInfo.Firma;
        }

        /// <summary>
        /// Country is always DE. Both the VAT ID and the tax number are registered unconditionally,
        /// unlike the buyer, where empty values are skipped.
        /// </summary>
        private void AddSeller(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            string sellerContact = SellerContact(xrechnungData);
            desc.SetSellerContact(sellerContact, "", xrechnungData.SellerInfo.Mail, xrechnungData.SellerInfo.PhoneNumber);
            // The seller identifier is written with the EM scheme only when present; otherwise no
            // global ID is passed.
            GlobalID kennungVerkaeufer = !string.IsNullOrEmpty(xrechnungData.SellerInfo.KennungVerkäufer) ?
                                         new GlobalID(GlobalIDSchemeIdentifiers.EM, xrechnungData.SellerInfo.KennungVerkäufer) : null;
            // The trimmed name serves both as the seller name and as the legal organization name.
            var adressat = xrechnungData.SellerInfo.Adressat?.Trim();
            desc.SetSeller(adressat, xrechnungData.SellerInfo.PLZ,
                                        xrechnungData.SellerInfo.Ort, 
                                        xrechnungData.SellerInfo.StrasseUndHausnummerOderPostfach,
                                        CountryCodes.DE,
                                        string.Empty,
                                        kennungVerkaeufer,
                                        CreateLegalOrganization(xrechnungData.SellerInfo.Handelsregister, adressat));
            AddSellerMail(xrechnungData, desc);
          
            desc.AddSellerTaxRegistration(xrechnungData.SellerInfo.UstIdNr, TaxRegistrationSchemeID.VA);
            desc.AddSellerTaxRegistration(xrechnungData.SellerInfo.Steuernummer, TaxRegistrationSchemeID.FC);
        }

        private void AddSellerMail(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            // Without a mail address no electronic address is set at all.
            if (string.IsNullOrEmpty(xrechnungData.SellerInfo.Mail))
            {
                return;
            }
            desc.SellerElectronicAddress = new ElectronicAddress();
            desc.SellerElectronicAddress.Address = xrechnungData.SellerInfo.Mail;
            desc.SellerElectronicAddress.ElectronicAddressSchemeID = ElectronicAddressSchemeIdentifiers.EM;
        }

        /// <summary>
        /// Returns the last name when the first name is null, the first name when the last name is
        /// null, and null only when both are null. When both are set they are joined with a space
        /// and trimmed, so an empty first name gives just the last name.
        /// </summary>
        private static string GetContactName(XRechnungAdresse xRechnungAdresse)
        {
            string vn = xRechnungAdresse.Vorname;
            string nn = xRechnungAdresse.Nachname;
            if (vn == null) return nn;
            if (nn == null) return vn;
            return string.Join(" ", vn, nn).Trim();
        }

        private void AddBuyer(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            // Falls back to an empty contact name, whereas the seller falls back to the company
            // name.
            var buyerContact = GetContactName(xrechnungData.BuyerInfo) ?? string.Empty;
            desc.SetBuyerContact(buyerContact, "", xrechnungData.BuyerInfo.Mail, xrechnungData.BuyerInfo.PhoneNumber, "");

            GlobalID kennungKaeufer = !string.IsNullOrEmpty(xrechnungData.BuyerInfo.GlobaleNummer) ? new GlobalID(GlobalIDSchemeIdentifiers.EM, xrechnungData.BuyerInfo.GlobaleNummer) : null;
            var strasseUndHausNummer = xrechnungData.BuyerInfo.StrasseUndHausnummerOderPostfach;
            string Empfaengeradresszusatz = "";
            // When an address addition exists, it takes the street line and the street moves to
            // the additional line. Example: street "Hauptstr. 1" with addition "Gebäude B" gives
            // street "Gebäude B" and additional line "Hauptstr. 1".
            if (!string.IsNullOrWhiteSpace(xrechnungData.BuyerInfo.Adresszusatz))
            {
                Empfaengeradresszusatz = strasseUndHausNummer;
                strasseUndHausNummer = xrechnungData.BuyerInfo.Adresszusatz;
            }
            string adressat = xrechnungData.BuyerInfo.Adressat?.Trim();
            desc.SetBuyer(adressat,
                            xrechnungData.BuyerInfo.PLZ,
                            xrechnungData.BuyerInfo.Ort,
                            strasseUndHausNummer,
                            CountryCodes.DE,
                            xrechnungData.BuyerInfo.Kundennummer,
                            kennungKaeufer,
                            Empfaengeradresszusatz,
                            CreateLegalOrganization(xrechnungData.BuyerInfo.Handelsregister, adressat));
            AddBuyerMail(xrechnungData, desc);
            // Empty VAT ID or tax number values are skipped for the buyer.
            if (!string.IsNullOrEmpty(xrechnungData.BuyerInfo.UstIdNr))
            {
                desc.AddBuyerTaxRegistration(xrechnungData.BuyerInfo.UstIdNr, TaxRegistrationSchemeID.VA);
            }
            if (!string.IsNullOrEmpty(xrechnungData.BuyerInfo.Steuernummer))
            {
                desc.AddBuyerTaxRegistration(xrechnungData.BuyerInfo.Steuernummer, TaxRegistrationSchemeID.FC);
            }
        }

        private void AddBuyerMail(IXRechnungData xrechnungData, InvoiceDescriptor desc)
        {
            if (string.IsNullOrEmpty(xrechnungData.BuyerInfo.Mail))
            {
                return;
            }
            // Relies on the contact object created by SetBuyerContact in AddBuyer, so this must
            // run after that call.
            desc.BuyerContact.EmailAddress = xrechnungData.BuyerInfo.Mail;
            desc.BuyerElectronicAddress = new ElectronicAddress();
            desc.BuyerElectronicAddress.Address = xrechnungData.BuyerInfo.Mail;
            desc.BuyerElectronicAddress.ElectronicAddressSchemeID = ElectronicAddressSchemeIdentifiers.EM;
        }

        /// <summary>
        /// With a stored payment deadline, the term text is xrechnungData.Zahlungsbedingungen plus
        /// the due date. Without a deadline, the text built by GetZahlungsbedingung is used and no
        /// due date is given.
        /// </summary>
        private void AddFälligkeitsDatum(IXRechnungData xrechnungData, InvoiceDescriptor desc, string description)
        {
            DateTime? rechnungsFrist = GetRechnungsFristFor(xrechnungData.RechnungsId);
            if (rechnungsFrist != null)
            {
                desc.AddTradePaymentTerms(xrechnungData.Zahlungsbedingungen, rechnungsFrist.Value);
            }
            else
            {
                desc.AddTradePaymentTerms(description, dueDate: null);
            }
        }

        /// <summary>
        /// Starts from the buyer's payment terms and appends a discount marker only when IsÖrf is
        /// false and both discount days and percent are set. Example: "30 Tage netto" with 10 days
        /// and 2 percent gives "30 Tage netto#SKONTO#TAGE=10#PROZENT=2.00#" plus a line break.
        /// </summary>
        public static string GetZahlungsbedingung(IXRechnungData xrechnungData, IXRechnungParameter parameter)
        {
            string result = xrechnungData.BuyerInfo.Zahlungsbedingungen;

            if (parameter.IsÖrf == false)
            {
                if (xrechnungData.BuyerInfo.SkontoTage.HasValue)
                {
                    if (xrechnungData.BuyerInfo.SkontoProzent.HasValue)
                    {
                        // en-US formatting with N2 ensures a dot as decimal separator and exactly
                        // two decimals whatever the current culture. Appending to a null string
                        // yields just the marker.
                        result += $"#SKONTO#TAGE={xrechnungData.BuyerInfo.SkontoTage.Value}#PROZENT={xrechnungData.BuyerInfo.SkontoProzent.Value.ToString("N2", CultureInfo.CreateSpecificCulture("en-US"))}#";
                    }
                }
            }
            // A line break is added only to non-empty text, so null or empty input comes back
            // unchanged.
            if (!string.IsNullOrEmpty(result))
            {
                result = result + Environment.NewLine;
            }
            return result;
        }

        private void SetLeistungsdatum(IXRechnungData xRechnungData, InvoiceDescriptor desc)
        {
            // Without a service date, the invoice date is used as the delivery date.
            DateTime leistungsdatum = xRechnungData.LeistungsDatum ?? xRechnungData.Rechnungsdatum;
            desc.ActualDeliveryDate = leistungsdatum;
        }

        private void AddBemerkung(string bemerkung, XRechnungBemerkungsart bemerkungsart, InvoiceDescriptor desc)
        {
            if (!string.IsNullOrEmpty(bemerkung))
            {
                // The mapped subject code may be null, in which case the note is written without
                // one.
                desc.AddNote(bemerkung, GetSubjectCodeFrom(bemerkungsart));
            }
        }

        /// <summary>
        /// With a register number, the organization is identified under the HR scheme. Otherwise it
        /// gets no scheme and an empty ID, and the name is kept only as trading name.
        /// </summary>
        private LegalOrganization CreateLegalOrganization(string handelsregister, string name)
        {
            if (!string.IsNullOrEmpty(handelsregister))
            {
                return new LegalOrganization(GlobalIDSchemeIdentifiers.HR, handelsregister, name);
            }
            string tradingBusinessName = name;
            return new LegalOrganization(null, "", tradingBusinessName);
        }


        private void AddReg(string reg, InvoiceDescriptor desc)
        {
            if (!string.IsNullOrEmpty(reg))
            {
                desc.AddNote(reg, SubjectCodes.REG);
            }
        }

        private void AddProjektNummer(string projektnummer, string projektname, InvoiceDescriptor desc)
        {
            // Either a project number or a project name is enough to write the procuring project;
            // the other may stay null.
            if (!string.IsNullOrEmpty(projektnummer) || !string.IsNullOrEmpty(projektname))
            {
                desc.SpecifiedProcuringProject = new SpecifiedProcuringProject()
                {
                    ID = projektnummer,
                    Name = projektname,
                };
            }
        }

        private void AddVertragsNummer(string vertragsnummer, InvoiceDescriptor desc)
        {
            if (!string.IsNullOrEmpty(vertragsnummer))
            {
                // The contract number becomes the contract reference; null or empty adds nothing.
                desc.ContractReferencedDocument = new ContractReferencedDocument
                {
                    ID = vertragsnummer
                };
            }
        }

        private void AddGeschäftsNummer(string geschäftsnummer, InvoiceDescriptor desc)
        {
            if (!string.IsNullOrEmpty(geschäftsnummer))
            {
                // The business number becomes an additional reference with type code
                // InvoiceDataSheet.
                var geschaeftsnummer = new AdditionalReferencedDocument
                {
                    ID = geschäftsnummer,
                    TypeCode = AdditionalReferencedDocumentTypeCode.InvoiceDataSheet
                };
                desc.GetAdditionalReferencedDocuments().Add(geschaeftsnummer);
            }
        }

        private SubjectCodes? GetSubjectCodeFrom(XRechnungBemerkungsart art)
        {
            // Maps each note type to a subject code; any unmapped value returns null.
            switch (art)
            {
                case XRechnungBemerkungsart.Allgemein:
                    return SubjectCodes.AAI;
                case XRechnungBemerkungsart.SonstigeRechtliche:
                    return SubjectCodes.AAJ;
                case XRechnungBemerkungsart.Zahlungsbedingungen:
                    return SubjectCodes.PMD;
                case XRechnungBemerkungsart.Handelsregister:
                    return SubjectCodes.REG;
                case XRechnungBemerkungsart.Steuerrecht:
                    return SubjectCodes.TXD;
                default:
                    return null;
            }
        }

        /// <summary>
        /// If an archive document already exists for this invoice and record type, it is
        /// overwritten from the temp file, the temp file is deleted and the record note is updated.
        /// Otherwise a new archive entry and record are created. Either way the returned id is the
        /// one queued for printing.
        /// </summary>
        private int AttachXRechnungToVorgang(string xRechnungFilePath, int rechnungsId, string vorgangsBemerkung,
            AusgabeFormat ausgabeFormat)
        {
            var vorgangsart = GetVorgangsart(ausgabeFormat);
            int? existingDokumentId = repository.GetERechnungDokumentFor(rechnungsId, vorgangsart);
            // Only ids greater than zero count as existing; null or 0 lead to a new entry.
            if (existingDokumentId != null && existingDokumentId > 0)
            {
                dokumentenManagement.Update(existingDokumentId.Value, xRechnungFilePath, "E-Rechnung wurde überschrieben");
                File.Delete(xRechnungFilePath);
                repository.UpdateXRechnungVorgang(existingDokumentId.Value, vorgangsBemerkung);
                return existingDokumentId.Value;
            }

            var dokumentId = dokumentenManagement.AddToAblage(xRechnungFilePath, true, DateTime.Now).Value;
            repository.AddERechnungVorgang(rechnungsId, dokumentId, vorgangsBemerkung, vorgangsart);
            return dokumentId;
        }

        private static Vorgangsart GetVorgangsart(AusgabeFormat ausgabeFormat)
        {
            // None and AZVX2, the formats written with the XRechnung profile, are recorded as
            // XRechnung; every other format is recorded as ZUGFeRD.
            switch (ausgabeFormat)
            {
                case AusgabeFormat.None:
                case AusgabeFormat.AZVX2:
                    return Vorgangsart.XRechnung;
                default:
                    return Vorgangsart.ZUGFeRD;
            }
        }

        public void ReloadSeller(int firmenAdressId, IXRechnungData xRechnungData)
        {
            // Replaces the seller with a fresh repository lookup, passing a delegate that always
            // returns true as the postfach choice.
            xRechnungData.SellerInfo = repository.GetXRechnungAdresse(firmenAdressId, () => true);

        }
    }
}
