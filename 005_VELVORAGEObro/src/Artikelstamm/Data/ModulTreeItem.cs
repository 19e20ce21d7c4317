/*
 * Adapts an IRechnungsmodul to ITreeItem: each editable property reads and writes straight through
 * to the wrapped module, so edits made in the tree change that module object.
 */
using VELVORA.GEObüro.Artikelstamm.Models;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class ModulTreeItem : ITreeItem
    {
        public string Name
        {
            get
            {
                return Content.Name;
            }
            set
            {
                Content.Name = value;
            }
        }

        public bool Ausblenden
        {
            get
            {
                return Content.Ausblenden;
            }

            set
            {
                Content.Ausblenden = value;
            }
        }

        /// <summary>
        /// Maps to the module's Buchungsart; only the names differ, and the value passes through
        /// unchanged.
        /// </summary>
        public int? Buchungstyp
        {
            get
            {
                return Content.Buchungsart;
            }

            set
            {
                Content.Buchungsart = value;
            }
        }

        public int? Konto
        {
            get
            {
                return Content.Konto;
            }

            set
            {
                Content.Konto = value;
            }
        }

        public int? Abschlagskonto
        {
            get
            {
                return Content.Abschlagskonto;
            }

            set
            {
                Content.Abschlagskonto = value;
            }
        }

        public string Kurzname
        {
            get
            {
                return Content.Kurzname;
            }

            set
            {
                Content.Kurzname = value;
            }
        }

        public IRechnungsmodul Content
        {
            get;
            private set;
        }

        public object Tag
        {
            get;
            private set;
        }

        /// <summary>
        /// The numeric module Id as a string, so a module with Id 12 gives "12", whereas the Main
        /// item nodes use their Name.
        /// </summary>
        public string Id
        {
            get { return Content.Id.ToString(); }
        }

        /// <summary>
        /// Content and Tag both refer to the given module; with a null module every property access
        /// throws NullReferenceException.
        /// </summary>
        public ModulTreeItem(IRechnungsmodul content)
        {
            Content = content;
            Tag = content;
        }
    }
}
