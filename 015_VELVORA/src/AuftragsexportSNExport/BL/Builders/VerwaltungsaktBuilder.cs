/*
 * Builds the administrative-act details for an order from its additional-order-data row, the
 * configured Parameter lists and the order's Vorgangsarten. The AuftragID setter is the only place
 * here that sets the order on the Vorgangsart repository and loads it, and Build's flag and date
 * steps query that repository. Each of the three nullable flags becomes true when a configured
 * comma-separated short name occurs among the order's Vorgangsarten, and otherwise keeps the row
 * value. The Bestandskraft value prefers the latest end date of the configured Vorgänge over the
 * row value. If the assembled result reports itself empty, Build returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.AuftragsexportSNExport.Contracts.Builders;
using VELVORA.AuftragsexportSNExport.DAL.Models.PortalSNModels;
using VELVORA.AuftragsexportSNExport.DAL.Repositories;
using PortalSNExport.Model.PortalSn;
using Parameter = VELVORA.AuftragsexportSNExport.Config.Parameter;

namespace VELVORA.AuftragsexportSNExport.BL.Builders
{
    public class VerwaltungsaktBuilder : IVerwaltungsaktBuilder
    {
        private readonly ZusätzlicheAuftragsDatenRepository zusätzlicheDatenRepository;
        private readonly Parameter parameter;
        private readonly VorgangsartRepository vorgangsartRepository;

        public VerwaltungsaktBuilder(ZusätzlicheAuftragsDatenRepository zusätzlicheDatenRepository,
            Parameter parameter,
            VorgangsartRepository vorgangsartRepository)
        {
            this.zusätzlicheDatenRepository = zusätzlicheDatenRepository;
            this.parameter = parameter;
            this.vorgangsartRepository = vorgangsartRepository;
        }

        /// <summary>
        /// Write-only; each assignment sets the order id and reloads the repository.
        /// </summary>
        public int AuftragID
        {
            set
            {
                vorgangsartRepository.AuftragId = value;
                vorgangsartRepository.Load();
            }
        }

        public angabenVerwaltungsaktType Build(string auftragsartKurzname)
        {
            // Null when the repository has no data row; later steps read it with null-conditional
            // access, so the flags fall back to null and keinVerwaltungakt to the order-type check
            // alone.
            var row = GetAngabenVerwaltungsaktRowItem();
            var angabenVerwaltungsakt = CreateAngabenVerwaltungsakt(row, auftragsartKurzname);
            return ResolveAngabenVerwaltungsakt(angabenVerwaltungsakt);
        }

        private angabenVerwaltungsaktTypeRowItem GetAngabenVerwaltungsaktRowItem()
        {
            var dataRow = GetZusätzlicheDatenDataRow();
            return dataRow == null ? null : new angabenVerwaltungsaktTypeRowItem(dataRow, parameter);
        }

        private angabenVerwaltungsaktType ResolveAngabenVerwaltungsakt(angabenVerwaltungsaktType angabenVerwaltungsakt)
        {
            // Null instead of an empty element when IsEmpty reports nothing to export.
            return !angabenVerwaltungsakt.IsEmpty() ? angabenVerwaltungsakt : null;
        }

        private angabenVerwaltungsaktType CreateAngabenVerwaltungsakt(angabenVerwaltungsaktTypeRowItem rowItem,
            string auftragsartKurzname)
        {
            // Each flag can only be forced to true by configuration, never to false.
            bool? verzichtAufRechtsbehelf =
                ResolveVerwaltungsaktFlag(rowItem?.verzichtAufRechtsbehelf,
                    parameter.VerwaltungsaktVerzichtAufRechtsbehelfVorgangsarten);
            bool? rechtsbehelfEingelegt =
                ResolveVerwaltungsaktFlag(rowItem?.rechtsbehelfEingelegt, parameter.VerwaltungsaktRechtsbehelfEingelegtVorgangsarten);
            bool? offenlegung =
                ResolveVerwaltungsaktFlag(rowItem?.offenlegung, parameter.VerwaltungsaktOffenlegungVorgangsarten);

            // keinVerwaltungakt is always marked specified, even when false, while the three
            // nullable flags are marked specified only when they resolved to a value.
            return new angabenVerwaltungsaktType
            {
                keinVerwaltungakt = ResolveKeinVerwaltungsakt(rowItem, auftragsartKurzname),
                keinVerwaltungaktSpecified = true,
                bestandskraftVerwaltungsakt = ResolveBestandskraftVerwaltungsakt(rowItem?.bestandskraftVerwaltungsakt),

                verzichtAufRechtsbehelf = verzichtAufRechtsbehelf,
                verzichtAufRechtsbehelfSpecified = verzichtAufRechtsbehelf.HasValue,

                rechtsbehelfEingelegt = rechtsbehelfEingelegt,
                rechtsbehelfEingelegtSpecified = rechtsbehelfEingelegt.HasValue,

                offenlegung = offenlegung,
                offenlegungSpecified = offenlegung.HasValue
            };
        }

        private bool ResolveKeinVerwaltungsakt(angabenVerwaltungsaktTypeRowItem rowItem,
            string auftragsartKurzname)
        {
            // True if either the order type short name is in the configured list or the row itself
            // sets the flag.
            return IsKeinVerwaltungsaktAuftragsart(auftragsartKurzname) ||
                   ExistsKeinVerwaltungsaktValueInZusDaten(rowItem);
        }

        private bool ExistsKeinVerwaltungsaktValueInZusDaten(angabenVerwaltungsaktTypeRowItem rowItem)
        {
            return rowItem?.keinVerwaltungakt ?? false;
        }

        private bool IsKeinVerwaltungsaktAuftragsart(string auftragsartKurzname)
        {
            // Entries are compared as split, without trimming, ignoring case.
            return ParseVorgangsarten(parameter.VerwaltungsaktKeinVerwaltungsaktAuftragsarten)
                .Any(k => string.Equals(k, auftragsartKurzname, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The configured Vorgang list is checked first; when the repository returns an end date it
        /// replaces the row value and is written as yyyy-MM-dd, otherwise the row value passes
        /// through unchanged.
        /// </summary>
        private string ResolveBestandskraftVerwaltungsakt(string zusDatenValue)
        {
            var configVorgang = parameter.VerwaltungsaktBestandskraftVorgang;

            var endeDatum = GetEndeDatumFromVorgang(configVorgang);
            if (!endeDatum.HasValue)
                return zusDatenValue;

            return FormatDatumToIsoString(endeDatum);
        }

        private string FormatDatumToIsoString(DateTime? endeDatum)
        {
            // Called only after HasValue was checked, so Value has a date here.
            return endeDatum.Value.ToString("yyyy-MM-dd");
        }

        private DateTime? GetEndeDatumFromVorgang(string kurznamen)
        {
            var parsed = ParseVorgangsarten(kurznamen);
            return vorgangsartRepository.GetLatestEndeDatumForKurznamen(parsed);
        }

        /// <summary>
        /// Example: config "A,B" and an order Vorgangsart "b" give true regardless of the row; no
        /// match gives the row value, possibly null; a blank config skips the repository and
        /// returns the row value.
        /// </summary>
        private bool? ResolveVerwaltungsaktFlag(bool? zusDatenValue, string configVorgangsarten)
        {
            if (string.IsNullOrWhiteSpace(configVorgangsarten))
                return zusDatenValue;

            if (HasMatchingVorgangsart(configVorgangsarten, vorgangsartRepository.GetKurznamen()))
                return true;

            return zusDatenValue;
        }

        private bool HasMatchingVorgangsart(string configVorgangsarten,
            IReadOnlyCollection<string> auftragVorgangsartKurznamen)
        {
            // Uses the LINQ Contains overload with an ordinal, case-insensitive comparer.
            return ParseVorgangsarten(configVorgangsarten)
                .Any(k => auftragVorgangsartKurznamen.Contains(k, StringComparer.OrdinalIgnoreCase));
        }

        private IEnumerable<string> ParseVorgangsarten(string configValue)
        {
            if (string.IsNullOrWhiteSpace(configValue))
                return Enumerable.Empty<string>();

            // Splits on commas only; empty entries between adjacent commas are kept.
            return configValue.Split(',');
        }

        private System.Data.DataRow GetZusätzlicheDatenDataRow()
        {
            return zusätzlicheDatenRepository.GetDataRow();
        }
    }
}
