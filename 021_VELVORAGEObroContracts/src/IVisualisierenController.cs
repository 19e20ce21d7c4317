/*
 * Controller contract for a map view. It raises events for map type, provider, radius-search
 * changes and showing the view, and offers provider and map type commands. It adds markers from
 * address lists or order rows, optionally draggable. It can set the zoom, reload and reset the
 * map, and Load with an optional radius-search mode.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Input;

namespace VELVORA.GEObüro.Contracts
{
    public interface IVisualisierenController
    {
        event EventHandler SelectedMapTypeChanged;
        event EventHandler SelectedProviderChanged;
        event EventHandler IsUmkreissucheChanging;
        event EventHandler IsUmkreissucheChanged;
        event EventHandler ShowVisualisierung;

        ICommand ProviderCommand { get; }
        ICommand MapTypeCommand { get; }

        bool IsLoaded { get; }

        void AddAdressenMarker(IEnumerable list);
        void AddAufträge(DataRow[] liste, bool asDragableMarker);

        string GetBüroAdresseLage();
        void SetInitZoom(double zoom);
        void ReloadMap();
        void ResetMap();

        void Show();
        void Load(bool isUmkreisSuche = false);
    }
}
