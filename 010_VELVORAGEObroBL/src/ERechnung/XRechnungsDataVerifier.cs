/*
 * Checks whether an e-invoice can be created from the given data and throws a FailedException
 * listing what is missing if it cannot. ListMissingFields collects missing order, seller and buyer
 * fields into three separate lists. Creation also requires the repository to report a deadline.
 * The failure text joins the field lists with separate notes on invoice positions and on the
 * deadline, and leaves out every section that has nothing to report.
 */
using VELVORA.Core;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.DAL.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.BL.ERechnung
{
    public class XRechnungsDataVerifier
    {
        private XRechnungDataRepository repository;
        /// <summary>
        /// Lazy, so the parameter and its invoice positions are resolved only when a failure
        /// message is built.
        /// </summary>
        private Lazy<IXRechnungParameter> parameter;

        public XRechnungsDataVerifier(XRechnungDataRepository repository, Lazy<IXRechnungParameter> xRechnungParameter)
        {
            this.repository = repository;
            this.parameter = xRechnungParameter;
        }

        /// <summary>
        /// Returns normally when nothing is missing; otherwise the whole message is carried by the
        /// exception.
        /// </summary>
        public void VerifyCreation(IXRechnungData xRechnungData)
        {
            ListMissingFields(xRechnungData, out var missingBuyerFields, out var missingSellerFields, out var missingAuftragFields);
            if (!CanCreate(missingBuyerFields, missingSellerFields, missingAuftragFields))
            {
                throw new FailedException(CreateMissingRequirementsInfo(missingBuyerFields, missingSellerFields, missingAuftragFields));
            }
        }

        /// <summary>
        /// All three lists must be empty and a deadline must exist. ExistsRechnungsfrist is queried
        /// again when the message is built.
        /// </summary>
        private bool CanCreate(List<string> missingBuyerFields, List<string> missingSellerFields, List<string> missingAuftragFields)
        {
            return missingSellerFields.Count == 0 &&
              missingBuyerFields.Count == 0 &&
              missingAuftragFields.Count == 0 &&
              repository.ExistsRechnungsfrist()
              ;
        }

        private string CreateMissingRequirementsInfo(List<string> missingBuyerFields, List<string> missingSellerFields, List<string> missingAuftragFields)
        {
            // Sections are ordered order, seller, buyer, positions, deadline. Helpers return null
            // for sections with nothing missing, and those are filtered out so no empty blocks
            // appear.
            var infos = new List<string> {
                GetMissingAuftragFieldInfo(missingAuftragFields),
                GetMissingSellerFieldInfo(missingSellerFields),
                GetMissingBuyerFieldInfo(missingBuyerFields),
                GetMissingRechnungspositionenInfo(),
                GetMissingRechnungsfristInfo()
            }.Where(s => !string.IsNullOrEmpty(s));

            // The header ends with a blank line, and the remaining sections are separated from
            // each other by blank lines.
            return "Es fehlen wichtige Daten zur Erstellung einer E-Rechnung.\r\n\r\n" + string.Join("\n\n", infos);
        }

        private string GetMissingAuftragFieldInfo(List<string> missingAuftragFields)
        {
            return GetMissingFieldInfo("An Ihrem Auftrag fehlen", missingAuftragFields);
        }

        private string GetMissingSellerFieldInfo(List<string> missingSellerFields)
        {
            return GetMissingFieldInfo("An Ihrer Büroadresse fehlen", missingSellerFields);
        }

        private string GetMissingBuyerFieldInfo(List<string> missingBuyerFields)
        {
            return GetMissingFieldInfo("An Ihrer Rechnungsadresse fehlen", missingBuyerFields);
        }

        /// <summary>
        /// Returns null for an empty list so the caller drops the section. For example, two missing
        /// fields produce the title with a colon, followed by two lines each starting with a
        /// bullet.
        /// </summary>
        private string GetMissingFieldInfo(string title, List<string> missingFields)
        {
            if (missingFields.Count > 0)
            {
                return title + ":\n" + string.Join("\n", missingFields.Select(field => "• " + field));
            }
            return null;
        }

        private string GetMissingRechnungspositionenInfo()
        {
            if (parameter.Value.Rechnungspositionen.Any())
            {
                return null;
            }
            return "• Ihre Rechnung enthält keine Rechnungspositionen.";
        }

        private string GetMissingRechnungsfristInfo()
        {
            if (repository.ExistsRechnungsfrist())
            {
                return null;
            }
            return "• Für Ihre Rechnung bzw. die Vorgangsart wurde keine Frist gesetzt.";
        }

        private void ListMissingFields(IXRechnungData xrechnungData, out List<string> missingBuyerFields, out List<string> missingSellerFields, out List<string> missingAuftragFields)
        {
            missingBuyerFields = new List<string>();
            missingSellerFields = new List<string>();
            missingAuftragFields = new List<string>();

            var aufutragInfo = xrechnungData.AuftragInfo;
            var buyerInfo = xrechnungData.BuyerInfo;
            var sellerInfo = xrechnungData.SellerInfo;
            // A missing output format is read as 0 through GetValueOrDefault. The project number
            // is required only when the format is UBL.
            var isAusgabeFormatUbl = xrechnungData.BuyerInfo.XRechnungAusgabeFormat.GetValueOrDefault() == (int)XRechnungAusgabeFormat.UBL;

            AddFieldToListIf(missingAuftragFields, aufutragInfo.GetFieldText(nameof(XRechnungAuftrag.Projektnummer)), () => isAusgabeFormatUbl && string.IsNullOrEmpty(aufutragInfo.Projektnummer));

            // An addressee counts as present with either both first and last name or a company.
            // For example, a first name with empty last name and empty company adds the entry.
            AddFieldToListIf(missingBuyerFields, buyerInfo.GetFieldText("Adressat"), () => (string.IsNullOrEmpty(buyerInfo.Nachname) || string.IsNullOrEmpty(buyerInfo.Vorname)) && string.IsNullOrEmpty(buyerInfo.Firma));
            AddFieldToListIf(missingBuyerFields, buyerInfo.GetFieldText(nameof(XRechnungAdresse.Ort)), () => string.IsNullOrEmpty(buyerInfo.Ort));
            AddFieldToListIf(missingBuyerFields, buyerInfo.GetFieldText(nameof(XRechnungAdresse.PLZ)), () => string.IsNullOrEmpty(buyerInfo.PLZ));
            // Output format and payment method are nullable and are only checked for presence.
            AddFieldToListIf(missingBuyerFields, buyerInfo.GetFieldText(nameof(XRechnungAdresse.XRechnungAusgabeFormat)), () => !buyerInfo.XRechnungAusgabeFormat.HasValue);
            AddFieldToListIf(missingBuyerFields, buyerInfo.GetFieldText(nameof(XRechnungAdresse.Zahlungsart)), () => !buyerInfo.Zahlungsart.HasValue);

            AddFieldToListIf(missingSellerFields, sellerInfo.GetFieldText("Adressat"), () => (string.IsNullOrEmpty(sellerInfo.Nachname) || string.IsNullOrEmpty(sellerInfo.Vorname)) && string.IsNullOrEmpty(sellerInfo.Firma));
            AddFieldToListIf(missingSellerFields, sellerInfo.GetFieldText(nameof(XRechnungAdresse.Mail)), () => string.IsNullOrEmpty(sellerInfo.Mail));
            AddFieldToListIf(missingSellerFields, sellerInfo.GetFieldText(nameof(XRechnungAdresse.Ort)), () => string.IsNullOrEmpty(sellerInfo.Ort));
            AddFieldToListIf(missingSellerFields, sellerInfo.GetFieldText(nameof(XRechnungAdresse.PLZ)), () => string.IsNullOrEmpty(sellerInfo.PLZ));
            AddFieldToListIf(missingSellerFields, sellerInfo.GetFieldText(nameof(XRechnungAdresse.PhoneNumber)), () => string.IsNullOrEmpty(sellerInfo.PhoneNumber));
            // The seller needs at least one of VAT id or tax number. This label is fixed text
            // rather than coming from GetFieldText.
            AddFieldToListIf(missingSellerFields, "USt-IdNr. oder Steuernummer", () => string.IsNullOrEmpty(sellerInfo.UstIdNr) && string.IsNullOrEmpty(sellerInfo.Steuernummer));
        }

        /// <summary>
        /// The condition is passed as a delegate and evaluated exactly once here; the field name is
        /// added only when it returns true.
        /// </summary>
        private void AddFieldToListIf(List<string> list, string fieldName, Func<bool> condition)
        {
            if (condition())
            {
                list.Add(fieldName);
            }
        }
    }
}
