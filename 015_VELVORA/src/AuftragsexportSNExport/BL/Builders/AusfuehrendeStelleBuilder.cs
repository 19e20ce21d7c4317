/*
 * Builds the executing-office block of an order export. The Geschäftsbuch number is the order
 * number wrapped in a configured prefix and postfix, and the order's section becomes the running
 * number. A contact taken from the company address is attached when that address can be found.
 */
using System;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using PortalSNExport.Model.PortalSn;

namespace VELVORA.AuftragsexportSNExport.BL.Builders;

public class AusfuehrendeStelleBuilder : IAusfuehrendeStelleBuilder
{
    private readonly Lazy<IAdressController> adressController;
    private readonly Parameter parameter;

    public AusfuehrendeStelleBuilder(Lazy<IAdressController> adressController, Parameter parameter)
    {
        this.adressController = adressController;
        this.parameter = parameter;
    }

    public ausfuehrendeStelleType Build(IAuftrag auftrag)
    {
        var auftragsadresse = adressController.Value.GetAdresseById(auftrag.FirmaAdresseId);
        // A null Abschnitt leaves geschaeftsbuchNummerLfdNr null.
        var ausfuehrendeStelle = new ausfuehrendeStelleType
        {
            geschaeftsbuchNummer = BuildGeschaeftsbuchnummer(auftrag.Nummer),
            geschaeftsbuchNummerLfdNr = auftrag.Abschnitt?.ToString()
        };
        // When the address lookup returns null, the block is returned without a contact.
        if (auftragsadresse != null)
            ausfuehrendeStelle.kontakt = KontaktMapper.CreateKontaktTypeFrom(auftragsadresse);
        return ausfuehrendeStelle;
    }

    private string BuildGeschaeftsbuchnummer(string auftragNummer)
    {
        // With prefix "A-", order number "123" and postfix "/X", the result is "A-123/X". C#
        // string concatenation treats a null part as empty.
        return parameter.GeschäftsbuchnummerPräfix + auftragNummer + parameter.GeschäftsbuchnummerPostfix;
    }
}
