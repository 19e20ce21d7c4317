/*
 * Policy for the articles of the standard module: only a few columns are editable, and articles
 * can be neither added nor deleted. ErlöskontoId is editable only for a fixed set of article
 * GUIDs.
 */
using VELVORA.Core.Contracts;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Artikelstamm.Policies {
    class StandardArtikelPolicy : IPolicy {
        /// <summary>
        /// Holds GUIDs as lowercase strings; the list is filled once in the constructor and only
        /// read afterwards.
        /// </summary>
        List<string> editableArtikelgruppen = new List<string>();

        public StandardArtikelPolicy()
        {
            FillEditableArtikelgruppen();
        }

        public bool IsEditable(object value, string name, bool isNewRow) {
            switch (name)
            {
                case "Format":
                case "Aktualisieren":
                case "ERechnungEinheitId":
                    return true;
                case "ErlöskontoId":
                    // For example, an article whose Guid.ToString() equals one of the listed
                    // strings may change ErlöskontoId, and every other article may not.
                    return IsEditableArtikelgruppe(value);
                default:
                    return false;
            }
        }

        public bool IsDeletable(object value) {
            return false;
        }

        public bool AllowAdd() {
            return false;
        }
        private void FillEditableArtikelgruppen() {
            editableArtikelgruppen.Add("58fa3cc6-bb94-4359-985b-76bad71b9b94"); //Pauschalpreis
            editableArtikelgruppen.Add("2c192939-07d1-497b-9396-a38ed9db53de"); //Sammelpreis
            editableArtikelgruppen.Add("6577caa2-e1fe-4f58-8644-a74c7c6f2141"); //Streckenpreis
            editableArtikelgruppen.Add("038e4163-e038-4f17-85fb-72c148c0e61b"); //Bonifikationspreis
            editableArtikelgruppen.Add("2488f152-913d-4229-904a-9b26acba5849"); //Mindestpreis
            editableArtikelgruppen.Add("0c5e2467-574d-4588-b03c-b6c75b7abd6f"); //Abzug
            editableArtikelgruppen.Add("62244b7b-6d8b-4355-baf5-26874e587982"); //Flächenpreis
        }

        private bool IsEditableArtikelgruppe(object value) {
            // Guid.ToString() defaults to lowercase with hyphens, so the listed literals must stay
            // lowercase. value must be null or an IArtikel, since any other type makes the cast
            // throw InvalidCastException; null gives false.
            return (value!=null)?editableArtikelgruppen.Contains(((Models.IArtikel)value).Guid.ToString()):false;
        }
    }
}
