using System;

namespace VELVORA.GEObüro.BL
{
    public class GBConnectLinks
    {
        public static string GetHyperlinkForOpen(string tabelle, string id)
        {
            if (string.IsNullOrWhiteSpace(tabelle))
            {
                return null;
            }
            else
            {
                return "gbconnect://" + tabelle + "/Open/" + id;
            }
        }

        public static string GetHyperlinkForOpen(string tabelle, int id)
        {
            return GetHyperlinkForOpen(tabelle, id.ToString());
        }

        public static string GetHyperlinkForOpen(string tabelle, int? id)
        {
            // A null id becomes -1, so the link ends in /Open/-1.
            return GetHyperlinkForOpen(tabelle, id ?? -1);
        }

        public static string GetTablenameOrNull(string formName)
        {
            // "GBDokument" in any casing maps to null. A null formName throws here.
            if (formName.Equals("GBDokument", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            else
            {
                return formName;
            }
        }

    }
}
