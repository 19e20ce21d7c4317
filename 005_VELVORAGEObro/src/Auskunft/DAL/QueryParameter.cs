/*
 * Holds the search terms and filter switches of a query and reports each change through
 * PropertyChanged. Setting Suchbegriffe also derives SuchbegriffeFTS through the normalizer given
 * to the constructor, so SuchbegriffeFTS can only change that way, and its event is raised before
 * the one for Suchbegriffe. The four switches are read by QueryFilterGenerator when it builds
 * conditions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class QueryParameter : INotifyPropertyChanged
    {
        private readonly FulltextSearchSearchtermNormalizer fulltextSearchSearchtermNormalizer;

        private IEnumerable<string> suchbegriffe;
        public IEnumerable<string> Suchbegriffe
        {
            get => suchbegriffe;
            set
            {
                // Equals compares by reference for arrays and lists, so assigning a new sequence
                // with the same terms still counts as a change and recomputes the FTS terms.
                if (Equals(suchbegriffe, value))
                    return;

                suchbegriffe = value;
                // This runs before the event for Suchbegriffe, so a listener of that event already
                // sees the shortened terms.
                SetSuchbegriffeFTS();
                OnPropertyChanged();
            }
        }

        private IEnumerable<string> suchbegriffeFTS;
        public IEnumerable<string> SuchbegriffeFTS
        {
            get => suchbegriffeFTS;
            private set 
            { 
                if (Equals(suchbegriffeFTS, value))
                    return;

                suchbegriffeFTS = value;
                OnPropertyChanged();
            }
        }

        private bool filterArchiviert;
        public bool FilterArchiviert
        {
            get => filterArchiviert;
            set
            {
                if (filterArchiviert == value)
                    return;

                filterArchiviert = value;
                OnPropertyChanged();
            }
        }

        private bool filterFirma;
        public bool FilterFirma
        {
            get => filterFirma;
            set
            {
                if (filterFirma == value) 
                    return;

                filterFirma = value;
                OnPropertyChanged();
            }
        }

        private bool filterAuftragsliste;
        public bool FilterAuftragsliste
        {
            get => filterAuftragsliste;
            set
            {
                if (filterAuftragsliste == value) 
                    return;

                filterAuftragsliste = value;
                OnPropertyChanged();
            }
        }

        private bool filterAdressliste;
        public bool FilterAdressliste
        {
            get => filterAdressliste;
            set
            {
                if (filterAdressliste == value) 
                    return;

                filterAdressliste = value;
                OnPropertyChanged();
            }
        }

        private void SetSuchbegriffeFTS()
        {
            // Uses the normalizer from the constructor; the terms are passed on as they are,
            // including null.
            SuchbegriffeFTS = fulltextSearchSearchtermNormalizer.ShortenSearchTermsForFTS(Suchbegriffe);
        }

        public QueryParameter(FulltextSearchSearchtermNormalizer fulltextSearchSearchtermNormalizer)
        {
            this.fulltextSearchSearchtermNormalizer = fulltextSearchSearchtermNormalizer;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, e.g. FilterFirma, so setters
        /// raise the event without naming themselves.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
