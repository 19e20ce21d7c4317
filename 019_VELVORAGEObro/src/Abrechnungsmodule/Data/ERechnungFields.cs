/*
 * Exposes XRechnung business-term values by BT number for one invoice. It combines read-only data
 * from IXRechnungData and the parameter with values that can be overridden and are stored in an
 * AnsatzKonfigurationen obtained through a delegate. GetBt reads a value by number, and where an
 * override exists and is non-null it takes precedence over the data value. SetBt writes overrides
 * into the configuration, except for numbers 29 and 46, which go into the data object. Without a
 * delegate, configuration reads yield null and SetBt does nothing. Clone shares every reference
 * with the original.
 */
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Rights;
using VELVORA.Core.Security;
using VELVORA.Core.Windows.Forms.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.Bestellwesen;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VelvoraBaudataDtos = VELVORA.GEObüro.Contracts.Data.Baudaten.Dto;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.ERechnung;
using VELVORA.GEObüro.Data.ORM;
using VELVORA.GEObüro.Excelxporter;
using VELVORA.GEObüro.Forms.Auftrag;
using VELVORA.GEObüro.Forms.Baudaten;
using VELVORA.GEObüro.Forms.Zeitaufschreibung;
using VELVORA.GEObüro.GlobalControl;
using VELVORA.GEObüro.Labels.Common;
using VELVORA.GEObüro.Labels.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Rights;
using VELVORA.GEObüro.Terminkalender.BL;
using VELVORA.GEObüro.Zeitaufschreibung;
using NLog;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
    public class ERechnungFields : ICloneable
    {
        /// <summary>
        /// May be null; then the object is read-only and no override ever applies.
        /// </summary>
        private readonly Func<AnsatzKonfigurationen> ansatzKonfigrationen;
        private IXRechnungData xrechnungData;
        private IXRechnungParameter parameter;
        private readonly Contracts.Data.IFirmaSelection firma;
        private IXRechnungDataRepository repository;

        public ERechnungFields(IXRechnungData data, IXRechnungParameter parameter, IXRechnungDataRepository repository, Contracts.Data.IFirmaSelection firma, Func<AnsatzKonfigurationen> ansatzKonfigurationen = null)
        {
            this.firma = firma;
            this.ansatzKonfigrationen = ansatzKonfigurationen;
            this.xrechnungData = data;
            this.parameter = parameter;
            this.repository = repository;
        }

        /// <summary>
        /// The delegate is invoked on every access, so each read and write sees whatever
        /// configuration object it returns at that moment.
        /// </summary>
        AnsatzKonfigurationen AnsatzKonfigurationen => ansatzKonfigrationen?.Invoke();
        void SetAnsatzKonfigurationsValue(Action<AnsatzKonfigurationen> setValue)
        {
            if (ansatzKonfigrationen == null) return;
            setValue(AnsatzKonfigurationen);
        }

        public int FirmenAdresse
        {
            // Fallback chain: the configured seller address ID, then the company ID, then -1 when
            // neither is available.
            get => AnsatzKonfigurationen?.XRechnungSellerAdressId ?? firma?.FirmaId ?? -1;
            set => SetAnsatzKonfigurationsValue(a => a.XRechnungSellerAdressId = value);
        }


        public AusgabeFormat? BuyerXRechnungAusgabeFormat
        {
            get
            {
                // The stored number is cast to AusgabeFormat without checking that it is a defined
                // member.
                var val = xrechnungData.BuyerInfo.XRechnungAusgabeFormat;
                if (!val.HasValue) return null;
                return (AusgabeFormat)val.GetValueOrDefault();
            }
        }

        public object Clone()
        {
            // Copies only references, so a change made through one instance is visible through the
            // other.
            return new ERechnungFields(xrechnungData, parameter, repository, firma, ansatzKonfigrationen);
        }

        public GlobalIDSchemeIdentifiers? BT71_LieferinfoKennungOrt => xrechnungData.AuftragInfo.LieferinfoKennungOrt;

        public string BT71_LieferinfoKennungOrtID => xrechnungData.AuftragInfo.LieferinfoKennungOrtID;
        public string BT11_Projektnummer => xrechnungData.AuftragInfo.Projektnummer;

        public string BT11_Projektname => xrechnungData.AuftragInfo.Projektname;

        public string BT22_Geschäftsführer => xrechnungData.SellerInfo.Geschäftsführer;

        public string BT30_Handelsregister => xrechnungData.SellerInfo.Handelsregister;

        /// <summary>
        /// Reads the configured remark if there is one, otherwise the order's remark. The setter
        /// writes only to the configuration.
        /// </summary>
        public string BT22_Bemerkung { get => AnsatzKonfigurationen?.XRechnungBemerkung ?? xrechnungData.AuftragInfo.Bemerkung; set => SetAnsatzKonfigurationsValue(a => a.XRechnungBemerkung = value); }

        public string BT12_AuftragVertragsnummer => xrechnungData.AuftragInfo.Vertragsnummer;
        /// <summary>
        /// Falls back to the order number from the parameter when the order data has none.
        /// </summary>
        public string BT14_AuftragAuftragsnummer => xrechnungData.AuftragInfo.Auftragsnummer ?? parameter.AuftragsNummer;

        /// <summary>
        /// A number without a case returns default(T). The final cast throws InvalidCastException
        /// when T does not match the stored type exactly, because a boxed value type unboxes only
        /// to its own type.
        /// </summary>
        public T GetBt<T>(int number)
        {
            object val = null;
            switch (number)
            {
                case 10:
                    val = xrechnungData.BuyerInfo.LeitwegId;
                    break;
                case 11:
                    // string.Join treats null as empty, so a missing project name yields "P1 / ".
                    val = string.Join(" / ", new[] { BT11_Projektnummer, BT11_Projektname });
                    break;
                case 12:
                    val = AnsatzKonfigurationen?.XRechnungVertragsnummer ?? BT12_AuftragVertragsnummer;
                    break;
                case 13:
                    val = AnsatzKonfigurationen?.XRechnungBestellnummer ?? xrechnungData.AuftragInfo.Bestellnummer;
                    break;
                case 14:
                    val = AnsatzKonfigurationen?.XRechnungAuftragsnummer ?? BT14_AuftragAuftragsnummer;
                    break;
                case 17:
                    val = xrechnungData.AuftragInfo.Vergabenummer;
                    break;
                case 18:
                    val = xrechnungData.AuftragInfo.Geschäftsnummer;
                    break;
                case 20:
                    val = XRechnungController.GetZahlungsbedingung(xrechnungData, parameter);
                    break;
                case 21:
                    var bemerkungsart = AnsatzKonfigurationen?.XRechnungBemerkungsart;
                    // A set configuration value wins over the order's remark type.
                    val = bemerkungsart.HasValue ? bemerkungsart.GetValueOrDefault() : xrechnungData.AuftragInfo.BemerkungsartEnum;
                    break;
                case 22:
                    // Trim removes the line break when one part is missing. For example, a null
                    // managing director and a remark "Abschlag" give "Abschlag".
                    val = string.Join(Environment.NewLine, new[] { BT22_Geschäftsführer, BT22_Bemerkung }).Trim();
                    break;
                case 23:
                    val = XRechnungController.GetGeschäftsprozesstyp(xrechnungData.BuyerInfo);
                    break;
                case 29:
                    val = repository.GetKennungVerkäufer(xrechnungData.BuyerInfo, FirmenAdresse);
                    break;
                case 30:
                    val = BT30_Handelsregister;
                    break;
                case 31:
                    val = xrechnungData.SellerInfo.UstIdNr;
                    break;
                case 32:
                    val = xrechnungData.SellerInfo.Steuernummer;
                    break;
                // BT-35 and BT-36 both return the seller's street or post box.
                case 36:
                case 35:
                    val = xrechnungData.SellerInfo.StrasseUndHausnummerOderPostfach;
                    break;
                case 37:
                    val = xrechnungData.SellerInfo.Ort;
                    break;
                case 38:
                    val = xrechnungData.SellerInfo.PLZ;
                    break;
                // BT-27 and BT-41 share the same seller contact value.
                case 27:
                case 41:
                    val = XRechnungController.SellerContact(xrechnungData);
                    break;
                case 42:
                    val = xrechnungData.SellerInfo.PhoneNumber;
                    break;
                case 43:
                    val = xrechnungData.SellerInfo.Mail;
                    break;
                // BT-56 and BT-44 both return the buyer's addressee.
                case 56:
                case 44:
                    val = xrechnungData.BuyerInfo.Adressat;
                    break;
                case 46:
                    val = xrechnungData.BuyerInfo.GlobaleNummer;
                    break;
                case 48:
                    val = xrechnungData.BuyerInfo.UstIdNr;
                    break;
                case 50:
                    val = xrechnungData.BuyerInfo.StrasseUndHausnummerOderPostfach;
                    break;
                case 51:
                    val = xrechnungData.BuyerInfo.Adresszusatz;
                    break;
                case 52:
                    val = xrechnungData.BuyerInfo.Ort;
                    break;
                case 53:
                    val = xrechnungData.BuyerInfo.PLZ;
                    break;
                case 58:
                    val = xrechnungData.BuyerInfo.Mail;
                    break;
                case 70:
                    val = xrechnungData.AuftragInfo.LieferinfoName;
                    break;
                case 71:
                    // With a null scheme this gives " / " followed by the ID, and never null.
                    val = string.Join(" / ", BT71_LieferinfoKennungOrt?.ToString(), BT71_LieferinfoKennungOrtID);
                    break;
                case 72:
                    val = xrechnungData.LeistungsDatum;
                    break;
                case 73:
                    val = AnsatzKonfigurationen?.XRechnungAbrechnungszeitraumVon;
                    break;
                case 74:
                    val = AnsatzKonfigurationen?.XRechnungAbrechnungszeitraumBis;
                    break;
                case 75:
                    val = xrechnungData.AuftragInfo.LieferinfoStraßeHausnummer;
                    break;
                case 76:
                    val = xrechnungData.AuftragInfo.LieferinfoAdressZusatz1;
                    break;
                case 77:
                    val = xrechnungData.AuftragInfo.LieferinfoOrt;
                    break;
                case 78:
                    val = xrechnungData.AuftragInfo.LieferinfoPlz;
                    break;
                case 80:
                    val = xrechnungData.AuftragInfo.LieferinfoLand;
                    break;
                case 82:
                    val = xrechnungData.BuyerInfo.ZahlungsartText;
                    break;
                case 83:
                    val = AnsatzKonfigurationen?.XRechnungVerwendungszweck;
                    break;
                case 84:
                    val = xrechnungData.SellerInfo.KontoNr;
                    break;
                case 85:
                    val = xrechnungData.SellerInfo.Kontoinhaber;
                    break;
                case 86:
                    val = xrechnungData.SellerInfo.BIC;
                    break;
                case 165:
                    val = xrechnungData.AuftragInfo.LieferinfoAdressZusatz2;
                    break;
            }
            // A null value becomes default(T), which is 0 or false for value types rather than an
            // exception.
            if (val == null) return default;
            return (T)val;
        }



        /// <summary>
        /// Empty strings are stored as null, so a cleared field lets the read side fall back to the
        /// data value again.
        /// </summary>
        public void SetBt(int number, object value)
        {
            // This also blocks numbers 29 and 46, even though they do not touch the configuration.
            if (ansatzKonfigrationen == null) return;
            if (value is string vv)
            {
                value = SetNullIfEmpty(vv);
            }
            switch (number)
            {
                case 12:
                    SetAnsatzKonfigurationsValue(a => a.XRechnungVertragsnummer = value as string);
                    break;
                case 13:
                    SetAnsatzKonfigurationsValue(a => a.XRechnungBestellnummer = value as string);
                    break;
                case 14:
                    SetAnsatzKonfigurationsValue(a => a.XRechnungAuftragsnummer = value as string);
                    break;
                case 21:
                    // A value of any other type becomes null here and clears the override.
                    SetAnsatzKonfigurationsValue(a => a.XRechnungBemerkungsart = value as XRechnungBemerkungsart?);
                    break;
                case 22:
                    SetAnsatzKonfigurationsValue(a => a.XRechnungBemerkung = value as string);
                    break;
                case 29:
                    // Written into the shared data object, so clones see the change. GetBt(29)
                    // still reads the value through the repository.
                    xrechnungData.SellerInfo.KennungVerkäufer = value as string;
                    break;
                case 46:
                    xrechnungData.BuyerInfo.GlobaleNummer = value as string;
                    break;
                case 73:
                    // A value that is not a DateTime clears the billing period start.
                    SetAnsatzKonfigurationsValue(a => a.XRechnungAbrechnungszeitraumVon = value as DateTime?);
                    break;
                case 74:
                    SetAnsatzKonfigurationsValue(a => a.XRechnungAbrechnungszeitraumBis = value as DateTime?);
                    break;
                case 83:
                    SetAnsatzKonfigurationsValue(a => a.XRechnungVerwendungszweck = value as string);
                    break;

            }
        }

        /// <summary>
        /// Only null and "" become null; whitespace-only text is kept.
        /// </summary>
        private string SetNullIfEmpty(string value)
        {
            if (!string.IsNullOrEmpty(value)) return value;
            return null;
        }
    }
}
