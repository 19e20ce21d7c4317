/*
 * Wraps an IArtikelgruppe as an ITreeItem. Name, Ausblenden, Buchungstyp and Konto read and write
 * the wrapped object directly, so edits through the item change it, while Abschlagskonto and
 * Kurzname live only on the item. Tag and Content both hold the wrapped object, and Id is its Id
 * as text.
 */
using VELVORA.GEObüro.Artikelstamm.Models;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class ArtikelgruppeItem : ITreeItem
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
        /// Maps to the wrapped object's Buchungsart under another name.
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
            get;
            set;
        }

        public string Kurzname
        {
            get;
            set;
        }

        public IArtikelgruppe Content
        {
            get;
            private set;
        }

        public object Tag
        {
            get;
            private set;
        }

        public string Id
        {
            get { return Content.Id.ToString(); }
        }

        /// <summary>
        /// There is no null check: a null content is stored, and the first access to Name, Id or
        /// another passing property then throws NullReferenceException.
        /// </summary>
        public ArtikelgruppeItem(IArtikelgruppe content)
        {
            Content = content;
            Tag = content;
        }
    }
}
