/*
 * Contract for a map controller: Load takes an optional Umkreissuche flag, Show, ReloadMap and
 * ResetMap act on the view, and AddAdressenMarker and AddAufträge supply marker data. Provider and
 * map type are switched through System.Windows.Input ICommand properties, each with a matching
 * change event.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Input;

namespace VELVORA.GEObüro.Contracts
{
    /// <summary>
    /// Controller zum Visualisieren
    /// </summary>
    public interface IVisualisierenController
    {
        event EventHandler SelectedMapTypeChanged;
        event EventHandler SelectedProviderChanged;
        event EventHandler IsUmkreissucheChanging;
        event EventHandler IsUmkreissucheChanged;

        /// <summary>
        /// Wird aufgerufen wenn der MapProvider initialisiert wurde
        /// </summary>
        event EventHandler ShowVisualisierung;

        ICommand ProviderCommand { get; }
        ICommand MapTypeCommand { get; }
        bool IsLoaded { get; }

        /// <summary>
        /// Takes a non-generic IEnumerable, so item types are not checked at compile time.
        /// </summary>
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
