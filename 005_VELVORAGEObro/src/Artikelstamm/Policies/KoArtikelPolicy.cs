/*
 * Edit rules for the articles of one billing module, built from that module's visible GUIDs. An
 * allow-list maps column names to a check on the article, and unlisted columns are read-only.
 * Articles can be neither added nor deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class KoArtikelPolicy : IPolicy {
        private readonly Dictionary<string, Func<IArtikel, bool>> editColumns = new Dictionary<string, Func<IArtikel, bool>>();

        public KoArtikelPolicy(IAbrechnungsmodul modul) {
            // Parsed once per policy instance; new Guid throws FormatException if any entry is not
            // a valid GUID string.
            var visibleGuids = modul.VisibleGuids.Select(guid=>new Guid(guid)).ToList();

            editColumns.Add("Name", _ => true);
            editColumns.Add("Format", _ => true);
            editColumns.Add("Aktualisieren", _ => true);
            editColumns.Add("ErlöskontoId", _ => true);
            editColumns.Add("Paragraph", _ => true);
            // Listed with false so Kurzname stays locked; the result is the same as leaving the
            // column out.
            editColumns.Add("Kurzname", _ => false);
            editColumns.Add("Umsatzsteuer", _ => true);
            editColumns.Add("ERechnungEinheitId", _ => true);
            // Icon and Farbe are editable only on articles whose Guid appears in the module's
            // visible list. A value that is not an IArtikel arrives as null and fails the check.
            editColumns.Add("Icon", artikel => artikel != null && visibleGuids.Any(g => g==artikel.Guid));
            editColumns.Add("Farbe", artikel => artikel != null && visibleGuids.Any(g => g == artikel.Guid));
        }

        public bool IsEditable(object value, string name, bool isNewRow) {
            // isNewRow is ignored. For example, "Kurzname" gives false, "Einzelpreis" (not listed)
            // gives false, and "Name" gives true for any value.
            return editColumns.TryGetValue(name, out Func<IArtikel, bool> isEditable) && isEditable(value as IArtikel);
        }

        public bool IsDeletable(object value) {
            return false;
        }

        public bool AllowAdd() {
            return false;
        }
    }
}
