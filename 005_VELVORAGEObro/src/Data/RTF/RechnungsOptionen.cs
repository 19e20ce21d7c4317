/*
 * Sets up the invoice options for this program on top of RechnungsOptionenBase, using the global
 * settings from GEObüroMain. Init installs lazily loaded tables of revenue accounts and revenue
 * types, and sets the VAT rates when a calculation info is present. It also registers three
 * service-date providers, keyed by where the date comes from. AddBuchungErlösKonto forwards a
 * booking to the interface implementation, together with a lazily built error text.
 */
namespace VELVORA.GEObüro.Data.RTF;

using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

public class RechnungsOptionen : RechnungsOptionenBase
{
    public BaseAufteilung Aufteilung { get; set; }

    public RechnungsOptionen() : base(GEObüroMain.GBEinstellungen) { }
    public RechnungsOptionen(int rechnungsdatenID) : base(GEObüroMain.GBEinstellungen, rechnungsdatenID) { }

    protected override void Init()
    {
        // Each table is filled from the database only on first access, and the filled result is
        // then reused.
        erlösKontoTable = new Lazy<DataTable>(() => {
            var sql = "SELECT * FROM GBErlöskonto";
            var dt = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.Fill(dt);
            }
            return dt;
        });

        erlösarten = new Lazy<DataTable>(() => {
            // The ? placeholder is bound to KoLand, so the rows returned are the GLOBAL ones plus
            // those for that country.
            var sql = "Select geokonto, #Konto, Buchungstyp from GBErlösart where Kapitel='GLOBAL' or Kapitel=?";
            var dt = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(KoLand));
                da.Fill(dt);
            }
            return dt;
        });
        // The rates are only set for the newer calculation with a BerechnungsInfo present. The
        // value from GetSteuersatz is divided by 100 before it is stored.
        if (!AlteVersion && AbrechnungsartBerechnung.BerechnungsInfo != null)
        {
            UstSatz = AbrechnungsartBerechnung.GetSteuersatz(Umsatzsteuer.Normal, AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_) / 100;
            UstSatzVerringert = AbrechnungsartBerechnung.GetSteuersatz(Umsatzsteuer.Verringert, AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_) / 100;
        }

        leistungsdatumDict.Add(LeistungsdatumSource.Rechnungsdatum, new Lazy<ILeistungsdatumProvider>(() => {
            // The lambda reads RechnungsDatum when the date is requested, not when the provider is
            // created, so later changes to the invoice date are picked up.
            return new LeistungsdatumFromRechnung(() => RechnungsDatum);
        }));


        // The repository and the export parameter are single instances shared by the Vorgang and
        // Auftragsdatenfeld providers.
        var parameter = new BuchungsExportParameter();
        var repository = new LeistungsdatumRepository(GBDB.Instance);
        Lazy<INameProvider> auftrag = new(() => new AuftragRepository(GBDB.Instance));
        Lazy<INameProvider> vorgangsart = new(() => new VorgangsartRepository(GBDB.Instance));

        leistungsdatumDict.Add(LeistungsdatumSource.Vorgang, new Lazy<ILeistungsdatumProvider>(() => {
            return new LeistungsdatumFromVorgang(repository, parameter, auftrag, vorgangsart);
        }));

        leistungsdatumDict.Add(LeistungsdatumSource.Auftragsdatenfeld, new Lazy<ILeistungsdatumProvider>(() => {
            return new LeistungsdatumFromAuftragsdatenField(repository, parameter, auftrag);
        }));
    }

    public void AddBuchungErlösKonto(decimal betrag, double ustsatz, Guid erlösKontoGuid, BuchungsArt_V2 buchungsart, bool ustPflichtig, int? modulKonto, AbrechnungsartBerechnung berechnung)
    {
        // The message is only built if the call needs it. It names the service and its parent
        // service, and uses empty strings when there is no Owner.
        Lazy<string> getOwnerBezeichnung = new(() => "Der Leistung '" + berechnung.Paragraph + " - " + berechnung.Name + "' oder deren  Hauptleistung '"
                                                    + (berechnung.Owner?.Paragraph ?? string.Empty) + " - " + (berechnung.Owner?.Name ?? string.Empty) + "' wurde kein Konto zugewiesen.");
        ((IRechnungsOptionen)this).AddBuchungErlösKonto(betrag, ustsatz, erlösKontoGuid, buchungsart, ustPflichtig, modulKonto, getOwnerBezeichnung);
    }
}
