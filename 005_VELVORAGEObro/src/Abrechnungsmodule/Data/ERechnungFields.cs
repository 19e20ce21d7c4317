/*
 * Supplies XRechnung business-term values, addressed by BT number, from the order, seller and
 * buyer data. Values in the Ansatz configuration override them. Reads in GetBt and the BT
 * properties use a configured value when it is not null, otherwise they fall back to xrechnungData
 * or parameter. SetBt writes user input back, mostly into the configuration. The configuration
 * comes from a factory delegate called on every access, so without a delegate, reads fall back and
 * writes are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.DAL.ERechnung;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public class ERechnungFields : ICloneable, IERechnungFields
  {
    /// <summary>
    /// Factory for the current Ansatz configuration; it is called again on each access and never
    /// cached.
    /// </summary>
    private readonly Func<AnsatzKonfigurationen> ansatzKonfigrationen;
    private IXRechnungData xrechnungData;
    private IXRechnungParameter parameter;
    private readonly IFirmaSelection firma;
    private IXRechnungDataRepository repository;
    
    public ERechnungFields(IXRechnungData data, IXRechnungParameter parameter, IXRechnungDataRepository repository, IFirmaSelection firma, Func<AnsatzKonfigurationen> ansatzKonfigurationen = null)
    {
      this.firma = firma;
      this.ansatzKonfigrationen = ansatzKonfigurationen;      
      this.xrechnungData = data;
      this.parameter = parameter;
      this.repository = repository;
    }

    private AnsatzKonfigurationen AnsatzKonfigurationen => ansatzKonfigrationen?.Invoke();

    /// <summary>
    /// Does nothing without a factory; otherwise the setter receives whatever the factory currently
    /// returns.
    /// </summary>
    private void SetAnsatzKonfigurationsValue(Action<AnsatzKonfigurationen> setValue)
    {
      if (ansatzKonfigrationen == null)
        return;

      setValue.Invoke(AnsatzKonfigurationen);
    }

    public int FirmenAdresse
    {
      // Falls back from the configured seller address to the firm ID, then to -1 when neither
      // exists.
      get => AnsatzKonfigurationen?.XRechnungSellerAdressId ?? firma?.FirmaId ?? -1;
      set => SetAnsatzKonfigurationsValue(a => a.XRechnungSellerAdressId = value);
    }

    public AusgabeFormat? BuyerXRechnungAusgabeFormat 
    {
      get
      {
        // The nullable raw value is cast to AusgabeFormat, and a missing value stays null.
        var ausgabeFormat = xrechnungData.BuyerInfo.XRechnungAusgabeFormat;
        if (ausgabeFormat.HasValue == false)
          return null;

        return (AusgabeFormat)ausgabeFormat.GetValueOrDefault();
      }
    }

    public object Clone()
    {
      // Shallow copy: the clone shares the same data, parameter, repository, firm and factory, so
      // changes made through one are seen by the other.
      return new ERechnungFields(xrechnungData, parameter, repository, firma, ansatzKonfigrationen);
    }

		public s2industries.ZUGFeRD.GlobalIDSchemeIdentifiers? BT71_LieferinfoKennungOrt => xrechnungData.AuftragInfo.LieferinfoKennungOrt;

		public string BT71_LieferinfoKennungOrtID => xrechnungData.AuftragInfo.LieferinfoKennungOrtID;

    public string BT11_Projektnummer => xrechnungData.AuftragInfo.Projektnummer;
    
    public string BT11_Projektname => xrechnungData.AuftragInfo.Projektname;

    public string BT22_Geschäftsführer => xrechnungData.SellerInfo.Geschäftsführer;

    public string BT22_Bemerkung
    {
      // A configured remark wins whenever it is not null. SetBt stores empty text as null, so
      // clearing the remark brings back the order's remark.
      get => AnsatzKonfigurationen?.XRechnungBemerkung ?? xrechnungData.AuftragInfo.Bemerkung;
      set => SetAnsatzKonfigurationsValue(a => a.XRechnungBemerkung = value);
    }

    /// <summary>
    /// The order number from AuftragInfo wins; parameter supplies one only when that is null.
    /// </summary>
    public string BT14_AuftragAuftragsnummer => xrechnungData.AuftragInfo.Auftragsnummer ?? parameter.AuftragsNummer;

    /// <summary>
    /// Maps a BT number to its value, and unlisted numbers give default(T). A null value also gives
    /// default(T). Otherwise the final cast needs T to match the value's runtime type.
    /// </summary>
    public T GetBt<T>(int number)
    {
      object value = null;
      switch (number)
      {
        case 10:
          value = xrechnungData.BuyerInfo.LeitwegId;
          break;
        case 11:          
          // String.Join treats null as empty, so number "P1" with no name gives "P1 / ".
          value = String.Join(" / ", BT11_Projektnummer, BT11_Projektname);
          break;
        case 12:
          value = AnsatzKonfigurationen?.XRechnungVertragsnummer ?? xrechnungData.AuftragInfo.Vertragsnummer;
          break;
        case 13:
          value = AnsatzKonfigurationen?.XRechnungBestellnummer ?? xrechnungData.AuftragInfo.Bestellnummer;
          break;
        case 14:
          value = AnsatzKonfigurationen?.XRechnungAuftragsnummer ?? BT14_AuftragAuftragsnummer;
          break;
        case 17:
          value = xrechnungData.AuftragInfo.Vergabenummer;
          break;
        case 18:
          value = xrechnungData.AuftragInfo.Geschäftsnummer;
          break;
        case 20:
          value = AnsatzKonfigurationen?.XRechnungZahlungsbedingungen ?? XRechnungController.GetZahlungsbedingung(xrechnungData, parameter);
          break;
        case 21:
          value = AnsatzKonfigurationen?.XRechnungBemerkungsart ?? xrechnungData.AuftragInfo.BemerkungsartEnum;
          break;
        case 22:
          // Trim removes the line break left over when one of the two parts is null or empty.
          value = String.Join(Environment.NewLine, new[] { BT22_Geschäftsführer, BT22_Bemerkung }).Trim();
          break;
        case 23:
          value = XRechnungController.GetGeschäftsprozesstyp(xrechnungData.BuyerInfo);
          break;
        case 29:
          // The seller identifier is looked up for the buyer and the address chosen by
          // FirmenAdresse.
          value = repository.GetKennungVerkäufer(xrechnungData.BuyerInfo, FirmenAdresse);
          break;
        case 30:
          value = xrechnungData.SellerInfo.Handelsregister;
          break;
        case 31:
          value = xrechnungData.SellerInfo.UstIdNr;
          break;
        case 32:
          value = xrechnungData.SellerInfo.Steuernummer;
          break;
        case 35:
        // BT-35 and BT-36 both return the same street or post-box text.
        case 36:
          value = xrechnungData.SellerInfo.StrasseUndHausnummerOderPostfach;
          break;
        case 37:
          value = xrechnungData.SellerInfo.Ort;
          break;
        case 38:
          value = xrechnungData.SellerInfo.PLZ;
          break;
        case 27:
        case 41:
          value = XRechnungController.SellerContact(xrechnungData);
          break;
        case 42:
          value = xrechnungData.SellerInfo.PhoneNumber;
          break;
        case 43:
          value = xrechnungData.SellerInfo.Mail;
          break;
        case 44:
        case 56:
          value = xrechnungData.BuyerInfo.Adressat;
          break;
        case 46:
          value = xrechnungData.BuyerInfo.GlobaleNummer;
          break;
        case 48:
          value = xrechnungData.BuyerInfo.UstIdNr;
          break;
        case 50:
          value = xrechnungData.BuyerInfo.StrasseUndHausnummerOderPostfach;
          break;
        case 51:
          value = xrechnungData.BuyerInfo.Adresszusatz;
          break;
        case 52:
          value = xrechnungData.BuyerInfo.Ort;
          break;
        case 53:
          value = xrechnungData.BuyerInfo.PLZ;
          break;
        case 58:
          value = xrechnungData.BuyerInfo.Mail;
          break;
        case 70:
          value = xrechnungData.AuftragInfo.LieferinfoName;
          break;
        case 71:
          // A null scheme gives an empty first part, so an ID alone reads " / ID".
          value = String.Join(" / ", BT71_LieferinfoKennungOrt?.ToString(), BT71_LieferinfoKennungOrtID);
          break;
        case 72:
          value = xrechnungData.LeistungsDatum;
          break;
        case 73:
          // The billing period comes only from the configuration; without one, BT-73 and BT-74 are
          // null.
          value = AnsatzKonfigurationen?.XRechnungAbrechnungszeitraumVon;
          break;
        case 74:
          value = AnsatzKonfigurationen?.XRechnungAbrechnungszeitraumBis;
          break;
        case 75:
          value = xrechnungData.AuftragInfo.LieferinfoStraßeHausnummer;
          break;
        case 76:
          value = xrechnungData.AuftragInfo.LieferinfoAdressZusatz1;
          break;
        case 77:
          value = xrechnungData.AuftragInfo.LieferinfoOrt;
          break;
        case 78:
          value = xrechnungData.AuftragInfo.LieferinfoPlz;
          break;
        case 80:
          value = xrechnungData.AuftragInfo.LieferinfoLand;
          break;
        case 82:
          value = xrechnungData.BuyerInfo.ZahlungsartText;
          break;
        case 83:
          value = AnsatzKonfigurationen?.XRechnungVerwendungszweck;
          break;
        case 84:
          value = xrechnungData.SellerInfo.KontoNr;
          break;
        case 85:
          value = xrechnungData.SellerInfo.Kontoinhaber;
          break;
        case 86:
          value = xrechnungData.SellerInfo.BIC;
          break;
        case 165:
          value = xrechnungData.AuftragInfo.LieferinfoAdressZusatz2;
          break;
      }

      return value == null ? default(T) : (T)value;
    }

    /// <summary>
    /// Only the BT numbers listed below are written; others are ignored. Without a factory it
    /// returns at once, so even BT-29 and BT-46, which write to xrechnungData, are skipped.
    /// </summary>
    public void SetBt(int number, object value)
    {
      if (ansatzKonfigrationen == null)
        return;
      
      // Empty strings become null, so later reads fall back to the order data.
      if (value is string s)
        value = SetNullIfEmpty(s);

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
        case 20:
          // Writes directly; the check at the start already made sure a factory exists.
          AnsatzKonfigurationen.XRechnungZahlungsbedingungen = value as string;
          break;
        case 21:
          // The as-cast gives null unless value holds an XRechnungBemerkungsart, so any other type
          // clears the setting.
          SetAnsatzKonfigurationsValue(a => a.XRechnungBemerkungsart = value as VELVORA.GEObüro.Abrechnungsmodule.Base.Enums.XRechnungBemerkungsart?);
          break;
        case 22:
          SetAnsatzKonfigurationsValue(a => a.XRechnungBemerkung = value as string);
          break;
        case 29:
          xrechnungData.SellerInfo.KennungVerkäufer = value as string;
          break;
        case 46:
          xrechnungData.BuyerInfo.GlobaleNummer = value as string;
          break;
        case 73:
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

    private string SetNullIfEmpty(string value)
    {
      if (String.IsNullOrEmpty(value))
        return null;

      return value;
    }
  }
}
