/*
 * Assembles one portal order object from an order record, its addresses, its Gemarkung entries and
 * its Ansätze. CreateAuftragType narrows the Gemarkung entries to the two Flurstück info names
 * held in Parameter, gets each part from a specialised builder or controller, and constructs the
 * order. It then writes the distinct Flurstück identifiers onto the order and fills each
 * Kostenschuldner's fee items with the identifiers for that item's address. Every collaborator is
 * Lazy and is resolved on the first access to its Value.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.BL.Builders;
using PortalSNExport.Model.PortalSn;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.AuftragsexportSNExport.BL
{
    internal class TypeBuilder
    {
        /// <summary>
        /// Lazy&lt;T&gt; creates the instance once on first Value access, and that instance then
        /// serves every later call on this TypeBuilder.
        /// </summary>
        private readonly Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder;
        private Lazy<IZusätzlichedatenController> ZusätzlichedatenController;
        private Lazy<IAdressController> AdressController;
        private readonly Lazy<IVerwaltungsaktBuilder> verwaltungsaktBuilder;
        private readonly Lazy<IKostenschuldnerBuilder> kostenschuldnerBuilder;
        private readonly Lazy<IBevollmächtigterBuilder> bevollmächtigterBuilder;
        private readonly Lazy<IAntragstellerBuilder> antragstellerBuilder;
        private readonly Lazy<IUebernehmendeStelleBuilder> uebernehmendeStelle;
        private readonly Lazy<IAusfuehrendeStelleBuilder> ausfuehrendeStelleBuilder;
        /// <summary>
        /// Supplies the two FlurstuecksinfoKurzname values that decide which Gemarkung entries
        /// count; read again on each filter evaluation.
        /// </summary>
        private readonly Lazy<Parameter> parameter;

        public TypeBuilder(
            Lazy<Parameter> parameter,
            Lazy<IZusätzlichedatenController> zusätzlichedatenController,
            Lazy<IAdressController> adressController,
            Lazy<AlkisKennzeichenBuilder> alkisKennzeichenBuilder,
            Lazy<IVerwaltungsaktBuilder> verwaltungsaktBuilder,
            Lazy<IKostenschuldnerBuilder> kostenschuldnerBuilder,
            Lazy<IBevollmächtigterBuilder> bevollmächtigterBuilder,
            Lazy<IAntragstellerBuilder> antragstellerBuilder,
            Lazy<IUebernehmendeStelleBuilder> uebernehmendeStelle,
            Lazy<IAusfuehrendeStelleBuilder> ausfuehrendeStelleBuilder)
        {
            this.parameter = parameter;
            this.alkisKennzeichenBuilder = alkisKennzeichenBuilder;
            ZusätzlichedatenController = zusätzlichedatenController;
            AdressController = adressController;
            this.verwaltungsaktBuilder = verwaltungsaktBuilder;
            this.kostenschuldnerBuilder = kostenschuldnerBuilder;
            this.bevollmächtigterBuilder = bevollmächtigterBuilder;
            this.antragstellerBuilder = antragstellerBuilder;
            this.uebernehmendeStelle = uebernehmendeStelle;
            this.ausfuehrendeStelleBuilder = ausfuehrendeStelleBuilder;
        }

        public auftragType CreateAuftragType(IAuftrag auftrag, IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAuftragGemarkung> auftragGemarkungen, IEnumerable<IAnsatz> ansätze)
        {
            // The narrowed list feeds the Antragsteller and Bevollmächtigte builders and the
            // identifier lists, while the UebernehmendeStelle builder receives the unfiltered
            // Gemarkung entries.
            var flurstückGemarkungen = GetFlurstückGemarkungen(auftragGemarkungen);
            var ausfuehrendeStelle = GetAusfuehrendeStelle(auftrag);
            var uebernehmendeStelle = GetUebernehmendeStelle(auftrag, auftragsAdressen, auftragGemarkungen);
            var auftragsGebiet = GetAuftragsGebiet();
            var antragsteller = GetAntragsteller(auftragsAdressen, flurstückGemarkungen);
            var kostenschuldner = GetKostenschuldnerWithLeistungen(auftragsAdressen, ansätze);
            var bevollmächtigte = GetBevollmächtigte(auftrag, auftragsAdressen, flurstückGemarkungen);
            var angabenVerwaltungsakt = GetAngabenVerwaltungsakt(auftrag.AuftragsartKurzname);
            var anlagen = ZusätzlichedatenController.Value.GetAnlagen();

            var resultAuftrag = CreateAuftrag(auftrag, ausfuehrendeStelle, uebernehmendeStelle, auftragsGebiet,
                antragsteller, kostenschuldner, bevollmächtigte, angabenVerwaltungsakt, anlagen);

            // Built after the order object because it is assigned onto it; identifiers from all
            // narrowed entries are merged without duplicates.
            var flurstückskennzeichenList = CreateFlurstückskennzeichenList(flurstückGemarkungen);

            AddFlurstückeToAuftrag(resultAuftrag, flurstückskennzeichenList);
            // Runs last because it edits the Kostenschuldner items the builder created; it
            // receives the narrowed Gemarkung list, not the full one.
            AddFlurstückeToKostenschuldner(resultAuftrag.kostenschuldner, flurstückGemarkungen);
            return resultAuftrag;
        }

        private bevollmaechtigterItemType[] GetBevollmächtigte(IAuftrag auftrag, IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAuftragGemarkung> flurstückGemarkungen)
            => bevollmächtigterBuilder.Value.Build(auftrag.Id, flurstückGemarkungen, auftragsAdressen);

        private antragstellerItemType[] GetAntragsteller(IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAuftragGemarkung> flurstückGemarkungen) =>
            antragstellerBuilder.Value.Build(auftragsAdressen, flurstückGemarkungen);

        private ausfuehrendeStelleType GetAusfuehrendeStelle(IAuftrag auftrag) =>
            ausfuehrendeStelleBuilder.Value.Build(auftrag);

        private uebernehmendeStelleType GetUebernehmendeStelle(IAuftrag auftrag, IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAuftragGemarkung> auftragGemarkungen) =>
            uebernehmendeStelle.Value.Build(auftrag, auftragsAdressen, auftragGemarkungen);

        /// <summary>
        /// Keeps entries whose FlurstuecksinfoKurzname exactly equals one of the two names,
        /// case-sensitive; the result is a deferred query, re-run each time a builder or loop
        /// enumerates it.
        /// </summary>
        private IEnumerable<IAuftragGemarkung> GetFlurstückGemarkungen(
            IEnumerable<IAuftragGemarkung> auftragGemarkungen) =>
            auftragGemarkungen.Where(g =>
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameNeuesFlurstueck ||
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameBeauftragtesFlurstueck);

        /// <summary>
        /// Items without fee entries are left as they are; otherwise identifiers come from the
        /// entries whose AdresseId equals the item's address ID.
        /// </summary>
        private void AddFlurstückeToKostenschuldnerItem(IEnumerable<IAuftragGemarkung> gemarkungen, kostenschuldnerItemType item)
        {
            if (IsUebernahmegebuehrenItemsEmpty(item)) return;

            var kennzeichenList = GetFlurstückskennzeichenForKostenschuldner(gemarkungen, item.adresse.ID);
            SetFlurstückeForKostenschuldnerItems(item, kennzeichenList);
        }

        /// <summary>
        /// Expects angabeUebernahmegebuehren itself to be set; only its Items array may be null or
        /// empty.
        /// </summary>
        private bool IsUebernahmegebuehrenItemsEmpty(kostenschuldnerItemType item) => item.angabeUebernahmegebuehren.Items == null || !item.angabeUebernahmegebuehren.Items.Any();

        private List<string> GetFlurstückskennzeichenForKostenschuldner(IEnumerable<IAuftragGemarkung> gemarkungen,
            int adresseID)
        {
            var relevantGemarkungen = GetGemarkungenForKostenschuldner(gemarkungen, adresseID);

            return CreateFlurstückskennzeichenList(relevantGemarkungen);
        }

        /// <summary>
        /// A new assigner table is built per Kostenschuldner item, and each matching fee item gets
        /// its own array copy of the list.
        /// </summary>
        private void SetFlurstückeForKostenschuldnerItems(kostenschuldnerItemType item, List<string> kennzeichenList)
        {
            var assigners = CreateFlurstueckAssigners();

            foreach (var angabeItem in item.angabeUebernahmegebuehren.Items)
                if (TryGetFlurstueckAssigner(kennzeichenList, assigners, angabeItem, out var assign))
                    assign(angabeItem, kennzeichenList);
        }

        private IEnumerable<IAuftragGemarkung> GetGemarkungenForKostenschuldner(
            IEnumerable<IAuftragGemarkung> gemarkungen,
            int adresseID)
        {
            // Example: entries with AdresseId 7 and 8, both with a matching name, and an item
            // address ID of 7 leave only the AdresseId 7 entry.
            var gemarkungenByAdresseId = GetGemarkungenByAdresseId(gemarkungen, adresseID);

            return GetRelevantGemarkungenForKostenschuldner(gemarkungenByAdresseId);
        }

        private IEnumerable<IAuftragGemarkung> GetRelevantGemarkungenForKostenschuldner(
            IEnumerable<IAuftragGemarkung> gemarkungenByAdresseId) =>
            gemarkungenByAdresseId.Where(g =>
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameNeuesFlurstueck ||
                g.FlurstuecksinfoKurzname == parameter.Value.FlurstuecksinfoNameBeauftragtesFlurstueck);

        private IEnumerable<IAuftragGemarkung> GetGemarkungenByAdresseId(IEnumerable<IAuftragGemarkung> gemarkungen,
            int adresseID) =>
            gemarkungen.Where(g => g.AdresseId == adresseID);

        /// <summary>
        /// Returns false for a null item, for an empty identifier list, and for a type with no
        /// table entry; lookup uses the exact runtime type, so subclasses of listed types are not
        /// matched.
        /// </summary>
        private bool TryGetFlurstueckAssigner(List<string> kennzeichenList, Dictionary<Type, Action<object, List<string>>> assigners,
            object angabeItem, out Action<object, List<string>> assign)
        {
            assign = null;
            if (angabeItem == null) return false;
            if (!ShouldSetFlurstuecke(kennzeichenList)) return false;
            return assigners.TryGetValue(angabeItem.GetType(), out assign);
        }

        /// <summary>
        /// Maps the six fee item types that take Flurstück identifiers to the same reflection-based
        /// assigner; fee items of any other type are not changed.
        /// </summary>
        private Dictionary<Type, Action<object, List<string>>> CreateFlurstueckAssigners() =>
            new()
            {
                { typeof(abmarkungGrenzpunkte), AssignFlurstueck },
                { typeof(aufnahmeGebaeude), AssignFlurstueck },
                { typeof(aufnahmeNutzungFlurstueck), AssignFlurstueck },
                { typeof(grenzwiederherstellung), AssignFlurstueck },
                { typeof(langgestreckteAnlage), AssignFlurstueck },
                { typeof(sicherungGrenzmarken), AssignFlurstueck }
            };

        /// <summary>
        /// Sets the public property named flurstuecke by reflection; a type without that property
        /// is skipped by the null-conditional, and SetValue throws if the property cannot take a
        /// string array.
        /// </summary>
        private void AssignFlurstueck(object item, List<string> list) => item.GetType().GetProperty("flurstuecke")?.SetValue(item, list.ToArray());
        private bool ShouldSetFlurstuecke(List<string> kennzeichenList) => kennzeichenList.Count > 0;

        /// <summary>
        /// Example: entries yielding A, B and B, C give A, B and C once each.
        /// </summary>
        private List<string> CreateFlurstückskennzeichenList(IEnumerable<IAuftragGemarkung> gemarkungen)
        {
            var kennzeichenList = new List<string>();

            foreach (var gemarkung in gemarkungen)
                foreach (var kennzeichen in GetKennzeichen(gemarkung))
                    kennzeichenList.Add(kennzeichen);

            return kennzeichenList.Distinct().ToList();
        }

        /// <summary>
        /// A null result from the Kennzeichen builder becomes one empty string, so such an entry
        /// adds "" to the list, and Distinct keeps it only once however many entries do this.
        /// </summary>
        private IEnumerable<string> GetKennzeichen(IAuftragGemarkung auftragGemarkung) =>
            alkisKennzeichenBuilder.Value.GetKennzeichen(auftragGemarkung) ?? new[] { string.Empty };

        private void AddFlurstückeToAuftrag(auftragType auftrag, List<string> flurstückeList)
        {
            // Replaces any array already on the order; an empty list gives an empty array, not
            // null.
            auftrag.beantragteFlurstuecke = flurstückeList.ToArray();
        }

        private void AddFlurstückeToKostenschuldner(kostenschuldnerItemType[] kostenschuldner,
            IEnumerable<IAuftragGemarkung> gemarkungen)
        {
            // A builder result of null or an empty array leaves nothing to fill.
            if (IsKostenschuldnerNullOrEmpty(kostenschuldner)) return;

            foreach (var item in kostenschuldner)
            {
                AddFlurstückeToKostenschuldnerItem(gemarkungen, item);
            }
        }

        private bool IsKostenschuldnerNullOrEmpty(kostenschuldnerItemType[] kostenschuldner) =>
            kostenschuldner == null || !kostenschuldner.Any();

        /// <summary>
        /// Arguments are positional, so their order must match the auftragType constructor; the
        /// dates, Name, Anlass and Hinweis are copied directly from the order record.
        /// </summary>
        private auftragType CreateAuftrag(IAuftrag selectedAuftrag, ausfuehrendeStelleType ausfuehrendeStelle,
            uebernehmendeStelleType uebernehmendeStelle, auftragsGebietType auftragsGebiet,
            antragstellerItemType[] antragsteller, kostenschuldnerItemType[] kostenschuldner,
            bevollmaechtigterItemType[] bevollmächtigte, angabenVerwaltungsaktType angabenVerwaltungsakt,
            anlagenType anlagen) => new(selectedAuftrag.AuftragsErstellungsDatum,
            selectedAuftrag.AuftragsAenderungsDatum, selectedAuftrag.Name,
            ausfuehrendeStelle, uebernehmendeStelle, selectedAuftrag.Anlass, auftragsGebiet, antragsteller,
            kostenschuldner, bevollmächtigte, angabenVerwaltungsakt, anlagen, selectedAuftrag.Hinweis);

        private angabenVerwaltungsaktType GetAngabenVerwaltungsakt(string auftragsartKurzname) =>
            verwaltungsaktBuilder.Value.Build(auftragsartKurzname);

        private kostenschuldnerItemType[] GetKostenschuldnerWithLeistungen(IEnumerable<IAdresse> auftragsAdressen,
            IEnumerable<IAnsatz> ansätze)
        {
            // The address controller picks the Kostenträger from the order's addresses, and the
            // builder then combines them with the Ansätze into Kostenschuldner items.
            var kostenträger = AdressController.Value.GetKostenträgerFrom(auftragsAdressen);

            return kostenschuldnerBuilder.Value.Build(kostenträger, ansätze);
        }

        /// <summary>
        /// Auftragsgebiet and Anlagen come from the additional-data controller, which receives no
        /// argument from the order passed in.
        /// </summary>
        private auftragsGebietType GetAuftragsGebiet() => ZusätzlichedatenController.Value.GetAuftragsGebiet();
    }
}
