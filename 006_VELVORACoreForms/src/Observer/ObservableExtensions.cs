using System.ComponentModel;
using VELVORA.Core.Components;

namespace VELVORA.Core.Forms.Observer
{
    /// <summary>
    /// Lets a class report changes of its properties through the PropertyChanged event that a base
    /// class declares.
    /// </summary>
    public static class ObservableExtensions
    {
        public static void NotifyPropertyChanged(this INotifyPropertyChanged source, string propertyName)
        {
            source.RaisePropertyChanged(propertyName);
        }
    }
}
