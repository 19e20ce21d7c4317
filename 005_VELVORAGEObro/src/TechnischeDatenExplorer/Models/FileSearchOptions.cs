/*
 * Holds the search settings that DateiInfoRepository reads: folders, recursion, the all-files
 * switch and the extension filter. Each setter raises PropertyChanged only when the stored value
 * actually changes, naming the property that changed.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Models
{
    using System.ComponentModel;

    public class FileSearchOptions : INotifyPropertyChanged
    {
        private string[] pfade;
        private bool rekursiv;
        private bool alleDateien;
        private string[] dateiendungen;

        public event PropertyChangedEventHandler PropertyChanged;

        public string[] Pfade
        {
            get { return pfade; }
            set
            {
                // For arrays, Equals compares references: a new array with the same contents still
                // raises the event, and changing elements of the current array raises nothing.
                if (Equals(pfade, value))
                {
                    return;
                }

                pfade = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Pfade)));
            }
        }

        public bool Rekursiv
        {
            get { return rekursiv; }
            set
            {
                if (rekursiv == value)
                {
                    return;
                }

                rekursiv = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Rekursiv)));
            }
        }

        public bool AlleDateien
        {
            get { return alleDateien; }
            set
            {
                if (alleDateien == value)
                {
                    return;
                }

                alleDateien = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AlleDateien)));
            }
        }

        public string[] Dateiendungen
        {
            get { return dateiendungen; }
            set
            {
                // Same reference rule as Pfade: only assigning a different array instance counts
                // as a change.
                if (Equals(dateiendungen, value))
                {
                    return;
                }

                dateiendungen = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Dateiendungen)));
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Raised with this object as sender, and only if a handler is attached.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
